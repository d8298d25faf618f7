/*
 * Completes registration for a user arriving with an UmmLogin. The login result is passed to the
 * profile view model and preloads the mail and privacy checkboxes and the secondary interests. On
 * the register button the page validates the name, interest and graduation fields and awaits the
 * graduation-year check in the view model. If all pass, it packs the checkbox states and interests
 * into a RegisterStepTwoPage.InfoFromValidation for Register. GraduationIsValid carries the latest
 * graduation result between the unfocus handler and FormIsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.Behaviors;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Views.Elements;
using CymeVel.ViewModel;
using CymeVel.ViewModel.LoginViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Register
{
    [ExcludeFromCoverage]
    public partial class RegisterUmmPage
    {
        public RegisterUmmPage()
        {
            InitializeComponent();
            // Starts invalid so FormIsValid fails until the graduation check has passed.
            GraduationIsValid = new ValidationInfo { IsValid = false };
        }

        public RegisterUmmPage(UmmLogin ummLogin)
        {
            InitializeComponent();
            
            ViewModelLocator.CreateProfile.OnParameterArrived(ummLogin);

            ObdarelCheckbox.Checked = ummLogin.UmmLoginResult.AcceptObdarelMails;
            CymeVelCheckbox.Checked = ummLogin.UmmLoginResult.AcceptVetVaneMails;
            PublicCheckbox.Checked = ummLogin.UmmLoginResult.IsPublic;
            OptCommunityCheckbox.Checked = ummLogin.UmmLoginResult.OptCommunity;
            AllowSeeFriendsCheckbox.Checked = ummLogin.UmmLoginResult.AllowSeeFriends;

            // SetInterests is async void, so the constructor returns before the interest names are
            // filled in.
            SetInterests(ummLogin);
        }

        public ValidationInfo GraduationIsValid { get; set; }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private bool FormIsValid()
        {
            // All five must hold: both name validators, a chosen primary interest, a chosen
            // graduation year and the last graduation result.
            return FirstNameValidator.IsValid && LastNameValidator.IsValid &&
                   ViewModelLocator.CreateProfile.SelectedPrimaryInterest != null &&
                   ViewModelLocator.CreateProfile.SelectedGraduationYear != null && GraduationIsValid.IsValid;
        }

        private async Task GraduationYearsEntry_OnUnfocused(object sender, FocusEventArgs e)
        {
            GraduationYearsEntry.Validate();

            // The view model check runs only when there is both text and a selection; otherwise
            // GraduationIsValid keeps its previous value.
            if (!string.IsNullOrEmpty(GraduationYearsEntry.GetEntryText()) && (GraduationYearsEntry.SelectedItem != null))
            {
                GraduationIsValid = await ViewModelLocator.CreateProfile.ValidateGraduationAndEduLevel(int.Parse(GraduationYearsEntry.SelectedItem));
                if (!GraduationIsValid.IsValid)
                {
                    GraduationErrorLabel.IsVisible = true;
                    // If the errors lack a Graduation key, graduationError is null and the label
                    // shows no text.
                    GraduationIsValid.Errors.TryGetValue("Graduation", out var graduationError);
                    GraduationErrorLabel.Text = graduationError;

                    GraduationYearsEntry.SetBorderColor(Color.Red);
                }
                else
                {
                    GraduationErrorLabel.Text = string.Empty;
                    GraduationErrorLabel.IsVisible = false;
                    GraduationYearsEntry.SetBorderColor((Color)Xamarin.Forms.Application.Current.Resources["GreyLight2Custom"]);
                }
            }
        }

        private async Task RunValidation()
        {
            FirstNameValidator.Validate();
            LastNameValidator.Validate();
            PrimaryInterestsEntry.Validate();
            GraduationYearsEntry.Validate();

            // The handler does not use its sender or event args, so nulls are passed in order to
            // reuse its check.
            await GraduationYearsEntry_OnUnfocused(null, null);
        }

        private async void SetInterests(UmmLogin ummLogin)
        {
            var allInterests = await ViewModelLocator.CreateProfile.GetInterests();
            var interests = new List<string>();
            foreach (var interest in ummLogin.UmmLoginResult.SecondaryInterests.ToList())
            {
                // Maps each secondary interest id to its name; an id missing from the full list
                // adds null to the selection.
                interests.Add(allInterests.Collection.FirstOrDefault(x => x.Id == interest)?.Name);
            }
            OtherInterests.SelectedItems = interests;
        }

        private async void Validate_OnClicked(object sender, EventArgs e)
        {
            if (!EventDebouncer.ShouldBounce("Register")) return;

            // Awaited so that FormIsValid reads the updated GraduationIsValid rather than a stale
            // one.
            await RunValidation();

            if (FormIsValid())
            {
                var info = new RegisterStepTwoPage.InfoFromValidation
                {
                    AllowObdarel = ObdarelCheckbox.Checked,
                    AllowPublic = PublicCheckbox.Checked,
                    OptCommunity = OptCommunityCheckbox.Checked,
                    AllowCymeVel = CymeVelCheckbox.Checked,
                    AllowSeeFriends = AllowSeeFriendsCheckbox.Checked,
                    OtherInterests = OtherInterests.SelectedItems
                };

                ViewModelLocator.CreateProfile.Register(info);
            }
        }
    }
}
