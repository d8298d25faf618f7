/*
 * Lets the user edit their own profile through bound, self-validating properties, and sends the
 * changes to the profile service. The constructor creates the commands and one observable property
 * per field, and many validators call Validate on the fields that depend on them, so password,
 * school, interest, education and job-year rules stay in step as the user types. Init then loads
 * every lookup dictionary and the current profile off the UI thread, and Refresh copies the
 * profile into the properties. Add and remove commands edit the expertise, organization,
 * other-interest and job lists, and the limit checks compare the list counts against each
 * dictionary's Maximum. Save revalidates the form, maps display names back to dictionary ids and
 * sends the avatar, profile, jobs, additional info and privacy settings in that order. It then
 * shows the first server error, or reloads the profile page and goes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Media;
using Plugin.Media.Abstractions;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Dictionary.Output;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Common.Validators.Base;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;
using Input = CymeVel.BusinessLogic.Models.API.Profile.Input;
using ValidationInfo = CymeVel.Common.Validators.Base.ValidationInfo;

namespace CymeVel.ViewModel.MyProfileViewModels
{
    /// <summary>
    /// Edits the signed-in user's profile. It loads dictionaries and the profile at construction,
    /// checks input per field, and sends the profile, jobs, additional info, privacy and avatar on
    /// Save.
    /// </summary>
    public class MyProfileUpdateViewModel : BaseViewModel
    {
        private readonly IDictionaryService dictionaryService;
        private readonly IProfileService profileService;
        private readonly IValidationService validationService;
        /// <summary>
        /// The lookup lists below are filled by the Recreate methods during Init. They turn the
        /// names shown in pickers back into ids for validation and Save, so any name-to-id lookup
        /// needs them loaded first.
        /// </summary>
        private IList<EducationalLevel> educationalLevels;
        /// <summary>
        /// These dictionary results hold both a Collection of named items and a Maximum, which the
        /// Check…Limits methods compare against the number of names the user has picked.
        /// </summary>
        private Expertises expertises;
        /// <summary>
        /// Set to true by ShowEmailChangeWarning after its first alert and never reset, so the
        /// warning appears once for each instance.
        /// </summary>
        private bool isEmailChangeWarningShowed;
        /// <summary>
        /// Assigned by Refresh. Its Id identifies the user in every update call that Save makes.
        /// </summary>
        private Profile loadedProfile;
        private Affiliations organizations;
        private Interests otherInterests;
        private IList<Interest> otherPrimaryInterests;
        private IList<Interest> primaryInterests;
        private IList<School> schools;
        /// <summary>
        /// Holds the photo staged by ChangePhotoCommandExecute. Null bytes mean no new photo was
        /// picked, so Save skips the avatar upload. The file name is used for the upload's name and
        /// its content type.
        /// </summary>
        private byte[] selectedAvatarBytes;
        private string selectedAvatarFileName;
        /// <summary>
        /// States are plain strings, so the list is handed straight to the picker without mapping
        /// names to ids.
        /// </summary>
        private IList<string> states;

        /// <summary>
        /// Every property is created before Init is called at the end, because Refresh assigns
        /// values to them. Some validation closures refer to properties created further down, such
        /// as EducationalLevel calling GraduationYear.Validate. This works because a closure reads
        /// the property only when it runs, not when it is created.
        /// </summary>
        public MyProfileUpdateViewModel(
            IValidationService validationService,
            IProfileService profileService,
            IDictionaryService dictionaryService,
            INavigationService navigationService,
            IUserDialogs userDialogsService,
            ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
            this.profileService = profileService;
            this.dictionaryService = dictionaryService;
            this.validationService = validationService;

            PageTitle = "My Profile";

            // Set by the second callback of School. It is true only while School is exactly
            // "Other", which shows the free-text school entry.
            IsVisibleOtherSchool = new ObservableProperty<bool>();

            // Set by the second callback of PrimaryInterests in the same way, and shows the
            // other-primary-interest picker.
            IsVisibleOtherPrimaryInterests = new ObservableProperty<bool>();

            // Each Command is stored as the Value of an ObservableProperty, and the view binds to
            // it there. The add commands take no parameter and read the Selected… properties
            // instead.
            AddJobCommand = new ObservableProperty<Command>
            {
                Value = new Command(AddJobCommandExecute)
            };
            // The remove commands receive the item to remove as the command parameter. The
            // handlers cast it to Job or string.
            RemoveJobCommand = new ObservableProperty<Command>
            {
                Value = new Command(RemoveJobCommandExecute)
            };
            // Picking a photo only stages its bytes and changes the preview. Nothing is uploaded
            // until Save.
            ChangePhotoCommand = new ObservableProperty<Command>
            {
                Value = new Command(ChangePhotoCommandExecute)
            };
            AddOtherInterestCommand = new ObservableProperty<Command>
            {
                Value = new Command(AddOtherInterestCommandExecute)
            };
            RemoveOtherInterestCommand = new ObservableProperty<Command>
            {
                Value = new Command(RemoveOtherInterestCommandExecute)
            };
            // The expertise and organization commands follow the same add and remove pattern as
            // other interests. Each add and remove ends by recomputing its Can… flag.
            AddExpertiseCommand = new ObservableProperty<Command>
            {
                Value = new Command(AddExpertiseCommandExecute)
            };
            RemoveExpertiseCommand = new ObservableProperty<Command>
            {
                Value = new Command(RemoveExpertiseCommandExecute)
            };
            AddOrganizationCommand = new ObservableProperty<Command>
            {
                Value = new Command(AddOrganizationCommandExecute)
            };
            RemoveOrganizationCommand = new ObservableProperty<Command>
            {
                Value = new Command(RemoveOrganizationCommandExecute)
            };

            // Picker sources. Init fills most of them from the dictionary service, and builds the
            // three year lists from the current year.
            StatesSelectList = new ObservableProperty<IList<string>>();
            EducationalLevelsSelectList = new ObservableProperty<IList<string>>();
            SchoolsSelectList = new ObservableProperty<IList<string>>();
            GraduationYearsSelectList = new ObservableProperty<IList<string>>();
            JobStartYearsSelectList = new ObservableProperty<IList<string>>();
            JobEndYearsSelectList = new ObservableProperty<IList<string>>();
            PrimaryInterestsSelectList = new ObservableProperty<IList<string>>();
            OtherPrimaryInterestsSelectList = new ObservableProperty<IList<string>>();
            OtherInterestsSelectList = new ObservableProperty<IList<string>>();
            ExpertisesSelectList = new ObservableProperty<IList<string>>();
            OrganizationsSelectList = new ObservableProperty<IList<string>>();

            // Hold the item picked but not yet added. Each add command resets its selection to
            // null after a successful add and leaves it unchanged after a rejection.
            SelectedOtherInterest = new ObservableProperty<string>();
            SelectedExpertise = new ObservableProperty<string>();
            SelectedOrganization = new ObservableProperty<string>();

            // Starts empty. Refresh sets it to the server URL, and ChangePhotoCommandExecute sets
            // it to the local file of a picked photo.
            Avatar = new ObservableProperty<ImageSource>();
            // These list properties hold names, or Job items for Jobs. Each add or remove changes
            // the list and then assigns a new list built from it.
            Jobs = new ObservableProperty<IList<Job>>();
            OtherInterests = new ObservableProperty<IList<string>>();
            Organizations = new ObservableProperty<IList<string>>();
            Expertises = new ObservableProperty<IList<string>>();

            // The privacy flags. Refresh copies them from the loaded profile's PrivacyInfo, and
            // Save sends them back in a new PrivacyInfo.
            AllowToSeeMyMail = new ObservableProperty<bool>();
            OptCommunity = new ObservableProperty<bool>();
            AllowCymeVelMails = new ObservableProperty<bool>();
            AllowObdarelMails = new ObservableProperty<bool>();
            AllowSeeFriends = new ObservableProperty<bool>();

            // City is required, and any non-empty text passes. Whitespace alone is not treated as
            // empty.
            City = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x)) errors.Add("Please enter city.");
                return ValidationInfo.Create(errors);
            });
            CurrentPassword = new ObservableProperty<string>(x =>
            {
                // The current password is required only once a new password or its confirmation
                // has been entered. An unchanged password needs nothing here.
                if (x == null) x = string.Empty;
                IList<string> errors = new List<string>();
                // For example, Password "abc" with an empty CurrentPassword gives one error. With
                // both new-password fields empty, no error is raised whatever CurrentPassword
                // holds.
                if (!string.IsNullOrEmpty(Password.Value) || !string.IsNullOrEmpty(PasswordConfirmation.Value))
                {
                    if (string.IsNullOrEmpty(x)) errors.Add("Please enter current password.");
                }

                return ValidationInfo.Create(errors);
            });
            // The completeness values are only displayed. Refresh sets them from the loaded
            // profile, and Save never sends them.
            Completeness = new ObservableProperty<int>();
            CompletenessPercentage = new ObservableProperty<double>();
            EducationalLevel = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                // The graduation-year check depends on the selected level, so changing the level
                // revalidates the year.
                GraduationYear.Validate();
                if (string.IsNullOrEmpty(x)) errors.Add("Please tell us where you are in your career.");

                return ValidationInfo.Create(errors);
            });
            // For example, "A" fails the length check, while "Al" and even two spaces pass,
            // because only null, empty and length are tested.
            FirstName = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x))
                    errors.Add("Please enter first name.");
                else if (x.Length < 2) errors.Add("Please enter at least 2 characters.");
                return ValidationInfo.Create(errors);
            });
            // Same rules as FirstName: required, with at least 2 characters.
            LastName = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x))
                    errors.Add("Please enter last name.");
                else if (x.Length < 2) errors.Add("Please enter at least 2 characters.");
                return ValidationInfo.Create(errors);
            });
            // The year comes from GraduationYearsSelectList, so int.Parse receives a year string.
            // The pairing rule between level and year is decided entirely by the validation
            // service.
            GraduationYear = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                // The checks run inside the base class's ExecuteAPICall. The delegate fills the
                // captured errors list, which is read after the call returns.
                ExecuteAPICall(() =>
                {
                    if (string.IsNullOrEmpty(x))
                    {
                        errors.Add("Please select a graduation year.");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(EducationalLevel.Value))
                        {
                            string message = string.Empty;
                            // When the level name is not in the dictionary, the pairing check is
                            // skipped and only the empty check applies.
                            EducationalLevel level = educationalLevels.FirstOrDefault(y => y.Name == EducationalLevel.Value);
                            if (level != null)
                            {
                                // The message from the validation service is added as given.
                                if (!validationService.IsValidEducationalLevelAndGraduationYear(level.Id, int.Parse(x),
                                        out message)) errors.Add(message);
                            }
                        }
                    }
                });
                return ValidationInfo.Create(errors);
            });
            // Mail is checked in three stages, each reached only when the one before passes:
            // empty, then format through IsValidEmail, then domain through IsValidDomainEmail with
            // the service's message added as given. So at most one message is reported.
            Mail = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                ExecuteAPICall(() =>
                {
                    if (string.IsNullOrEmpty(x))
                    {
                        errors.Add("Please enter email address.");
                    }
                    else
                    {
                        string errorMessage = string.Empty;
                        if (!validationService.IsValidEmail(x))
                        {
                            errors.Add(
                                "Invalid email address. Please enter your email address in the format: example@email.com.");
                        }
                        else
                        {
                            if (!validationService.IsValidDomainEmail(x, out errorMessage)) errors.Add(errorMessage);
                        }
                    }
                });

                return ValidationInfo.Create(errors);
            });
            Password = new ObservableProperty<string>(x =>
            {
                // Null and empty are treated alike. An empty password means the password is not
                // being changed.
                if (x == null) x = string.Empty;
                // Confirmation and current-password rules depend on Password, so both are
                // revalidated whenever Password is.
                PasswordConfirmation.Validate();
                CurrentPassword.Validate();

                var errors = new List<string>();

                // An empty password passes. Otherwise every error from PasswordValidator is copied
                // in as given, so several messages can appear at once.
                if (!string.IsNullOrEmpty(x))
                {
                    ValidationInfo passwordValidationInfo = new PasswordValidator().Validate(x);
                    errors.AddRange(passwordValidationInfo.Errors);
                }

                return ValidationInfo.Create(errors);
            });
            PasswordConfirmation = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                string password = Password.Value;

                // Null and empty are treated alike, so an untouched confirmation matches an
                // untouched password.
                if (password == null) password = string.Empty;
                if (x == null) x = string.Empty;

                // CurrentPassword becomes required when only the confirmation is filled in, so it
                // is revalidated here as well as from Password.
                CurrentPassword.Validate();

                // For example, Password "abc1" with confirmation "abc" fails. Both left empty, or
                // one null and one empty, pass because both were turned into empty strings above.
                if (x != password) errors.Add("Your password does not match.");

                return ValidationInfo.Create(errors);
            });
            PrimaryInterests = new ObservableProperty<string>(x =>
            {
                // The "other" field becomes required only when "Other" is chosen, so it is
                // revalidated whenever the primary interest changes.
                OtherPrimaryInterests.Validate();

                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x)) errors.Add("Please select your primary interest.");

                return ValidationInfo.Create(errors);
            }, x =>
            {
                // The free-choice picker is shown only for the exact value "Other".
                if (string.IsNullOrEmpty(x))
                    IsVisibleOtherPrimaryInterests.Value = false;
                else
                    IsVisibleOtherPrimaryInterests.Value = x == "Other";
            });
            OtherPrimaryInterests = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();

                // Required only while the primary interest is exactly "Other". Otherwise any
                // value, including empty, passes.
                if (!string.IsNullOrEmpty(this.PrimaryInterests.Value) && this.PrimaryInterests.Value == "Other")
                {
                    if (string.IsNullOrEmpty(x)) errors.Add("Please select your other primary interest.");
                }

                return ValidationInfo.Create(errors);
            });
            School = new ObservableProperty<string>(x =>
            {
                // OtherSchool becomes required only when School is "Other", so it is revalidated
                // along with School.
                OtherSchool.Validate();
                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x)) errors.Add("Please enter your school.");

                return ValidationInfo.Create(errors);
            }, x =>
            {
                // Same visibility rule as PrimaryInterests: the free-text school entry shows only
                // for the exact value "Other", and an empty or null School hides it.
                if (string.IsNullOrEmpty(x))
                    IsVisibleOtherSchool.Value = false;
                else
                    IsVisibleOtherSchool.Value = x == "Other";
            });
            // OtherSchool holds the typed school name, and Save sends it as SchoolName whatever
            // School is set to.
            OtherSchool = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                ExecuteAPICall(() =>
                {
                    // Outside "Other", any OtherSchool value passes.
                    if (!string.IsNullOrEmpty(School.Value) && School.Value == "Other")
                    {
                        string errorMessage = string.Empty;
                        if (string.IsNullOrEmpty(x))
                        {
                            errors.Add("Please enter your school.");
                        }
                        else
                        {
                            // Whether a typed school name is accepted is decided by the validation
                            // service, and its message is added as given.
                            if (!validationService.IsValidSchool(x, out errorMessage)) errors.Add(errorMessage);
                        }
                    }
                });
                return ValidationInfo.Create(errors);
            });
            SchoolMail = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                ExecuteAPICall(() =>
                {
                    // The school email is optional. Format and edu-domain checks run only when
                    // something is entered.
                    if (!string.IsNullOrEmpty(x))
                    {
                        string errorMessage = string.Empty;
                        if (!validationService.IsValidEmail(x))
                        {
                            errors.Add(
                                "Invalid email address. Please enter your email address in the format: example@email.com.");
                        }
                        else
                        {
                            // The edu-domain check runs only after the format check passes, so at
                            // most one message is reported for the school email.
                            if (!validationService.IsValidEduEmail(x, out errorMessage)) errors.Add(errorMessage);
                        }
                    }
                });
                return ValidationInfo.Create(errors);
            });
            // State has no validator. Save sends it as it is, and an empty value is sent
            // unchanged.
            State = new ObservableProperty<string>();
            ZipCode = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x))
                {
                    errors.Add("Please enter zip code.");
                }
                else
                {
                    // Accepts any 3 to 10 characters, e.g. "123" or "AB1 2CD" pass, while "12"
                    // fails.
                    var regex = new Regex("^.{3,10}$");
                    if (!regex.IsMatch(x)) errors.Add("Please enter valid zip code");
                }

                return ValidationInfo.Create(errors);
            });

            // The Check…Limits methods recompute these after every add, every remove and Refresh.
            // They start false until Refresh sets them.
            CanAddOrganization = new ObservableProperty<bool>();
            CanAddExpertise = new ObservableProperty<bool>();
            CanAddInterest = new ObservableProperty<bool>();

            // The job entry fields below describe one job being composed. Only
            // AddJobCommandExecute validates them, and it clears them after a successful add. Save
            // ignores them.
            JobTitle = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x)) errors.Add("Please enter job title.");

                return ValidationInfo.Create(errors);
            });
            // CompanyCity and CompanyState are optional. AddJobCommandExecute turns null into an
            // empty string when it builds the job.
            CompanyCity = new ObservableProperty<string>();
            CompanyName = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x)) errors.Add("Please enter company name.");

                return ValidationInfo.Create(errors);
            });
            CompanyState = new ObservableProperty<string>();
            JobStartYear = new ObservableProperty<string>(x =>
            {
                // The end-year rule compares against the start year, so a new start year
                // revalidates the end year.
                JobEndYear.Validate();

                IList<string> errors = new List<string>();
                if (string.IsNullOrEmpty(x)) errors.Add("Please select start year.");
                return ValidationInfo.Create(errors);
            });
            JobEndYear = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();
                // An end year passes without comparison when either year is missing or the end is
                // "Present".
                if (string.IsNullOrEmpty(JobStartYear.Value)) return ValidationInfo.Create(errors);
                if (string.IsNullOrEmpty(x)) return ValidationInfo.Create(errors);
                int startYear = -1;
                int endYear = -1;
                // For example, "Present" leaves endYear at -1 and returns with no error, while
                // "2012" is parsed and goes on to the comparison with the start year.
                if (x != "Present") endYear = int.Parse(x);
                if (endYear == -1) return ValidationInfo.Create(errors);
                startYear = int.Parse(JobStartYear.Value);
                // For example, start 2015 with end 2012 fails, while start 2015 with end 2015
                // passes.
                if (endYear < startYear) errors.Add("End date cannot be earlier than start date.");

                return ValidationInfo.Create(errors);
            });

            // Called last, once every property exists. Init is async void, so the constructor
            // returns at its first await, and the properties fill in as loading finishes on
            // another thread.
            Init();
        }

        public ObservableProperty<Command> AddExpertiseCommand { get; set; }

        public ObservableProperty<Command> AddJobCommand { get; set; }

        public ObservableProperty<Command> AddOrganizationCommand { get; set; }

        public ObservableProperty<Command> AddOtherInterestCommand { get; set; }

        public ObservableProperty<bool> AllowToSeeMyMail { get; set; }

        public ObservableProperty<bool> OptCommunity { get; set; }

        public ObservableProperty<bool> AllowCymeVelMails { get; set; }

        public ObservableProperty<bool> AllowObdarelMails { get; set; }

        public ObservableProperty<bool> AllowSeeFriends { get; set; }

        public ObservableProperty<ImageSource> Avatar { get; set; }

        public ObservableProperty<bool> CanAddExpertise { get; set; }

        public ObservableProperty<bool> CanAddInterest { get; set; }

        public ObservableProperty<bool> CanAddOrganization { get; set; }

        public ObservableProperty<Command> ChangePhotoCommand { get; set; }

        public ObservableProperty<string> City { get; set; }

        public ObservableProperty<string> CompanyCity { get; set; }

        public ObservableProperty<string> CompanyName { get; set; }

        public ObservableProperty<string> CompanyState { get; set; }

        public ObservableProperty<int> Completeness { get; set; }

        public ObservableProperty<double> CompletenessPercentage { get; set; }

        public ObservableProperty<string> CurrentPassword { get; set; }
        public ObservableProperty<string> EducationalLevel { get; set; }

        public ObservableProperty<IList<string>> EducationalLevelsSelectList { get; set; }

        /// <summary>
        /// Holds display names. Save maps each name back to its id through the expertises
        /// dictionary.
        /// </summary>
        public ObservableProperty<IList<string>> Expertises { get; set; }

        public ObservableProperty<IList<string>> ExpertisesSelectList { get; set; }

        public ObservableProperty<string> FirstName { get; set; }

        public ObservableProperty<string> GraduationYear { get; set; }

        public ObservableProperty<IList<string>> GraduationYearsSelectList { get; set; }

        public ObservableProperty<bool> IsVisibleOtherPrimaryInterests { get; set; }

        public ObservableProperty<bool> IsVisibleOtherSchool { get; set; }

        public ObservableProperty<string> JobEndYear { get; set; }

        public ObservableProperty<IList<string>> JobEndYearsSelectList { get; set; }

        /// <summary>
        /// Starts with the jobs of the loaded profile. AddJobCommandExecute appends to it and
        /// RemoveJobCommandExecute removes the item passed in. Save sends the whole list.
        /// </summary>
        public ObservableProperty<IList<Job>> Jobs { get; set; }

        public ObservableProperty<string> JobStartYear { get; set; }

        public ObservableProperty<IList<string>> JobStartYearsSelectList { get; set; }

        public ObservableProperty<string> JobTitle { get; set; }

        public ObservableProperty<string> LastName { get; set; }

        public ObservableProperty<string> Mail { get; set; }

        public ObservableProperty<IList<string>> Organizations { get; set; }

        public ObservableProperty<IList<string>> OrganizationsSelectList { get; set; }

        public ObservableProperty<IList<string>> OtherInterests { get; set; }

        public ObservableProperty<IList<string>> OtherInterestsSelectList { get; set; }

        public ObservableProperty<string> OtherPrimaryInterests { get; set; }

        public ObservableProperty<IList<string>> OtherPrimaryInterestsSelectList { get; set; }

        public ObservableProperty<string> OtherSchool { get; set; }

        /// <summary>
        /// An empty value means the password is kept. Save sends null for each of the three
        /// password fields that is empty.
        /// </summary>
        public ObservableProperty<string> Password { get; set; }

        public ObservableProperty<string> PasswordConfirmation { get; set; }

        /// <summary>
        /// Holds either a name from primaryInterests or "Other". With "Other",
        /// OtherPrimaryInterests carries the actual name and Save takes the id from the
        /// other-primary list.
        /// </summary>
        public ObservableProperty<string> PrimaryInterests { get; set; }

        public ObservableProperty<IList<string>> PrimaryInterestsSelectList { get; set; }

        public ObservableProperty<Command> RemoveExpertiseCommand { get; set; }

        public ObservableProperty<Command> RemoveJobCommand { get; set; }

        public ObservableProperty<Command> RemoveOrganizationCommand { get; set; }

        public ObservableProperty<Command> RemoveOtherInterestCommand { get; set; }

        /// <summary>
        /// Holds either a school name from the dictionary or "Other". With "Other", OtherSchool
        /// carries the typed name.
        /// </summary>
        public ObservableProperty<string> School { get; set; }

        public ObservableProperty<string> SchoolMail { get; set; }

        public ObservableProperty<IList<string>> SchoolsSelectList { get; set; }

        public ObservableProperty<string> SelectedExpertise { get; set; }

        public ObservableProperty<string> SelectedOrganization { get; set; }

        public ObservableProperty<string> SelectedOtherInterest { get; set; }

        public ObservableProperty<string> State { get; set; }

        public ObservableProperty<IList<string>> StatesSelectList { get; set; }

        public ObservableProperty<string> ZipCode { get; set; }

        /// <summary>
        /// Validates every profile field first and stops with one alert if any field is invalid. It
        /// then sends all updates and shows the first server error, or reloads and goes back.
        /// </summary>
        public async Task Save()
        {
            // Every field is validated before any result is checked, so all invalid fields get
            // marked at once, not only the first. Some validators revalidate others along the way,
            // which is harmless because each call starts from an empty error list.
            City.Validate();
            CurrentPassword.Validate();
            EducationalLevel.Validate();
            GraduationYear.Validate();
            Password.Validate();
            PasswordConfirmation.Validate();
            PrimaryInterests.Validate();
            OtherPrimaryInterests.Validate();
            School.Validate();
            OtherSchool.Validate();
            SchoolMail.Validate();
            ZipCode.Validate();
            FirstName.Validate();
            LastName.Validate();
            Mail.Validate();

            // Job entry fields are not part of this check. They are validated only when a job is
            // added.
            if (City.IsInvalid ||
                CurrentPassword.IsInvalid ||
                EducationalLevel.IsInvalid ||
                GraduationYear.IsInvalid ||
                Password.IsInvalid ||
                PasswordConfirmation.IsInvalid ||
                PrimaryInterests.IsInvalid ||
                OtherPrimaryInterests.IsInvalid ||
                School.IsInvalid ||
                OtherSchool.IsInvalid ||
                SchoolMail.IsInvalid ||
                ZipCode.IsInvalid ||
                FirstName.IsInvalid ||
                LastName.IsInvalid ||
                Mail.IsInvalid)
            {
                // When any field is invalid, nothing is sent, the page stays open and the user
                // sees one generic alert.
                UserDialogsService.Alert("Please correct highlighted errors.", null, "Ok");
                return;
            }

            // These start as empty results. They stay that way if the update calls below never
            // assign them, so the error collection after the Task still has objects to read.
            ProfileValidationInfo info = new ProfileValidationInfo();
            ProfileValidationInfo additionalInfo = new ProfileValidationInfo();
            ProfileValidationInfo privacyInfo = new ProfileValidationInfo();

            // The requests are built and sent on a thread-pool thread, so the loading dialog can
            // show while the service calls run. Save continues only after the whole delegate
            // finishes.
            await Task.Run(() =>
            {
                // The dialog is disposed in finally even when an update call throws.
                IProgressDialog dialog = UserDialogsService.Loading("Loading");
                try
                {
                    // Both School and EducationalLevel must name entries of their dictionaries,
                    // because First looks up the id by exact name and throws when nothing matches.
                    // GraduationYear has passed validation, so it parses as a year.
                    var updateProfile = new Input.Profile
                    {
                        Id = loadedProfile.Id,
                        FirstName = FirstName.Value,
                        LastName = LastName.Value,
                        Mail = Mail.Value,
                        BasicInfo = new Input.BasicInfo
                        {
                            GraduationYear = int.Parse(GraduationYear.Value),
                            City = City.Value,
                            ZipCode = ZipCode.Value,
                            SchoolMail = SchoolMail.Value,
                            State = State.Value,
                            SchoolId = schools.First(x => x.Name == School.Value).Id,
                            SchoolName = OtherSchool.Value,
                            EducationalLevel = educationalLevels.First(x => x.Name == EducationalLevel.Value).Id
                        }
                    };
                    // Every job is sent, including those loaded with the profile, with each Job
                    // field copied one to one into Input.Job. A job added on this page without a
                    // numeric end year carries -1.
                    IList<Input.Job> updateJobs = new List<Input.Job>();
                    foreach (var job in Jobs.Value)
                        updateJobs.Add(new Input.Job
                        {
                            City = job.City,
                            Company = job.Company,
                            Id = job.Id,
                            State = job.State,
                            Title = job.Title,
                            StartYear = job.StartYear,
                            EndYear = job.EndYear
                        });
                    // The three lists start empty, so empty selections are sent as empty lists.
                    var updateAdditionalInfo = new Input.AdditionalInfo
                    {
                        Expertises = new List<string>(),
                        Organizations = new List<int>(),
                        OtherInterests = new List<string>()
                    };

                    // With "Other" chosen, the id comes from the other-primary list.
                    // FirstOrDefault leaves PrimaryInterest null when the name matches nothing.
                    if (PrimaryInterests.Value == "Other")
                        updateAdditionalInfo.PrimaryInterest = otherPrimaryInterests
                            .FirstOrDefault(x => x.Name == OtherPrimaryInterests.Value)?.Id;
                    else
                        updateAdditionalInfo.PrimaryInterest = primaryInterests
                            .FirstOrDefault(x => x.Name == PrimaryInterests.Value)?.Id;

                    // Every chosen name must exist in its dictionary, because First throws
                    // otherwise. Expertises and other interests send their Id into string lists,
                    // while organizations send theirs into an int list.
                    foreach (string expertise in Expertises.Value)
                        updateAdditionalInfo.Expertises.Add(expertises.Collection.First(x => x.Name == expertise).Id);
                    foreach (string organization in Organizations.Value)
                        updateAdditionalInfo.Organizations.Add(organizations.Collection
                            .First(x => x.Name == organization).Id);
                    foreach (string interest in OtherInterests.Value)
                        updateAdditionalInfo.OtherInterests.Add(otherInterests.Collection
                            .First(x => x.Name == interest).Id);


                    // Empty password fields become null. A form without a password change
                    // therefore sends no password values, only the flags.
                    var updatePrivacyInfo = new PrivacyInfo
                    {
                        AllowMailsFromCymeVel = AllowCymeVelMails.Value,
                        AllowMailsFromObdarel = AllowObdarelMails.Value,
                        OptCommunity = OptCommunity.Value,
                        AllowOthersToMail = AllowToSeeMyMail.Value,
                        AllowSeeFriends = AllowSeeFriends.Value,
                        ConfirmedPassword =
                            string.IsNullOrEmpty(PasswordConfirmation.Value) ? null : PasswordConfirmation.Value,
                        CurrentPassword = string.IsNullOrEmpty(CurrentPassword.Value) ? null : CurrentPassword.Value,
                        NewPassword = string.IsNullOrEmpty(Password.Value) ? null : Password.Value
                    };

                    // All service calls share one ExecuteAPICall, in this order: avatar, profile,
                    // jobs, additional info, privacy. Only the results of UpdateProfile,
                    // UpdateAdditionalInfo and UpdatePrivacyInfo feed the error alert below.
                    ExecuteAPICall(() =>
                    {
                        // The avatar is uploaded only when a new photo was picked in this session,
                        // and it is sent before the profile update.
                        if (selectedAvatarBytes != null)
                        {
                            // An extension outside the known list gives an empty content type, and
                            // that empty string then goes into both ContentType and the data URI
                            // prefix.
                            string contentType = GetContentTypeFromFileName(selectedAvatarFileName);
                            // Content is a data URI. For a 3-byte file named a.png it reads
                            // "data:image/png;base64," followed by 4 Base64 characters. Length is
                            // the raw byte count, not the encoded length.
                            var updateAvatar = new Input.AvatarInfo
                            {
                                FileName = selectedAvatarFileName,
                                ContentType = contentType,
                                Length = selectedAvatarBytes.Length,
                                Content =
                                    $"data:{contentType};base64,{Convert.ToBase64String(selectedAvatarBytes)}"
                            };

                            profileService.UpdateAvatar(updateAvatar);
                        }

                        info = profileService.UpdateProfile(updateProfile);
                        profileService.UpdateJobs(loadedProfile.Id, updateJobs);
                        additionalInfo = profileService.UpdateAdditionalInfo(loadedProfile.Id, updateAdditionalInfo);
                        privacyInfo = profileService.UpdatePrivacyInfo(loadedProfile.Id, updatePrivacyInfo);
                    });
                }
                finally
                {
                    dialog?.Dispose();
                }
            });

            // A null result or null Errors gives an empty list, so any of the three results may be
            // missing. Only the Value of each error entry, the message, is kept.
            IList<string> profileInfoOutputErrors =
                info?.Errors != null ? info.Errors.Select(x => x.Value).ToList() : new List<string>();
            IList<string> profileAdditionalInfoOutputErrors = additionalInfo?.Errors != null
                ? additionalInfo.Errors.Select(x => x.Value).ToList()
                : new List<string>();
            IList<string> profilePrivacyInfoOutputErrors = privacyInfo?.Errors != null
                ? privacyInfo.Errors.Select(x => x.Value).ToList()
                : new List<string>();

            // Union drops repeated messages across the three results. Only the first remaining
            // message is shown to the user.
            IList<string> errors =
                profileInfoOutputErrors.Union(profileAdditionalInfoOutputErrors).Union(profilePrivacyInfoOutputErrors)
                    .ToList();
            // For example, profile errors ["A"], additional-info errors ["A", "B"] and no privacy
            // errors give ["A", "B"], and the alert shows "A". The page then stays open for
            // corrections.
            if (errors.Any())
            {
                UserDialogsService.Alert(errors.First(), null, "Ok");
            }
            else
            {
                // Reloads the profile page data before going back, so it shows the saved values.
                ViewModelLocator.MyProfile.LoadData();
                NavigationService.GoBack();
            }
        }

        public void ShowEmailChangeWarning()
        {
            // The warning appears only once for each instance of this view model.
            if (isEmailChangeWarningShowed) return;
            // The alert tells the user that the new address becomes the login email and that all
            // further mail goes there.
            UserDialogsService.Alert(
                "This change will update your login email.\r\nAll correspondence from CymeVel will be sent to your new login email.",
                null, "Ok");
            isEmailChangeWarningShowed = true;
        }

        /// <summary>
        /// Adds the selected expertise name after an empty check and a duplicate check. Each
        /// rejection shows an alert and leaves both the list and the selection as they were.
        /// </summary>
        private void AddExpertiseCommandExecute(object obj)
        {
            if (string.IsNullOrEmpty(SelectedExpertise.Value))
            {
                UserDialogsService.Alert("Cannot add empty element.");
                return;
            }

            // Exact, case-sensitive string match. A duplicate leaves the list unchanged.
            if (Expertises.Value.Any(x => x == SelectedExpertise.Value))
            {
                UserDialogsService.Alert($"{SelectedExpertise.Value} is already on the list.");
                return;
            }

            Expertises.Value.Add(SelectedExpertise.Value);
            // Assigns a fresh list, not the same reference, so the property holds a new object
            // after the in-place Add. The same pattern follows every add and remove on these
            // lists.
            Expertises.Value = Expertises.Value.ToList();
            // Clearing the selection makes the picker start empty for the next pick.
            SelectedExpertise.Value = null;
            // Recomputes whether another expertise may be added against the dictionary Maximum.
            CheckExpertisesLimits();
        }

        /// <summary>
        /// Adds a job from the entry fields only when title, company and start year are present and
        /// the end year is not before the start.
        /// </summary>
        private void AddJobCommandExecute(object obj)
        {
            // All four fields are validated before any is checked, so each invalid entry field is
            // marked at once. JobStartYear's validator also revalidates JobEndYear.
            JobTitle.Validate();
            CompanyName.Validate();
            JobStartYear.Validate();
            JobEndYear.Validate();

            if (JobTitle.IsInvalid ||
                CompanyName.IsInvalid ||
                JobStartYear.IsInvalid ||
                JobEndYear.IsInvalid)
                return;

            // -1 stands for "Present" or no end year chosen. The same sentinel is used when
            // validating.
            int endYear = -1;

            if (!string.IsNullOrEmpty(JobEndYear.Value) && JobEndYear.Value != "Present")
            {
                endYear = int.Parse(JobEndYear.Value);
            }

            // The start year passed its required check above and comes from the start-year picker,
            // so it parses as a year.
            int startYear = int.Parse(JobStartYear.Value);
            // The new job gets no Id here, unlike jobs loaded with the profile. It is sent along
            // with the others when Save runs.
            var newJob = new Job
            {
                City = CompanyCity.Value ?? string.Empty,
                Company = CompanyName.Value,
                State = CompanyState.Value ?? string.Empty,
                Title = JobTitle.Value,
                StartYear = startYear,
                EndYear = endYear
            };

            Jobs.Value.Add(newJob);
            Jobs.Value = Jobs.Value.ToList();

            // Resets the entry fields so the next job starts blank. Validation is cleared
            // afterwards so the emptied required fields are not flagged.
            CompanyCity.Value = string.Empty;
            CompanyName.Value = string.Empty;
            CompanyState.Value = string.Empty;
            JobTitle.Value = string.Empty;
            JobStartYear.Value = null;
            JobEndYear.Value = null;

            JobTitle.ClearValidation();
            CompanyName.ClearValidation();
            JobStartYear.ClearValidation();
            JobEndYear.ClearValidation();
        }

        /// <summary>
        /// Same empty and duplicate checks as adding an expertise, then CanAddOrganization is
        /// recomputed against the organizations Maximum.
        /// </summary>
        private void AddOrganizationCommandExecute(object obj)
        {
            if (string.IsNullOrEmpty(SelectedOrganization.Value))
            {
                UserDialogsService.Alert("Cannot add empty element.");
                return;
            }

            if (Organizations.Value.Any(x => x == SelectedOrganization.Value))
            {
                UserDialogsService.Alert($"{SelectedOrganization.Value} is already on the list.");
                return;
            }

            Organizations.Value.Add(SelectedOrganization.Value);
            Organizations.Value = Organizations.Value.ToList();
            SelectedOrganization.Value = null;
            CheckOrganizationsLimits();
        }

        /// <summary>
        /// Runs these checks in order: empty, already in the list, equal to the primary interest,
        /// equal to the free-chosen primary interest. The first check that fails shows its alert
        /// and stops, and nothing is added.
        /// </summary>
        private void AddOtherInterestCommandExecute(object obj)
        {
            if (string.IsNullOrEmpty(SelectedOtherInterest.Value))
            {
                UserDialogsService.Alert("Cannot add empty element.");
                return;
            }

            if (OtherInterests.Value.Any(x => x == SelectedOtherInterest.Value))
            {
                UserDialogsService.Alert($"{SelectedOtherInterest.Value} is already on the list.");
                return;
            }

            // An other interest may not repeat the chosen primary interest, nor, when the primary
            // interest is "Other", the free-chosen one.
            if (!string.IsNullOrEmpty(this.PrimaryInterests.Value))
            {
                if (this.SelectedOtherInterest.Value == this.PrimaryInterests.Value)
                {
                    UserDialogsService.Alert($"{SelectedOtherInterest.Value} is already in Primary Interest.");
                    return;
                }

                if (this.PrimaryInterests.Value == "Other" && !string.IsNullOrEmpty(this.OtherPrimaryInterests.Value))
                {
                    if (this.SelectedOtherInterest.Value == this.OtherPrimaryInterests.Value)
                    {
                        UserDialogsService.Alert($"{SelectedOtherInterest.Value} is already in Primary Interest.");
                        return;
                    }
                }
            }

            OtherInterests.Value.Add(SelectedOtherInterest.Value);
            OtherInterests.Value = OtherInterests.Value.ToList();
            SelectedOtherInterest.Value = null;
            CheckInterestsLimits();
        }

        /// <summary>
        /// As a command handler it is async void, so the command returns as soon as the picker
        /// opens and the rest runs once a photo is chosen.
        /// </summary>
        private async void ChangePhotoCommandExecute(object obj)
        {
            // Where photo picking is not supported, the command does nothing and shows no message.
            if (!CrossMedia.Current.IsPickPhotoSupported) return;
            // The picked photo is scaled to at most 256 pixels on its longer side before it is
            // read.
            using var newFile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.MaxWidthHeight,
                MaxWidthHeight = 256,
                SaveMetaData = true
            });

            // A null file means no photo was chosen. The staged bytes and the current avatar stay
            // unchanged.
            if (newFile == null) return;

            // The file name is kept so Save can derive the content type from its extension.
            selectedAvatarFileName = Path.GetFileName(newFile.Path);

            using Stream stream = newFile.GetStream();
            // The whole image is copied into memory because Save needs a byte array to
            // Base64-encode. Picking a second photo replaces the staged bytes and file name.
            using (var ms = new MemoryStream())
            {
                // The bytes are kept for Save, which uploads them. Picking a photo only changes
                // the local preview.
                stream.CopyTo(ms);
                selectedAvatarBytes = ms.ToArray();
            }

            // Previews the picked file from its local path. The server copy changes only when Save
            // uploads the bytes.
            Avatar.Value = ImageSource.FromFile(newFile.Path);
        }

        private void CheckExpertisesLimits()
        {
            // Becomes false once the count reaches Maximum. For example, with Maximum 3, two items
            // allow one more and three allow none.
            CanAddExpertise.Value = Expertises.Value.Count < expertises.Maximum;
        }

        /// <summary>
        /// Same rule as expertises: CanAddInterest turns false once OtherInterests reaches the
        /// other-interests Maximum.
        /// </summary>
        private void CheckInterestsLimits()
        {
            CanAddInterest.Value = OtherInterests.Value.Count < otherInterests.Maximum;
        }

        /// <summary>
        /// Same rule for organizations against the organizations Maximum.
        /// </summary>
        private void CheckOrganizationsLimits()
        {
            CanAddOrganization.Value = Organizations.Value.Count < organizations.Maximum;
        }

        [ExcludeFromCoverage]
        private string GetContentTypeFromFileName(string fileName)
        {
            // Path.GetExtension keeps the leading dot, so the cases include it. For example,
            // "photo.jpeg" gives ".jpeg" and then "image/jpeg".
            string extension = Path.GetExtension(fileName);
            // The match is case-sensitive, so ".JPG" and any other extension give an empty content
            // type.
            switch (extension)
            {
                case ".png": return "image/png";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".gif": return "image/gif";
                case ".bmp": return "image/bmp";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Called once, from the constructor. It loads the dictionaries and then the profile inside
        /// one ExecuteAPICall.
        /// </summary>
        private async void Init()
        {
            // Runs off the UI thread. The loading dialog is disposed in finally even if loading
            // fails.
            await Task.Run(() =>
            {
                IProgressDialog dialog = UserDialogsService.Loading("Loading");
                try
                {
                    ExecuteAPICall(() =>
                    {
                        // The dictionaries must be loaded before Refresh, because Refresh matches
                        // the profile against primaryInterests and schools, and the limit checks
                        // read the Maximum of each dictionary.
                        RecreateStates();
                        RecreateEducationalLevels();
                        RecreateSchools();
                        RecreateGraduationYears();
                        RecreateJobStartYears();
                        RecreateJobEndYears();
                        RecreatePrimaryInterests();
                        RecreateOtherPrimaryInterests();
                        RecreateOtherInterests();
                        RecreateOrganizations();
                        RecreateExpertises();
                        Refresh();
                    });
                }
                finally
                {
                    dialog?.Dispose();
                }
            });
        }

        private void RecreateEducationalLevels()
        {
            // Only the names go to the picker. The full objects stay in educationalLevels for the
            // id lookups in GraduationYear validation and in Save.
            educationalLevels = dictionaryService.GetEducationalLevels();
            EducationalLevelsSelectList.Value = educationalLevels.Select(x => x.Name).ToList();
        }

        private void RecreateExpertises()
        {
            // The expertises result comes with a Maximum. Only the names in its Collection are
            // listed, and the Maximum is kept for CheckExpertisesLimits.
            expertises = dictionaryService.GetExpertises();
            ExpertisesSelectList.Value = expertises.Collection.Select(x => x.Name).ToList();
        }

        private void RecreateGraduationYears()
        {
            // The list runs from 65 years before the current year to 7 years after it, newest
            // first. With current year Y, that gives Y+7 down to Y-65, 73 entries.
            int firstYear = SystemTime.Current.Year - 65;
            int lastYear = SystemTime.Current.Year + 7;
            GraduationYearsSelectList.Value =
                Enumerable.Range(firstYear, lastYear - firstYear + 1).Select(x => x.ToString()).Reverse().ToList();
        }

        private void RecreateJobEndYears()
        {
            // With current year Y, the list reads "Present", Y, Y-1, down to Y-65, which is 67
            // entries. Unlike graduation years, no future year is offered.
            int firstYear = SystemTime.Current.Year - 65;
            int lastYear = SystemTime.Current.Year;
            IList<string> years = Enumerable.Range(firstYear, lastYear - firstYear + 1).Select(x => x.ToString())
                .Reverse().ToList();
            // "Present" is offered first, ahead of the years, which run from the current year down
            // to 65 years back.
            years.Insert(0, "Present");
            JobEndYearsSelectList.Value = years;
        }

        private void RecreateJobStartYears()
        {
            // Start years run from the current year down to 65 years back. Future years are not
            // offered.
            int firstYear = SystemTime.Current.Year - 65;
            int lastYear = SystemTime.Current.Year;
            JobStartYearsSelectList.Value =
                Enumerable.Range(firstYear, lastYear - firstYear + 1).Select(x => x.ToString()).Reverse().ToList();
        }

        private void RecreateOrganizations()
        {
            // The organizations keep their int ids and their Maximum in the field. The picker
            // shows only the names.
            organizations = dictionaryService.GetOrganizations();
            OrganizationsSelectList.Value = organizations.Collection.Select(x => x.Name).ToList();
        }

        private void RecreateOtherInterests()
        {
            // Other interests are looked up by name in Save, and their Maximum limits the
            // OtherInterests list.
            otherInterests = dictionaryService.GetOtherInterests();
            OtherInterestsSelectList.Value = otherInterests.Collection.Select(x => x.Name).ToList();
        }

        private void RecreateOtherPrimaryInterests()
        {
            // A plain list with no Maximum. Save takes the primary-interest id from here when
            // PrimaryInterests is "Other".
            otherPrimaryInterests = dictionaryService.GetOtherPrimaryInterests();
            OtherPrimaryInterestsSelectList.Value = otherPrimaryInterests.Select(x => x.Name).ToList();
        }

        private void RecreatePrimaryInterests()
        {
            // Refresh checks the loaded primary interest against this list to decide whether it
            // shows directly or under "Other".
            primaryInterests = dictionaryService.GetPrimaryInterests();
            PrimaryInterestsSelectList.Value = primaryInterests.Select(x => x.Name).ToList();
        }

        private void RecreateSchools()
        {
            // Refresh checks the loaded school against this list in the same way, and Save finds
            // SchoolId here by name.
            schools = dictionaryService.GetSchools();
            SchoolsSelectList.Value = schools.Select(x => x.Name).ToList();
        }

        private void RecreateStates()
        {
            states = dictionaryService.GetStates();
            // The same list object is kept in the field and handed to the picker.
            StatesSelectList.Value = states;
        }

        /// <summary>
        /// Copies the loaded profile into the bound properties. It must run after the dictionaries
        /// are loaded. The property validators that assignment may trigger are cleared at the end.
        /// </summary>
        private void Refresh()
        {
            // Replaces loadedProfile, whose Id the later Save uses for every update.
            loadedProfile = profileService.GetProfile();
            Completeness.Value = loadedProfile.Completeness;
            CompletenessPercentage.Value = loadedProfile.CompletenessPercentage;
            // Appends a fresh 20-character key as a query string so the image URL differs on every
            // refresh. This makes the image load again after the avatar changes instead of reusing
            // the one already shown under the same URL.
            Avatar.Value = loadedProfile.BasicInfo.AvatarUrl + "?distinct=" + KeyGenerator.GetUniqueKey(20);
            AllowToSeeMyMail.Value = loadedProfile.PrivacyInfo.AllowOthersToMail;
            OptCommunity.Value = loadedProfile.PrivacyInfo.OptCommunity;
            AllowCymeVelMails.Value = loadedProfile.PrivacyInfo.AllowMailsFromCymeVel;
            AllowObdarelMails.Value = loadedProfile.PrivacyInfo.AllowMailsFromObdarel;
            AllowSeeFriends.Value = loadedProfile.PrivacyInfo.AllowSeeFriends;
            // Stored as a string so it matches the picker's string entries.
            GraduationYear.Value = loadedProfile.BasicInfo.GraduationYear.ToString();
            City.Value = loadedProfile.BasicInfo.City;
            EducationalLevel.Value = loadedProfile.BasicInfo.EducationalLevel;
            FirstName.Value = loadedProfile.FirstName;
            LastName.Value = loadedProfile.LastName;
            Mail.Value = loadedProfile.Mail;
            SchoolMail.Value = loadedProfile.BasicInfo.SchoolMail;
            State.Value = loadedProfile.BasicInfo.State;
            ZipCode.Value = loadedProfile.BasicInfo.ZipCode;
            // The list properties take the profile's lists for expertises, organizations, other
            // interests and jobs. The add and remove commands work on whatever list these
            // properties hold.
            OtherInterests.Value = loadedProfile.AdditionalInfo.OtherInterests;
            Expertises.Value = loadedProfile.AdditionalInfo.Expertises;
            Organizations.Value = loadedProfile.AdditionalInfo.Organizations;
            Jobs.Value = loadedProfile.AdditionalInfo.Jobs;

            // When the stored primary interest is not in primaryInterests, the form shows "Other"
            // and puts the stored name into OtherPrimaryInterests, which also makes that picker
            // visible.
            if (primaryInterests.Any(x => x.Name == loadedProfile.AdditionalInfo.PrimaryInterest))
            {
                PrimaryInterests.Value = loadedProfile.AdditionalInfo.PrimaryInterest;
                OtherPrimaryInterests.Value = string.Empty;
            }
            else
            {
                PrimaryInterests.Value = "Other";
                OtherPrimaryInterests.Value = loadedProfile.AdditionalInfo.PrimaryInterest;
            }

            // Schools follow the same rule: a stored school name missing from the dictionary shows
            // as "Other", with the name in OtherSchool and the free-text entry visible.
            if (schools.Any(x => x.Name == loadedProfile.BasicInfo.School))
            {
                School.Value = loadedProfile.BasicInfo.School;
                OtherSchool.Value = string.Empty;
            }
            else
            {
                School.Value = "Other";
                OtherSchool.Value = loadedProfile.BasicInfo.School;
            }

            // The limits are recomputed from the loaded lists, so a profile already at Maximum
            // cannot add more.
            CheckExpertisesLimits();
            CheckInterestsLimits();
            CheckOrganizationsLimits();

            // Loading values may mark fields, so validation is cleared to open the form without
            // error marks.
            City.ClearValidation();
            CurrentPassword.ClearValidation();
            EducationalLevel.ClearValidation();
            GraduationYear.ClearValidation();
            Password.ClearValidation();
            PasswordConfirmation.ClearValidation();
            PrimaryInterests.ClearValidation();
            OtherPrimaryInterests.ClearValidation();
            School.ClearValidation();
            OtherSchool.ClearValidation();
            SchoolMail.ClearValidation();
            ZipCode.ClearValidation();
        }

        /// <summary>
        /// The command parameter is the display name to remove. Null or empty is ignored, and a
        /// name not in the list leaves it unchanged but still recomputes the limit.
        /// </summary>
        private void RemoveExpertiseCommandExecute(object obj)
        {
            var expertise = (string) obj;
            if (string.IsNullOrEmpty(expertise)) return;
            Expertises.Value.Remove(expertise);
            Expertises.Value = Expertises.Value.ToList();
            CheckExpertisesLimits();
        }

        private void RemoveJobCommandExecute(object obj)
        {
            // The command parameter must be a Job. Null is ignored.
            var job = (Job) obj;
            if (job == null) return;
            Jobs.Value.Remove(job);
            Jobs.Value = Jobs.Value.ToList();
        }

        /// <summary>
        /// Same as removing an expertise. Removing one can turn CanAddOrganization back on.
        /// </summary>
        private void RemoveOrganizationCommandExecute(object obj)
        {
            var organization = (string) obj;
            if (string.IsNullOrEmpty(organization)) return;
            Organizations.Value.Remove(organization);
            Organizations.Value = Organizations.Value.ToList();
            CheckOrganizationsLimits();
        }

        /// <summary>
        /// Same pattern for other interests. Removing one can turn CanAddInterest back on once the
        /// count is below the Maximum.
        /// </summary>
        private void RemoveOtherInterestCommandExecute(object obj)
        {
            var otherInterest = (string) obj;
            if (string.IsNullOrEmpty(otherInterest)) return;
            OtherInterests.Value.Remove(otherInterest);
            OtherInterests.Value = OtherInterests.Value.ToList();
            CheckInterestsLimits();
        }
    }
}
