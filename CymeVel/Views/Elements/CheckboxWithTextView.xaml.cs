/*
 * CheckboxWithTextView is a row that shows a text label next to either a checkbox or a percentage,
 * driven by five bindable properties. Text, Percentage, Checked and PercentageVisibility each go
 * through a static change callback to a protected virtual hook. That hook calls an Update method,
 * which copies the value into a named child element. AnswerId is only stored; its hook does
 * nothing. Callbacks fire only when a value differs from the current one, so until a property
 * leaves its default the child elements keep their XAML state.
 */
#pragma warning disable CS0618
#pragma warning disable 618


using CymeVel.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckboxWithTextView : ContentView
    {
        /// <summary>
        /// Defaults to an empty string; changes are copied into CheckboxText.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
                                                                                     typeof(string),
                                                                                     typeof(CheckboxWithTextView),
                                                                                     "",
                                                                                     BindingMode.OneWay, null, TextChanged);

        /// <summary>
        /// Held as a string, not a number; the label shows it with " %" appended.
        /// </summary>
        public static readonly BindableProperty PercentageProperty = BindableProperty.Create(nameof(Percentage),
                                                                   typeof(string),
                                                                   typeof(CheckboxWithTextView),
                                                                   "",
                                                                   BindingMode.OneWay, null, PercentageChanged);

        /// <summary>
        /// Defaults to false, so binding false first causes no callback and leaves Checkbox as set
        /// in XAML.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked),
                                                      typeof(bool),
                                                      typeof(CheckboxWithTextView),
                                                      false,
                                                      BindingMode.OneWay, null, CheckedChanged);

        /// <summary>
        /// Chooses between the checkbox and the percentage grid; the default false means the
        /// checkbox mode.
        /// </summary>
        public static readonly BindableProperty PercentageVisibilityProperty = BindableProperty.Create(nameof(PercentageVisibility),
                                              typeof(bool),
                                              typeof(CheckboxWithTextView),
                                              false,
                                              BindingMode.OneWay, null, PercentageVisibilityChanged);


        /// <summary>
        /// Stored for callers to read; nothing in this view uses the value.
        /// </summary>
        public static readonly BindableProperty AnswerIdProperty = BindableProperty.Create(nameof(AnswerId),
                                              typeof(int),
                                              typeof(CheckboxWithTextView),
                                              0,
                                              BindingMode.OneWay, null, AnswerIdChanged);

        public CheckboxWithTextView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The child receives the negation of Checked: Checked = true sets Checkbox.Checked to
        /// false, and Checked = false sets it to true.
        /// </summary>
        private void UpdateChecked() => Checkbox.Checked = !Checked;

        /// <summary>
        /// Example: Percentage "42" shows as "42 %".
        /// </summary>
        private void UpdatePercentage() => PercentageLabel.Text = Percentage.ToString() + " %";

        private void UpdateText() => CheckboxText.Text = Text;

        /// <summary>
        /// Exactly one of the two is visible: PercentageVisibility true shows PercentageGrid and
        /// hides Checkbox, and false does the reverse.
        /// </summary>
        private void UpdateVisibility()
        {
            Checkbox.IsVisible = !PercentageVisibility;
            PercentageGrid.IsVisible = PercentageVisibility;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        protected virtual void OnTextChanged(string oldValue)
        {
            UpdateText();
        }

        /// <summary>
        /// Each static callback casts the bindable object back to this view and forwards the old
        /// value to the matching virtual hook.
        /// </summary>
        private static void TextChanged(BindableObject bindable, object oldValue,
                                             object newValue)
        {
            (bindable as CheckboxWithTextView).OnTextChanged(oldValue as string);
        }

        public string Percentage
        {
            get => (string)GetValue(PercentageProperty);
            set => SetValue(PercentageProperty, value);
        }

        protected virtual void OnPercentageChanged(string oldValue)
        {
            UpdatePercentage();
        }

        private static void PercentageChanged(BindableObject bindable, object oldValue,
                                             object newValue)
        {
            (bindable as CheckboxWithTextView).OnPercentageChanged(oldValue as string);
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

        /// <summary>
        /// Unboxing oldValue is sound because the property is registered as bool with a bool
        /// default.
        /// </summary>
        private static void CheckedChanged(BindableObject bindable, object oldValue,
                                             object newValue)
        {
            (bindable as CheckboxWithTextView).OnCheckedChanged((bool)oldValue);
        }

        public bool PercentageVisibility
        {
            get => (bool)GetValue(PercentageVisibilityProperty);
            set => SetValue(PercentageVisibilityProperty, value);
        }

        protected virtual void OnPercentageVisibilityChanged(bool oldValue)
        {
            UpdateVisibility();
        }

        private static void PercentageVisibilityChanged(BindableObject bindable, object oldValue,
                                             object newValue)
        {
            (bindable as CheckboxWithTextView).OnPercentageVisibilityChanged((bool)oldValue);
        }

        public int AnswerId
        {
            get => (int)GetValue(AnswerIdProperty);
            set => SetValue(AnswerIdProperty, value);
        }

        /// <summary>
        /// Empty hook; an override can react to a new AnswerId, which it reads from the property.
        /// </summary>
        protected virtual void OnAnswerIdChanged(int oldValue)
        {
        }

        private static void AnswerIdChanged(BindableObject bindable, object oldValue,
                                             object newValue)
        {
            (bindable as CheckboxWithTextView).OnAnswerIdChanged((int)oldValue);
        }
    }
}
