/*
 * Backs a checkbox row with three two-way bindable properties: Text, Checked and AnswerId. Each
 * property's static change callback casts the bindable to this view and calls a virtual hook. The
 * Text hook copies the value into CheckboxText, and the Checked hook copies it into Checkbox. The
 * AnswerId hook does nothing, so AnswerId is only a stored number that FiltersRadioGroupView reads
 * to tell its rows apart.
 */
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class FilterCheckboxView 
    {
        public FilterCheckboxView()
        {
            InitializeComponent();
        }

        public string Text
        {
            // The getter and setter go through TextProperty, so a binding and a direct assignment
            // both reach TextChanged.
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        protected virtual void OnTextChanged(string oldValue)
        {
            // The new value is already stored when this runs, so UpdateText reads it from Text and
            // the oldValue argument is not needed.
            UpdateText();
        }

        static void TextChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as FilterCheckboxView).OnTextChanged((string)oldValue);
        }

        void UpdateText()
        {
            CheckboxText.Text = Text;
        }

        public bool Checked
        {
            get => (bool)GetValue(CheckedProperty);
            set => SetValue(CheckedProperty, value);
        }

        protected virtual void OnCheckedChanged(bool oldValue)
        {
            UpdateChecked();
        }

        private static void CheckedChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as FilterCheckboxView).OnCheckedChanged((bool)oldValue);
        }

        void UpdateChecked()
        {
            // Checkbox is the element declared in the XAML; this only mirrors the bindable value
            // into it.
            this.Checkbox.Checked = Checked;
        }

        public int AnswerId
        {
            get => (int)GetValue(AnswerIdProperty);
            set => SetValue(AnswerIdProperty, value);
        }

        /// <summary>
        /// AnswerId changes have no visual effect here; a subclass can override this to react.
        /// </summary>
        protected virtual void OnAnswerIdChanged(int oldValue)
        {
        }

        private static void AnswerIdChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as FilterCheckboxView).OnAnswerIdChanged((int)oldValue);
        }


        /// <summary>
        /// The change callback runs only when the value really changes, so the string.Empty default
        /// never reaches CheckboxText until a different Text is set.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(FilterCheckboxView), string.Empty, BindingMode.TwoWay, propertyChanged: TextChanged);

        /// <summary>
        /// With a false default, Checkbox.Checked is first synced when Checked becomes true.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(FilterCheckboxView), default(bool), BindingMode.TwoWay, propertyChanged: CheckedChanged);

        public static readonly BindableProperty AnswerIdProperty = BindableProperty.Create(nameof(AnswerId), typeof(int), typeof(FilterCheckboxView), default(int), BindingMode.TwoWay, propertyChanged: AnswerIdChanged);
    }
}
