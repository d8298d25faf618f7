/*
 * Shows a header label whose text comes from a single two-way bindable Text property, copied into
 * HeaderLabel whenever it changes.
 */
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class HeaderWithLineView : ContentView
    {
        public HeaderWithLineView()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        protected virtual void OnTextChanged(string oldValue)
        {
            // The copy runs only on a real change, so the string.Empty default leaves
            // HeaderLabel's XAML text in place until a different value is set.
            HeaderLabel.Text = Text;
        }

        static void TextChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as HeaderWithLineView).OnTextChanged((string)oldValue);
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(HeaderWithLineView), string.Empty, BindingMode.TwoWay, propertyChanged: TextChanged);
    }
}
