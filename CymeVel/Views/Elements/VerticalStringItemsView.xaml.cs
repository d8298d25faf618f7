/*
 * Lists a bindable sequence of strings as stacked, word-wrapped labels inside the stack element,
 * rebuilding them whenever ItemsSource is replaced. An empty sequence shows a single dash, and
 * null shows nothing.
 */
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CymeVel.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class VerticalStringItemsView : ContentView
    {
        public VerticalStringItemsView()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable<string>), typeof(VerticalStringItemsView), null, BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);
        public IEnumerable<string> ItemsSource
        {
            set => SetValue(ItemsSourceProperty, value);
            get => (IEnumerable<string>)GetValue(ItemsSourceProperty);
        }
        protected virtual void OnItemsSourceChanged(IEnumerable<string> oldValue)
        {
            // The rebuild runs on the main thread and reads ItemsSource when it runs rather than
            // when the change happened, so two quick assignments both render the latest value.
            Device.BeginInvokeOnMainThread(() =>
            {
                stack.Children.Clear();
                if (ItemsSource == null)
                {
                    return;
                }

                foreach (var element in ItemsSource)
                {
                    // Each label gets the stack's Width at the moment of the rebuild; later size
                    // changes of the stack do not update it.
                    stack.Children.Add(new Label
                    {
                        FontSize = 13,
                        VerticalTextAlignment = TextAlignment.Start,
                        LineBreakMode = LineBreakMode.WordWrap,
                        Text = element,
                        WidthRequest = stack.Width
                    });
                }

                // This check comes after the loop, so an empty sequence ends with exactly one dash
                // label. Any enumerates the source a second time.
                if (!ItemsSource.Any())
                {
                    stack.Children.Add(new Label
                    {
                        FontSize = 13,
                        VerticalTextAlignment = TextAlignment.Start,
                        LineBreakMode = LineBreakMode.WordWrap,
                        Text = "-",
                        WidthRequest = stack.Width
                    });
                }

                // Asks the stack to lay out again right away so that the new labels are measured.
                stack.ForceLayout();
            });
        }

        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((VerticalStringItemsView)bindableObject).OnItemsSourceChanged((IEnumerable<string>)oldValue);
        }
    }
}
