/*
 * Rebuilds its stack of CheckboxWithTextView children from ItemsSource every time the bound
 * property changes, and gives each child the same tap handler. A tap sets Checked on every element
 * and every child by comparing its Id or AnswerId with the tapped view's AnswerId, so answers that
 * share an id are checked together. The children copy the elements' values only when they are
 * built; after that, only the tap handler keeps elements and views in step.
 */
using System;
using System.Collections.Generic;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// Single-choice group of answers built from ItemsSource. A tap checks the tapped answer and
    /// unchecks the others, in the views and in the elements, so the view model reads the choice
    /// from the elements' Checked.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class RadioGroupView : ContentView
    {
        /// <summary>
        /// Defaults to null; every change, null included, rebuilds the stack.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<CheckboxWithTextElement>), typeof(RadioGroupView), null, propertyChanged: ItemsSourcePropertyChanged);

        public RadioGroupView()
        {
            InitializeComponent();
        }

        public IEnumerable<CheckboxWithTextElement> ItemsSource
        {
            get => (IEnumerable<CheckboxWithTextElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<CheckboxWithTextElement> oldValue)
        {
            // The view model sets the answers from a worker thread, so the group is rebuilt on the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Clearing comes before the null check, so setting null empties the group.
                RadioStack.Children.Clear();
                if (ItemsSource == null)
                {
                    return;
                }

                // ItemsSource is read when the queued action runs, not when it was queued, so
                // rapid changes each rebuild from the latest value.
                foreach (var item in ItemsSource)
                {
                    // Percentage is formatted with the current culture, so 0.5 can show as "0,5".
                    var element = new CheckboxWithTextView
                    {
                        AnswerId = item.Id,
                        Text = item.Text,
                        Checked = item.Checked,
                        Percentage = item.Percentage.ToString(),
                        PercentageVisibility = item.PercentageVisibility
                    };

                    var tapGesture = new TapGestureRecognizer();
                    tapGesture.Tapped += RadioElementTapGestureOnTapped;
                    element.GestureRecognizers.Add(tapGesture);

                    RadioStack.Children.Add(element);
                }
            });
        }

        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((RadioGroupView)bindableObject).OnItemsSourceChanged((IEnumerable<CheckboxWithTextElement>)oldValue);
        }

        private void RadioElementTapGestureOnTapped(object sender, EventArgs e)
        {
            var answerId = ((CheckboxWithTextView)sender).AnswerId;

            foreach (var item in ItemsSource)
            {
                // Assigning rather than toggling means a second tap on the checked answer keeps it
                // checked.
                item.Checked = item.Id == answerId;
            }

            // The cast holds because the rebuild adds nothing but CheckboxWithTextView children.
            foreach (CheckboxWithTextView view in RadioStack.Children)
            {
                view.Checked = view.AnswerId == answerId;
            }
        }

        public class CheckboxWithTextElement
        {
            public bool Checked { get; set; }

            public int Id { get; set; }

            public double Percentage { get; set; }

            public bool PercentageVisibility { get; set; }

            public string Text { get; set; }
        }
    }
}
