/*
 * Turns an SVG image into a toggle whose Checked state switches between two embedded SVG images.
 * The constructor and the change callback use the same Checked-to-image mapping, so the displayed
 * image stays consistent with the value.
 */
using FFImageLoading.Svg.Forms;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using CymeVel.Common;

namespace CymeVel.Views.Elements

{
    [ExcludeFromCoverage]
    public class FilterCheckbox : SvgCachedImage
    {
        private const string RadioUncheckedImage = "resource://CymeVel.Resources.ic_radio_unchecked.svg";
        private const string RadioCheckedImage = "resource://CymeVel.Resources.ic_radio_button_checked.svg";

        public event EventHandler<bool> CheckedChanged;

        public static readonly BindableProperty CheckedProperty = BindableProperty.Create("Checked", typeof(bool), typeof(FilterCheckbox), true, BindingMode.TwoWay, propertyChanged: OnCheckedPropertyChanged);

        public FilterCheckbox()
        {
            Source = Checked ? RadioUncheckedImage : RadioCheckedImage;


            PropertyChanged += OnPropertyChanged;
        }

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set
            {
                // This early return stops re-entry. The change callback assigns Checked its
                // already-stored value, which returns here. As a result, CheckedChanged fires only
                // for assignments made through this setter, not for changes arriving through
                // binding or SetValue.
                if (Checked == value) return;
                SetValue(CheckedProperty, value);
                CheckedChanged?.Invoke(this, value);
            }
        }

        private static void OnCheckedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is FilterCheckbox element)
            {
                // A value that is not a bool is treated as false.
                element.Checked = newValue as bool? ?? false;
                element.Source = newValue as bool? ?? false
                    ? RadioUncheckedImage
                    : RadioCheckedImage;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
