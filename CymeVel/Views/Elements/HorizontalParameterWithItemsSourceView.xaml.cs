/*
 * Shows a label beside a vertical list of text lines. Parameter goes into parameterLabel. Each
 * ItemsSource change rebuilds the stack with one word-wrapped label per string, or a single "-"
 * label when the sequence is empty. The rebuild is queued on the main thread, then the stack is
 * laid out again.
 */
using System.Collections.Generic;
using System.Linq;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class HorizontalParameterWithItemsSourceView
    {
        public HorizontalParameterWithItemsSourceView()
        {
            InitializeComponent();
        }

        public string Parameter
        {
            get => (string)GetValue(ParameterProperty);
            set => SetValue(ParameterProperty, value);
        }

        public IEnumerable<string> ItemsSource
        {
            get => (IEnumerable<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnParameterChanged(string oldValue)
        {
            // Copied as is; the string.Empty default never triggers this.
            parameterLabel.Text = Parameter;
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<string> oldValue)
        {
            // The lambda reads ItemsSource when it runs, not when it is queued, so several quick
            // changes each rebuild from the latest value; clearing first keeps the result from
            // doubling.
            Device.BeginInvokeOnMainThread(() =>
            {
                stack.Children.Clear();
                // A null source leaves the stack empty, with no "-" placeholder.
                if (ItemsSource == null)
                {
                    return;
                }

                foreach (var item in ItemsSource)
                {
                    // WidthRequest takes the stack's width at this moment, which is -1 before the
                    // first layout. Resources["Black"] must exist and hold a Color, or the cast
                    // throws.
                    stack.Children.Add(new Label { FontSize = 13, TextColor = (Color)Xamarin.Forms.Application.Current.Resources["Black"], VerticalTextAlignment = TextAlignment.Start, LineBreakMode = LineBreakMode.WordWrap, Text = item, WidthRequest = stack.Width });
                }

                // ItemsSource is enumerated a second time here, so a lazy sequence is evaluated
                // twice. An empty one gets a single "-" label.
                if (!ItemsSource.Any())
                {
                    stack.Children.Add(new Label { FontSize = 13, TextColor = (Color)Xamarin.Forms.Application.Current.Resources["Black"], VerticalTextAlignment = TextAlignment.Start, LineBreakMode = LineBreakMode.WordWrap, Text = "-", WidthRequest = stack.Width });
                }

                // Forces the stack to lay out again so the new labels get sizes.
                stack.ForceLayout();
            });
        }

        static void ParameterChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as HorizontalParameterWithItemsSourceView).OnParameterChanged((string)oldValue);
        }

        static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as HorizontalParameterWithItemsSourceView).OnItemsSourceChanged((IEnumerable<string>)oldValue);
        }

        public static readonly BindableProperty ParameterProperty = BindableProperty.Create(nameof(Parameter), typeof(string), typeof(HorizontalParameterWithItemsSourceView), string.Empty, BindingMode.TwoWay, propertyChanged: ParameterChanged);

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<string>), typeof(HorizontalParameterWithItemsSourceView), default(IEnumerable<string>), BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);
    }
}
