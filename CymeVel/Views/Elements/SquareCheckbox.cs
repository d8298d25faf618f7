/*
 * Shows a square checkbox as an SVG image and keeps that image in step with a bindable Checked
 * value. A tap flips Checked, and the property-changed callback then swaps the image and raises
 * CheckedChanged. Code that sets Checked directly therefore gets the same image swap and event as
 * a tap.
 */
using System;
using CymeVel.Common;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public class SquareCheckbox: SvgCachedImage
    {
        private const string CheckboxCheckedImage = "resource://CymeVel.Resources.ic_square_check.svg";
        private const string CheckboxUnCheckedImage = "resource://CymeVel.Resources.ic_square_uncheck.svg";

        public SquareCheckbox()
        {
            // Checked is still at its default false here, so a new control starts with the
            // unchecked image.
            Source = Checked ? CheckboxCheckedImage : CheckboxUnCheckedImage;
            var tapGestureRecognizer = new TapGestureRecognizer();
            GestureRecognizers.Add(tapGestureRecognizer);
            tapGestureRecognizer.Tapped += ImageTapGestureOnTapped;
        }

        public event EventHandler<bool> CheckedChanged;

        public static readonly BindableProperty CheckedProperty =
            BindableProperty.Create("Checked", typeof(bool), typeof(SquareCheckbox), false, BindingMode.TwoWay, null,
                OnCheckedPropertyChanged);

        public bool Checked
        {
            set => SetValue(CheckedProperty, value);
            get => (bool)GetValue(CheckedProperty);
        }

        private static void OnCheckedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is SquareCheckbox checkbox)) return;
            checkbox.Source = (bool) newValue ? CheckboxCheckedImage : CheckboxUnCheckedImage;
            checkbox.CheckedChanged?.Invoke(checkbox, (bool) newValue);
        }

        private void ImageTapGestureOnTapped(object sender, EventArgs eventArgs)
        {
            // A disabled control ignores taps, but its state can still be changed by setting
            // Checked.
            if (!IsEnabled) return;
            Checked = !Checked;
        }
    }
}
