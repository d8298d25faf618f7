/*
 * Code-behind for the first registration step, which validates the form before asking the
 * CreateProfile view model to begin registering. Validate_OnTapped runs every check through
 * RunValidation, then reads the results in FormIsValid. FormIsValid therefore depends on
 * RunValidation running first. Each picker's error state is shown in a sibling label found by
 * ClassId. When "other" is chosen as the school, a free-text school entry appears and is checked
 * separately.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight.Ioc;
using System;
using CymeVel.Common;
using CymeVel.Renderers;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms;

namespace CymeVel.Views.Login
{
    [ExcludeFromCoverage]
    public partial class RegisterStepOnePage : CustomPage
    {
        public RegisterStepOnePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads validator states and label visibility left by the last validation pass. The school
        /// error label is only visible when the other-school entry is shown and empty.
        /// </summary>
        private bool FormIsValid()
        {
            return EmailValidator.IsValid && ConfirmEmailValidator.IsValid && SchoolEmailValidator.IsValid &&
                   ViewModelLocator.CreateProfile.SelectedEducationalLevel != null &&
                   ViewModelLocator.CreateProfile.SelectedSchool != null && !SchoolErrorLabel.IsVisible;
        }

        private void Handle_Unfocused(object sender, FocusEventArgs e)
        {
            // Trims leading and trailing whitespace when the entry loses focus, so validators and
            // the view model see trimmed text.
            var customEntryObject = (CustomEntry)sender;

            if (!string.IsNullOrEmpty(customEntryObject?.Text))
            {
                customEntryObject.Text = customEntryObject.Text.Trim();
            }
        }

        /// <summary>
        /// Refreshes every validation indicator, so all errors are highlighted at once rather than
        /// stopping at the first failure.
        /// </summary>
        private void RunValidation()
        {
            EmailValidator.Validate();
            ConfirmEmailValidator.Validate();
            SchoolEmailValidator.Validate();
            ValidateCustomPicker(EducationLevelPicker);
            ValidateCustomPicker(SchoolPicker);
            ValidateOtherSchool();
        }

        private void Validate_OnTapped(object sender, EventArgs e)
        {
            RunValidation();

            if (FormIsValid())
            {
                // Registration starts only when every check passes; otherwise the user gets a
                // single generic alert, and the highlighted fields show what to fix.
                ViewModelLocator.CreateProfile.BeginRegister();
            }
            else
            {
                SimpleIoc.Default.GetInstance<IUserDialogs>().Alert(
                    "Please correct highlighted errors.",
                    null,
                    "Ok");
            }
        }

        /// <summary>
        /// Expects the picker to sit inside a RoundedCornerView whose parent is a StackLayout; the
        /// casts throw for any other layout.
        /// </summary>
        private void ValidateCustomPicker(CustomPicker picker)
        {
            var rounded = (RoundedCornerView)picker.Parent;
            var stackLayout = (StackLayout)rounded.Parent;
            var errorLabel = new Label();

            // Looks for the sibling whose ClassId is "ErrorLabel", and the last match wins. If
            // none matches, the detached Label created above takes the visibility changes with no
            // visible effect.
            foreach (var child in stackLayout.Children)
            {
                if (child.ClassId == "ErrorLabel")
                {
                    errorLabel = (Label)child;
                }
            }

            if (picker.SelectedItem == null)
            {
                errorLabel.IsVisible = true;
                rounded.BorderColor = Color.Red;
            }
            else
            {
                errorLabel.IsVisible = false;
                rounded.BorderColor = (Color)Application.Current.Resources["GreyCustom"];
            }

            errorLabel.IsVisible = picker.SelectedItem == null;
        }

        private void ValidateOtherSchool()
        {
            // Checks only while the free-text entry is shown, so the error label keeps the state
            // CheckSchool last gave it when another school is selected.
            if (OtherSchoolEntry.IsVisible)
            {
                SchoolErrorLabel.IsVisible = string.IsNullOrEmpty(OtherSchoolEntry.Text);

                OtherSchoolRounded.BorderColor = SchoolErrorLabel.IsVisible
                    ? Color.Red
                    : (Color)Application.Current.Resources["GreyCustom"];
            }
        }

        /// <summary>
        /// Checks school. If other is selected, show other school entry
        /// </summary>
        private void CheckSchool()
        {
            var school = SchoolPicker.SelectedItem;

            if (school == null)
            {
                return;
            }

            // The match ignores case, so "Other" or "OTHER" also reveals the entry. Its text is
            // cleared either way so that stale input is not carried over.
            if (school.ToString().ToLower() == "other")
            {
                OtherSchoolEntry.IsVisible = true;
                OtherSchoolEntry.Text = string.Empty;
            }
            else
            {
                OtherSchoolEntry.IsVisible = false;
                OtherSchoolEntry.Text = string.Empty;
                // Hiding the error label here lets FormIsValid pass once a listed school replaces
                // "other".
                SchoolErrorLabel.IsVisible = false;
            }
        }

        private void OtherSchoolEntry_OnUnfocused(object sender, FocusEventArgs e)
        {
            ValidateOtherSchool();
        }

        private void Picker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (CustomPicker)sender;
            ValidateCustomPicker(picker);

            // Only the school picker drives the other-school entry; the education picker just gets
            // its error state refreshed.
            if (picker == SchoolPicker)
            {
                CheckSchool();
            }
        }
    }
}
