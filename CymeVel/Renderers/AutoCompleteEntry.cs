/*
 * Wires an inner CustomEntry, framed by a RoundedCornerView, to two bindable values. Typing flows
 * one way: each text change looks up a matching item and writes it, or null, to SelectedItem. A
 * SelectedItem set from outside flows back through ShowSelected into the text, which runs the
 * lookup again, so a value missing from ItemsSource is shown and then cleared to null.
 */
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CymeVel.Renderers
{
    /// <summary>
    /// A bordered entry that takes only a value of ItemsSource: typing text that matches an item
    /// (any case) selects it, anything else leaves SelectedItem empty. Validate marks the border red
    /// while nothing is selected.
    /// </summary>
    public class AutoCompleteEntry : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(AutoCompleteEntry), null);

        /// <summary>
        /// Two-way, so a bound view model sees each match the typing makes; a null set from outside
        /// leaves the text as it is.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(string), typeof(AutoCompleteEntry), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((AutoCompleteEntry)bindable).ShowSelected((string)newValue));

        /// <summary>
        /// Forwards the placeholder to the inner entry, which shows it.
        /// </summary>
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(AutoCompleteEntry), null,
                propertyChanged: (bindable, oldValue, newValue) => ((AutoCompleteEntry)bindable)._entry.Placeholder = (string)newValue);

        private readonly CustomEntry _entry = new CustomEntry();
        private readonly RoundedCornerView _border;

        public AutoCompleteEntry()
        {
            _entry.TextChanged += OnTextChanged;
            _border = new RoundedCornerView { Padding = 0, HasShadow = false, Content = _entry };
            Content = _border;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string SelectedItem
        {
            get => (string)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public string GetEntryText()
        {
            return _entry.Text;
        }

        public void SetBorderColor(Color color)
        {
            _border.BorderColor = color;
        }

        public void Validate()
        {
            SetBorderColor(SelectedItem == null ? Color.Red : (Color)Application.Current.Resources["GreyCustom"]);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Items are compared by ToString against the trimmed text, in any case, and the first
            // match wins: with items Paris and Rome, typing " rome " selects Rome, typing "Ro"
            // selects nothing, and a null ItemsSource always gives null.
            SelectedItem = ItemsSource?.Cast<object>().Select(i => i?.ToString())
                .FirstOrDefault(i => string.Equals(i, e.NewTextValue?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private void ShowSelected(string item)
        {
            // A selection made from outside shows as the entry's text.
            if (item != null && !string.Equals(item, _entry.Text?.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                // Writing text raises TextChanged again; the check above skips it when the text
                // already matches, so typing "rome" keeps the user's casing.
                _entry.Text = item;
            }
        }
    }
}
