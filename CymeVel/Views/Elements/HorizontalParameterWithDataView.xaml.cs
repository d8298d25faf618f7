/*
 * Shows a label and value pair. Parameter is copied into parameterLabel, and Text into textLabel
 * with "-" shown when Text is null or empty. Both are two-way bindable properties whose static
 * callbacks forward to virtual hooks.
 */
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class HorizontalParameterWithDataView
    {
        public HorizontalParameterWithDataView()
        {
            InitializeComponent();
        }

        public string Parameter
        {
            get => (string)GetValue(ParameterProperty);
            set => SetValue(ParameterProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        protected virtual void OnParameterChanged(string oldValue)
        {
            // Copied as is, so a null Parameter leaves the label empty.
            parameterLabel.Text = Parameter;
        }

        protected virtual void OnTextChanged(string oldValue)
        {
            // Example: going from "Red" to null or "" shows "-". Because the default is already
            // string.Empty, "-" appears only after Text has held some other value first.
            if (string.IsNullOrEmpty(this.Text))
            {
                textLabel.Text = "-";
            }
            else
            {
                textLabel.Text = Text;
            }            
        }

        private static void ParameterChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as HorizontalParameterWithDataView).OnParameterChanged((string)oldValue);
        }

        private static void TextChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as HorizontalParameterWithDataView).OnTextChanged((string)oldValue);
        }

        /// <summary>
        /// The string.Empty default does not fire ParameterChanged, so the XAML text of
        /// parameterLabel stays until a different value arrives.
        /// </summary>
        public static readonly BindableProperty ParameterProperty = BindableProperty.Create(nameof(Parameter), typeof(string), typeof(HorizontalParameterWithDataView), string.Empty, BindingMode.TwoWay, propertyChanged: ParameterChanged);

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(HorizontalParameterWithDataView), string.Empty, BindingMode.TwoWay, propertyChanged: TextChanged);
    }
}
