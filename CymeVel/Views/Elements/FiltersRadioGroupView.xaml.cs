/*
 * Builds a radio-style group of FilterCheckboxView rows from ItemsSource and keeps one entry
 * selected. Each entry becomes a row in RadioStack with a tap recognizer, and a tap passes the
 * row's AnswerId to SetChecked. SetChecked sets Checked to true on every row and to false on the
 * matching row, so false marks the selected row. It also writes the chosen id to
 * ViewModelLocator.Filters.SearchType. After each rebuild, CheckedId chooses the starting
 * selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.ViewModel;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class FiltersRadioGroupView
    {
        public FiltersRadioGroupView()
        {
            InitializeComponent();
        }

        public IEnumerable<FilterCheckboxWithTextElement> ItemsSource
        {
            get => (IEnumerable<FilterCheckboxWithTextElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<FilterCheckboxWithTextElement> oldValue)
        {
            // Clearing first drops the old rows and their tap handlers, even when the new source
            // is null.
            RadioStack.Children.Clear();
            if (ItemsSource == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                // The inverted Checked value follows the convention where false means selected,
                // but the SetChecked call after the loop overwrites it on every row anyway.
                var element = new FilterCheckboxView
                {
                    AnswerId = item.Id,
                    Text = item.Text,
                    Checked = !item.Checked
                };

                var tapGesture = new TapGestureRecognizer();
                tapGesture.Tapped += RadioElementTapGestureOnTapped;
                element.GestureRecognizers.Add(tapGesture);

                RadioStack.Children.Add(element);
            }

            // Example: with ids 1, 2 and 3 and CheckedId 2, the rows get true, false and true, and
            // SearchType becomes 2. If no id matches, for example the default 0, every row stays
            // true and SearchType is left unchanged.
            SetChecked(CheckedId);
        }

        static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as FiltersRadioGroupView).OnItemsSourceChanged((IEnumerable<FilterCheckboxWithTextElement>)oldValue);
        }

        public int CheckedId
        {
            get => (int)GetValue(CheckedIdProperty);
            // Setting CheckedId only reaches the empty UpdateCheckedId, so the value takes effect
            // at the next ItemsSource rebuild; SetChecked never writes CheckedId back.
            set => SetValue(CheckedIdProperty, value);
        }

        protected virtual void OnCheckedIdChanged(int oldValue)
        {
            UpdateCheckedId();
        }

        private static void CheckedIdChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as FiltersRadioGroupView).OnCheckedIdChanged((int)oldValue);
        }

        void UpdateCheckedId()
        {
        }

        public void SetChecked(int id)
        {
            // Each child is cast to FilterCheckboxView, so any other kind of child in RadioStack
            // would throw InvalidCastException.
            foreach (FilterCheckboxView item in RadioStack.Children)
            {
                item.Checked = true;

                if (id == item.AnswerId)
                {
                    item.Checked = false;

                    // If several rows share the id, each of them gets false and SearchType is
                    // written once per match.
                    ViewModelLocator.Filters.SearchType = item.AnswerId;
                }
            }
        }

        private void RadioElementTapGestureOnTapped(object sender, EventArgs e)
        {
            // The sender is the row that the recognizer was attached to while building the rows.
            var element = (FilterCheckboxView)sender;
            SetChecked(element.AnswerId);
        }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<FilterCheckboxWithTextElement>), typeof(FiltersRadioGroupView), default(IEnumerable<FilterCheckboxWithTextElement>), BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);


        public static readonly BindableProperty CheckedIdProperty = BindableProperty.Create(nameof(CheckedId), typeof(int), typeof(FiltersRadioGroupView), default(int), BindingMode.TwoWay, propertyChanged: CheckedIdChanged);


        /// <summary>
        /// Plain data for one entry; Id becomes the row's AnswerId.
        /// </summary>
        public class FilterCheckboxWithTextElement
        {
            public bool Checked { get; set; }

            public int Id { get; set; }

            public string Text { get; set; }
        }
    }
}
