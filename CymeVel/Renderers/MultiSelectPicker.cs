/*
 * Keeps a dictionary from each built check box to its item text, and reads SelectedItems from it
 * on demand rather than storing a list. Setting ItemsSource rebuilds the boxes and carries over
 * checks by text; OnCheckedChanged enforces the maximum as boxes get checked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace CymeVel.Renderers
{
    /// <summary>
    /// One check box per item of ItemsSource; SelectedItems holds the checked ones, at most
    /// MaximumSelected of them when that is above zero.
    /// </summary>
    public class MultiSelectPicker : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(MultiSelectPicker), null,
                propertyChanged: (bindable, oldValue, newValue) => ((MultiSelectPicker)bindable).BuildItems());

        public static readonly BindableProperty MaximumSelectedProperty =
            BindableProperty.Create(nameof(MaximumSelected), typeof(int), typeof(MultiSelectPicker), 0);

        /// <summary>
        /// The only record of the selection: the boxes that exist now and their texts.
        /// </summary>
        private readonly Dictionary<CheckBox, string> _boxes = new Dictionary<CheckBox, string>();

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int MaximumSelected
        {
            get => (int)GetValue(MaximumSelectedProperty);
            set => SetValue(MaximumSelectedProperty, value);
        }

        public List<string> SelectedItems
        {
            // A new list on each read, so changing the returned list changes nothing.
            get => _boxes.Where(b => b.Key.IsChecked).Select(b => b.Value).ToList();
            set
            {
                // Only boxes already built are touched, so a value set before ItemsSource is lost.
                foreach (var box in _boxes)
                {
                    box.Key.IsChecked = value != null && value.Contains(box.Value);
                }
            }
        }

        private void BuildItems()
        {
            // Read before clearing, so items whose text reappears in the new source stay checked.
            var selected = SelectedItems;
            Children.Clear();
            _boxes.Clear();

            foreach (var item in ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var text = item?.ToString();
                // Checked before the handler is attached, so the maximum is not applied while
                // rebuilding.
                var box = new CheckBox { IsChecked = selected.Contains(text) };
                box.CheckedChanged += OnCheckedChanged;
                _boxes.Add(box, text);
                Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { box, new Label { Text = text, VerticalOptions = LayoutOptions.Center } }
                });
            }
        }

        /// <summary>
        /// With MaximumSelected 2 and two boxes checked, checking a third makes the count 3, so
        /// that box is unchecked; the uncheck comes back here with e.Value false and is ignored.
        /// </summary>
        private void OnCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // A check past the maximum is taken back at once.
            if (e.Value && MaximumSelected > 0 && _boxes.Keys.Count(b => b.IsChecked) > MaximumSelected)
            {
                ((CheckBox)sender).IsChecked = false;
            }
        }
    }
}
