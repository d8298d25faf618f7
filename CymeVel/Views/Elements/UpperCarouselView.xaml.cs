/*
 * Shows up to three titles in the fixed labels Title1Label, Title2Label and Title3Label, filled
 * from a bindable sequence of UpperCarouselElement. Each label also carries its element's
 * ActionText in ClassId.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CymeVel.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpperCarouselView : ContentView
    {
        public class UpperCarouselElement
        {
            public string ActionText { get; set; }
            public string Title { get; set; }
        }

        public UpperCarouselView()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty ItemsSourceProperty =
           BindableProperty.Create("ItemsSource", typeof(IEnumerable<UpperCarouselElement>), typeof(UpperCarouselView), null, BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);

        public IEnumerable<UpperCarouselElement> ItemsSource
        {
            set => SetValue(ItemsSourceProperty, value);
            get => (IEnumerable<UpperCarouselElement>)GetValue(ItemsSourceProperty);
        }
        public virtual void OnItemsSourceChanged(IEnumerable<UpperCarouselElement> oldValue, IEnumerable<UpperCarouselElement> newValue)
        {
            // Labels are filled in sequence order, so the source must hold no more than three
            // elements. With only two elements, Title3Label keeps whatever text it had before.
            var labels = new List<Label> { Title1Label, Title2Label, Title3Label };
            var index = 0;
            if (newValue == null)
            {
                // A null source leaves every label with its previous text and ClassId.
                return;
            }

            foreach (var element in newValue)
            {
                labels[index].Text = element.Title;
                // ActionText is stored in ClassId rather than displayed.
                labels[index].ClassId = element.ActionText;
                index++;
            }
        }

        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((UpperCarouselView)bindableObject).OnItemsSourceChanged((IEnumerable<UpperCarouselElement>)oldValue, (IEnumerable<UpperCarouselElement>)newValue);
        }
    }
}
