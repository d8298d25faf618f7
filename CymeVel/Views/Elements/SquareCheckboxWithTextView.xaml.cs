/*
 * Pairs a checkbox with a text label in one view and exposes Text, FontSize and Checked as
 * bindable properties whose values are copied onto the inner CheckboxText and Checkbox elements.
 * Checked flows both ways. Setting the outer property pushes the value to the inner checkbox. The
 * inner checkbox's change event, or a tap on the view, writes back to the outer property.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CymeVel.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class SquareCheckboxWithTextView : ContentView
    {
        public SquareCheckboxWithTextView()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(SquareCheckboxWithTextView), "", BindingMode.TwoWay, propertyChanged: TextChanged);

        public string Text
        {
            set => SetValue(TextProperty, value);
            get => (string)GetValue(TextProperty);
        }

        protected virtual void OnTextChanged(string oldValue)
        {
            UpdateText();
        }

        static void TextChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((SquareCheckboxWithTextView)bindableObject).OnTextChanged((string)oldValue);
        }

        void UpdateText()
        {
            CheckboxText.Text = Text;
        }

        public bool Checked
        {
            set => SetValue(CheckedProperty, value);
            get => (bool)GetValue(CheckedProperty);
        }

        public static readonly BindableProperty CheckedProperty =
            BindableProperty.Create("Checked", typeof(bool), typeof(SquareCheckboxWithTextView), false, BindingMode.TwoWay, propertyChanged: CheckedChanged);

        protected virtual void OnCheckedChanged(bool oldValue)
        {
            // Pushes the new value to the inner checkbox, whose change event then calls
            // Checkbox_OnCheckedChanged and writes the same value back to this property.
            if (Checked != oldValue)
            {
                Checkbox.Checked = Checked;
            }
        }

        private static void CheckedChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((SquareCheckboxWithTextView)bindableObject).OnCheckedChanged((bool)oldValue);
        }


        public static readonly BindableProperty FontSizeProperty =
           BindableProperty.Create("FontSize", typeof(double), typeof(SquareCheckboxWithTextView), 16.0, BindingMode.TwoWay, propertyChanged: FontSizeChanged);

        public double FontSize
        {
            set => SetValue(FontSizeProperty, value);
            get => (double)GetValue(FontSizeProperty);
        }

        protected virtual void OnFontSizeChanged(double oldValue)
        {
            CheckboxText.FontSize = FontSize;
        }

        private static void FontSizeChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((SquareCheckboxWithTextView)bindableObject).OnFontSizeChanged((double)oldValue);
        }

        /// <summary>
        /// Mirrors the inner checkbox's new state onto Checked, so bindings on this view also see
        /// changes made by tapping the checkbox itself.
        /// </summary>
        private void Checkbox_OnCheckedChanged(object sender, bool e)
        {
            Checked = e;
        }

        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // Toggling goes through the Checked setter, so OnCheckedChanged also updates the inner
            // checkbox.
            Checked = !Checked;
        }
    }
}
