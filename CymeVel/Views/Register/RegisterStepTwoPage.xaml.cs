/*
 * Code-behind for the second registration step. It checks the form, marks faulty fields with a
 * visible error label and a red border, and passes the chosen options to the shared create-profile
 * view model. The selected other interests are copied from the view model into the picker when the
 * page appears and back when it disappears, so they are kept across navigation. A Register click
 * runs every check through RunValidation and then reads the results in FormIsValid. Only if the
 * form passes does it build an InfoFromValidation and call Register; otherwise it shows an alert.
 * GraduationIsValid is the state shared between the asynchronous graduation check and FormIsValid.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Renderers;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Register
{
    [ExcludeFromCoverage]
    public partial class RegisterStepTwoPage : CustomPage
    {
        public RegisterStepTwoPage()
        {
            InitializeComponent();
            // Starts out invalid, so FormIsValid fails until a graduation check has returned a
            // passing result.
            GraduationIsValid = new ValidationInfo() { IsValid = false };
        }

        /// <summary>
        /// Holds the result of the latest graduation check. Each server-side check in
        /// CheckGraduationYear replaces it, and FormIsValid reads it.
        /// </summary>
        public ValidationInfo GraduationIsValid { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // When the user comes back with a year already chosen, the check runs again so the
            // error label matches the current state. On a first visit with no year, no error is
            // shown yet.
            if (GraduationYearsPicker.SelectedItem != null)
            {
                CheckGraduationYear(null, null);
            }

            OtherInterestsPicker.SelectedItems = ViewModel.ViewModelLocator.CreateProfile.SelectedOtherInterests.ToList();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // A new collection is built from the picker's selection, so the choice is still there
            // if the user leaves this page and comes back.
            ViewModel.ViewModelLocator.CreateProfile.SelectedOtherInterests =
                new ObservableCollection<string>(OtherInterestsPicker.SelectedItems);
        }
        
        /// <summary>
        /// Carries the checkbox states and the chosen other interests from the form to the view
        /// model's Register call.
        /// </summary>
        public class InfoFromValidation
        {
            public bool AllowPublic { get; set; }

            public bool OptCommunity { get; set; }

            public bool AllowCymeVel { get; set; }

            public bool AllowObdarel { get; set; }

            public bool AllowSeeFriends { get; set; }

            public List<string> OtherInterests { get; set; }
        }

        protected async void Validate_OnClicked(object sender, EventArgs e)
        {
            // Leaves the handler when the debouncer keyed "Register" says no, so repeated clicks
            // can be dropped.
            if (!EventDebouncer.ShouldBounce("Register")) return;

            // Awaited so that the graduation check has finished before FormIsValid reads
            // GraduationIsValid. Without the await, FormIsValid could read a stale result.
            await RunValidation();
            if (FormIsValid())
            {
                var validationInfo = new InfoFromValidation
                {
                    AllowObdarel = ObdarelCheckbox.Checked,
                    AllowPublic = PublicCheckbox.Checked,
                    OptCommunity = OptCommunityCheckbox.Checked,
                    AllowCymeVel = CymeVelCheckbox.Checked,
                    AllowSeeFriends = AllowSeeFriendsCheckbox.Checked,
                    OtherInterests = OtherInterestsPicker.SelectedItems
                };
                ViewModel.ViewModelLocator.CreateProfile.Register(validationInfo);
                return;
            }

            // Reached when any check fails. RunValidation has already marked the faulty fields, so
            // the alert only points the user to them.
            var userDialog = SimpleIoc.Default.GetInstance<IUserDialogs>();
            userDialog.Alert("Please correct highlighted errors.", null, "Ok");
        }

        /// <summary>
        /// Asks the view model whether the chosen year fits, then sets the label and border to
        /// match. The item text is parsed as a number, for example "2020" becomes 2020. The sender
        /// and argument are not used, and callers pass null.
        /// </summary>
        private async Task CheckGraduationYear(object sender, FocusEventArgs e)
        {
            if (GraduationYearsPicker.SelectedItem != null)
            {
                GraduationIsValid = await ViewModel.ViewModelLocator.CreateProfile
                    .ValidateGraduationAndEduLevel(int.Parse(GraduationYearsPicker.SelectedItem.ToString()));
                if (!GraduationIsValid.IsValid || GraduationYearsPicker.SelectedItem == null)
                {
                    GraduationYearsErrorLabel.IsVisible = true;
                    // The message comes from the "Graduation" key of Errors. If that key is
                    // missing, graduationError is null and the label shows no text.
                    GraduationIsValid.Errors.TryGetValue("Graduation", out var graduationError);
                    GraduationYearsErrorLabel.Text = graduationError;
                    GraduationYearsPickerCorner.BorderColor = Color.Red;
                }
                else
                {
                    GraduationYearsErrorLabel.Text = string.Empty;
                    GraduationYearsErrorLabel.IsVisible = false;
                    GraduationYearsPickerCorner.BorderColor = (Color)Application.Current.Resources["GreyCustom"];
                }
            }
            else
            {
                // With no year chosen, a fixed message is shown and GraduationIsValid keeps its
                // previous value.
                GraduationYearsErrorLabel.IsVisible = true;
                GraduationYearsErrorLabel.Text = "Please select a graduation year.";
                GraduationYearsPickerCorner.BorderColor = Color.Red;
            }
        }

        /// <summary>
        /// The second picker is shown only when the primary choice is "other" in any casing, such
        /// as "Other". In both branches its selection is cleared, so a pick made for an earlier
        /// choice does not stay. With no primary selection, nothing changes.
        /// </summary>
        private void CheckPrimaryInterest()
        {
            var selectedPrimaryInterest = PrimaryInterestsPicker.SelectedItem;
            if (selectedPrimaryInterest != null && selectedPrimaryInterest.ToString().ToLower() == "other")
            {
                PrimaryInterestsOtherPicker.IsVisible = true;
                PrimaryInterestsOtherPicker.SelectedIndex = -1;
            }
            else if (selectedPrimaryInterest != null)
            {
                PrimaryInterestsOtherPicker.IsVisible = false;
                PrimaryInterestsOtherPicker.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Reads the validators' current state without running them again, so RunValidation must
        /// come first. The primary interest and the year are checked through the view model's
        /// selected values. The second primary picker counts only while it is visible.
        /// </summary>
        private bool FormIsValid()
        {
            if (PasswordValidator.IsValid
                && ConfirmPasswordValidator.IsValid
                && FirstNameValidator.IsValid
                && LastNameValidator.IsValid
                && ViewModel.ViewModelLocator.CreateProfile.SelectedPrimaryInterest != null
                && ViewModel.ViewModelLocator.CreateProfile.SelectedGraduationYear != null
                && GraduationIsValid.IsValid)
            {
                if (PrimaryInterestsOtherPicker.IsVisible && PrimaryInterestsOtherPicker.SelectedItem == null)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Trims leading and trailing spaces when an entry loses focus. A null or empty text is
        /// left as it is. The cast expects the sender to be a CustomEntry.
        /// </summary>
        private void Handle_Unfocused(object sender, FocusEventArgs e)
        {
            var entry = (CustomEntry)sender;

            if (!string.IsNullOrEmpty(entry?.Text))
            {
                entry.Text = entry.Text.Trim();
            }
        }

        private void Picker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (CustomPicker)sender;
            ValidateCustomPicker(picker);
            // the graduation year picker also needs to validate the graduation year
            if (picker == GraduationYearsPicker)
            {
                CheckGraduationYear(null, null);
            }
        }

        /// <summary>
        /// After CheckPrimaryInterest has run, only the picker that currently matters is checked:
        /// the second picker while it is visible, otherwise the primary one.
        /// </summary>
        private void PickerOtherPrimary_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // First picker needs to check if the "OTHER" option was selected.
            if ((CustomPicker)sender == PrimaryInterestsPicker)
            {
                CheckPrimaryInterest();
            }
            if (PrimaryInterestsOtherPicker.IsVisible)
            {
                ValidateCustomPicker(PrimaryInterestsOtherPicker);
            }
            else
            {
                ValidateCustomPicker(PrimaryInterestsPicker);
            }
        }

        private async Task RunValidation()
        {
            // Validate every field every time it tries to do registration
            PasswordValidator.Validate();
            ConfirmPasswordValidator.Validate();
            FirstNameValidator.Validate();
            LastNameValidator.Validate();
            ValidateCustomPicker(PrimaryInterestsPicker);
            // Passing the second picker as sender skips CheckPrimaryInterest, so the user's pick
            // in the second picker is not cleared during validation.
            PickerOtherPrimary_OnSelectedIndexChanged(PrimaryInterestsOtherPicker, null);
            await CheckGraduationYear(null, null);
        }

        /// <summary>
        /// Finds the error label by going up from the picker to its RoundedCornerView and then to
        /// the enclosing StackLayout, and looking for a child whose ClassId is "ErrorLabel". If
        /// there are several, the last one wins. If there is none, a new Label that is not on
        /// screen is used.
        /// </summary>
        private void ValidateCustomPicker(CustomPicker picker)
        {
            var pickerParent = (RoundedCornerView)picker.Parent;
            var pickerContainerStack = (StackLayout)pickerParent.Parent;
            Label pickerErrorLabel = new Label();
            foreach (var item in pickerContainerStack.Children)
            {
                if (item.ClassId == "ErrorLabel")
                {
                    pickerErrorLabel = (Label)item;
                }
            }
            
            if (picker.SelectedItem is null)
            {
                pickerErrorLabel.IsVisible = true;
                pickerParent.BorderColor = Color.Red;
            }
            else
            {
                pickerErrorLabel.IsVisible = false;
                pickerParent.BorderColor = (Color)Application.Current.Resources["GreyCustom"];
            }

            pickerErrorLabel.IsVisible = picker.SelectedItem is null;
        }
    }
}
