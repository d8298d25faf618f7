/*
 * Runs a two-step sign-up flow. On construction it fetches the dictionary data (educational
 * levels, schools, primary, other and other-primary interests, default settings) on a worker
 * thread, then stores each set twice: as an object list and as a list of names for the pickers.
 * The text setters map a picked name back to its object, and the school and level selections copy
 * their ids into BasicProfileInput. BeginRegister sends that basic profile for a first check and
 * routes to step two, the UMM login page, or an error alert. Register then builds ProfileCreate
 * from the collected fields plus the step-two page's InfoFromValidation, creates the profile, and
 * on success Login signs in. OnParameterArrived prefills fields from a UMM login result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Dictionary.Output;
using CymeVel.BusinessLogic.Models.API.Profile.Input;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using CymeVel.ViewModel.LoginViewModels;
using static CymeVel.Views.Register.RegisterStepTwoPage;
using Xamarin.Forms;
using InfoFromValidation = CymeVel.Views.Register.RegisterStepTwoPage.InfoFromValidation;
using BasicInfo = CymeVel.BusinessLogic.Models.API.Profile.Input.BasicInfo;
using AdditionalInfo = CymeVel.BusinessLogic.Models.API.Profile.Input.AdditionalInfo;

namespace CymeVel.ViewModel.RegisterViewModels
{
    public class RegisterViewModel : BaseViewModel
    {
        /// <summary>
        /// Case-insensitive prefix filter followed by alphabetical ordering; for example, text "m"
        /// over {"Math", "Art", "Music"} yields ["Math", "Music"], and an empty text keeps every
        /// value.
        /// </summary>
        [ExcludeFromCoverage]
        public Func<string, ICollection<string>, ICollection<string>> SortingAlgorithm { get; } = (text, values) =>
             values.Where(x => x.ToLower().StartsWith(text.ToLower())).OrderBy(x => x).ToList();

        private readonly IAccountService _accountService;

        private readonly IDictionaryService _dictionaryService;

        private readonly IProfileService _profileService;

        /// <summary>
        /// First-step data sent to BeginCreate; the SelectedSchool and SelectedEducationalLevel
        /// setters write their ids into it.
        /// </summary>
        private BasicProfile _basicProfile;

        /// <summary>
        /// Result of the last BeginCreate call, read by BeginRegister to pick the next page.
        /// </summary>
        private ProfileValidationInfo _beginCreateValidationInfo;

        private string _confirmedPassword;

        private DefaultSettings _defaultSettingsOutput;

        private ObservableCollection<string> _educationalLevelsTexts;

        private string _educationalLevelText;

        private ObservableCollection<string> _graduationYears;

        private ObservableCollection<string> _interestsTexts;

        private Command _goToLoginPageCommand;

        private Command _goToPreLoginCommand;

        /// <summary>
        /// Copied from the Maximum of the other-interests dictionary in UpdateInterests.
        /// </summary>
        private int _maximumOtherInterests;

        private ObservableCollection<string> _otherPrimaryInterestsTexts;

        private string _otherPrimaryInterestText;

        private string _otherSchool;

        private string _password;

        private ObservableCollection<string> _primaryInterestsTexts;

        private string _primaryInterestText;

        private ProfileValidationInfo _profileCreateValidationInfo;

        /// <summary>
        /// Full create request; Register fills in mail, basic, privacy and additional info just
        /// before sending it.
        /// </summary>
        private ProfileCreate _profileInput;

        private Command _registerNavigationCommand;

        private ObservableCollection<string> _schoolsTexts;

        private string _schoolText;

        private EducationalLevel _selectedEducationalLevel;

        private string _selectedGraduationYear;

        private string _selectedOtherInterest;

        /// <summary>
        /// Names already chosen; the SelectedOtherInterest setter refuses any value that is in
        /// here.
        /// </summary>
        private ObservableCollection<string> _selectedOtherInterests;

        private Interest _selectedPrimaryInterest;

        private School _selectedSchool;

        public RegisterViewModel(
            INavigationService navigationService,
            IProfileService profileService,
            IDictionaryService dictionaryService,
            IUserDialogs userDialogsService,
            IAccountService accountService,
            ITranslationService translationService) : base(navigationService,
            userDialogsService, translationService)
        {
            // Must exist before any selection is made, because the SelectedSchool and
            // SelectedEducationalLevel setters write straight into it.
            BasicProfileInput = new BasicProfile();

            _dictionaryService = dictionaryService;
            _profileService = profileService;
            _accountService = accountService;

            // Start empty so the text setters and the lookup in OnParameterArrived loop over
            // nothing instead of hitting null before LoadPickers replaces them.
            EducationalLevels = new List<EducationalLevel>();
            Schools = new List<School>();
            PrimaryInterests = new List<Interest>();
            Interests = new List<Interest>();

            SelectedOtherInterests = new ObservableCollection<string>();

            ProfileInput = new ProfileCreate();

            // LoadPickers is async void and is not awaited, so the constructor returns while the
            // dictionaries are still loading and the lists are swapped in later.
            LoadPickers();
        }

        /// <summary>
        /// Prefills the form from a UMM login result. The password goes into both fields so the
        /// confirmation matches. If PrimaryInterests is not loaded yet or has no entry with that
        /// id, the name is null, no interest name matches it, and SelectedPrimaryInterest is left
        /// unchanged.
        /// </summary>
        public void OnParameterArrived(UmmLogin ummLogin)
        {
            ConfirmedPassword = ummLogin.Password;
            Password = ummLogin.Password;

            // Replaces ProfileInput as a whole, so anything set on the previous instance is
            // dropped; Register fills in the remaining sections later.
            ProfileInput = new ProfileCreate
            {
                FirstName = ummLogin.UmmLoginResult.FirstName,
                LastName = ummLogin.UmmLoginResult.LastName
            };

            PrimaryInterestText = PrimaryInterests.FirstOrDefault(x => x.Id == ummLogin.UmmLoginResult.PrimaryInterestId)?.Name;
            SelectedGraduationYear = ummLogin.UmmLoginResult.Graduation.ToString();
            // The level is built from the id alone (its Name stays unset); the setter copies that
            // id into BasicProfileInput.EducationalLevelId.
            SelectedEducationalLevel = new EducationalLevel { Id = ummLogin.UmmLoginResult.EducationalLevelId };
        }

        [ExcludeFromCoverage]
        public BasicProfile BasicProfileInput
        {
            get => _basicProfile;
            set
            {
                _basicProfile = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public ProfileValidationInfo BeginCreateValidationInfo
        {
            get => _beginCreateValidationInfo;
            set
            {
                _beginCreateValidationInfo = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public string ConfirmedPassword
        {
            get => _confirmedPassword;
            set
            {
                _confirmedPassword = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public DefaultSettings DefaultSettingsOutput
        {
            get => _defaultSettingsOutput;
            set
            {
                _defaultSettingsOutput = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public List<EducationalLevel> EducationalLevels { get; set; }

        [ExcludeFromCoverage]
        public ObservableCollection<string> EducationalLevelsTexts
        {
            get => _educationalLevelsTexts;
            set
            {
                _educationalLevelsTexts = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps a picked name to its level. The loop does not stop at the first hit, so with
        /// duplicate names the last match wins; with no match the previous selection stays.
        /// </summary>
        [ExcludeFromCoverage]
        public string EducationalLevelText
        {
            get => _educationalLevelText;
            set
            {
                _educationalLevelText = value;
                foreach (var educationalLevel in EducationalLevels)
                {
                    if (educationalLevel.Name == value)
                    {
                        SelectedEducationalLevel = educationalLevel;
                    }
                }
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public ObservableCollection<string> GraduationYears
        {
            get => _graduationYears;
            set
            {
                _graduationYears = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public List<Interest> Interests { get; set; }

        [ExcludeFromCoverage]
        public ObservableCollection<string> InterestsTexts
        {
            get => _interestsTexts;
            set
            {
                _interestsTexts = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public int MaximumOtherInterests
        {
            get => _maximumOtherInterests;
            set
            {
                _maximumOtherInterests = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public List<Interest> OtherPrimaryInterests { get; set; }

        [ExcludeFromCoverage]
        public ObservableCollection<string> OtherPrimaryInterestsTexts
        {
            get => _otherPrimaryInterestsTexts;
            set
            {
                _otherPrimaryInterestsTexts = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes the same SelectedPrimaryInterest as PrimaryInterestText, so whichever of the two
        /// is set last decides the primary interest.
        /// </summary>
        [ExcludeFromCoverage]
        public string OtherPrimaryInterestText
        {
            get => _otherPrimaryInterestText;
            set
            {
                _otherPrimaryInterestText = value;
                foreach (var otherPrimaryInterest in OtherPrimaryInterests)
                {
                    if (otherPrimaryInterest.Name == value)
                    {
                        SelectedPrimaryInterest = otherPrimaryInterest;
                    }
                }
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public string OtherSchool
        {
            get => _otherSchool;
            set
            {
                _otherSchool = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public List<Interest> PrimaryInterests { get; set; }

        [ExcludeFromCoverage]
        public ObservableCollection<string> PrimaryInterestsTexts
        {
            get => _primaryInterestsTexts;
            set
            {
                _primaryInterestsTexts = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Name-to-object lookup over PrimaryInterests; the last matching entry wins, and an
        /// unmatched name keeps the earlier selection.
        /// </summary>
        [ExcludeFromCoverage]
        public string PrimaryInterestText
        {
            get => _primaryInterestText;
            set
            {
                _primaryInterestText = value;
                foreach (var interest in PrimaryInterests)
                {
                    if (interest.Name == value)
                    {
                        SelectedPrimaryInterest = interest;
                    }
                }
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public ProfileValidationInfo ProfileCreateValidationInfo
        {
            get => _profileCreateValidationInfo;
            set
            {
                _profileCreateValidationInfo = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public ProfileCreate ProfileInput
        {
            get => _profileInput;
            set
            {
                _profileInput = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public List<School> Schools { get; set; }

        [ExcludeFromCoverage]
        public ObservableCollection<string> SchoolsTexts
        {
            get => _schoolsTexts;
            set
            {
                _schoolsTexts = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A matching name goes through the SelectedSchool setter, which also writes SchoolId into
        /// BasicProfileInput.
        /// </summary>
        [ExcludeFromCoverage]
        public string SchoolText
        {
            get => _schoolText;
            set
            {
                _schoolText = value;
                foreach (var school in Schools)
                {
                    if (school.Name == value)
                    {
                        SelectedSchool = school;
                    }
                }
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Expects a non-null level, because its Id is read at once and copied into
        /// BasicProfileInput.EducationalLevelId.
        /// </summary>
        [ExcludeFromCoverage]
        public EducationalLevel SelectedEducationalLevel
        {
            get => _selectedEducationalLevel;
            set
            {
                _selectedEducationalLevel = value;
                BasicProfileInput.EducationalLevelId = _selectedEducationalLevel.Id;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public string SelectedGraduationYear
        {
            get => _selectedGraduationYear;
            set
            {
                _selectedGraduationYear = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A name already in SelectedOtherInterests is ignored: the field keeps its old value and
        /// no change is raised. The setter does not add the name to the collection itself.
        /// </summary>
        [ExcludeFromCoverage]
        public string SelectedOtherInterest
        {
            get => _selectedOtherInterest;
            set
            {
                if (SelectedOtherInterests.Contains(value))
                {
                    return;
                }

                _selectedOtherInterest = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public ObservableCollection<string> SelectedOtherInterests
        {
            get => _selectedOtherInterests;
            set
            {
                _selectedOtherInterests = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public Interest SelectedPrimaryInterest
        {
            get => _selectedPrimaryInterest;
            set
            {
                _selectedPrimaryInterest = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Expects a non-null school; its Id is copied into BasicProfileInput.SchoolId, which
        /// BeginCreate and Register later send.
        /// </summary>
        [ExcludeFromCoverage]
        public School SelectedSchool
        {
            get => _selectedSchool;
            set
            {
                _selectedSchool = value;
                BasicProfileInput.SchoolId = SelectedSchool.Id;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Pushes the login page first and only then calls RemovePageBetween on the navigation
        /// service.
        /// </summary>
        public void ExecuteGoToLoginPage()
        {
            NavigationService.NavigateTo(AppPages.LoginPage);
            NavigationService.RemovePageBetween();
        }

        /// <summary>
        /// The command parameter must be a string: "1" goes back one page, "2" calls
        /// RemovePageBetween before going back, and any other value (including null) does nothing.
        /// </summary>
        public void ExecuteGoToPreLogin(object obj)
        {
            var indication = (String)obj;
            switch (indication)
            {
                case "1":
                    NavigationService.GoBack();
                    break;
                case "2":
                    NavigationService.RemovePageBetween();
                    NavigationService.GoBack();
                    break;
            }
        }

        /// <summary>
        /// "NEXT" opens step two and "PREV" goes back; other strings are ignored.
        /// </summary>
        public void ExecuteRegisterNavigation(object obj)
        {
            var indication = (String)obj;
            switch (indication)
            {
                case "NEXT":
                    NavigationService.NavigateTo(AppPages.RegisterStepTwoPage);
                    break;
                case "PREV":
                    NavigationService.GoBack();
                    break;
            }
        }

        /// <summary>
        /// Fetches the other interests on a worker thread through ExecuteAPICall. If the delegate
        /// never completes the assignment, the caller gets the empty Interests created first.
        /// </summary>
        public async Task<Interests> GetInterests()
        {
            var interests = new Interests();
            await Task.Run(() =>
            {
                ExecuteAPICall(() =>
                {
                    interests = _dictionaryService.GetOtherInterests();
                });
            });
            return interests;
        }

        /// <summary>
        /// Fetches every dictionary in sequence inside one delegate, then fills the pickers.
        /// Because the Update calls come after all fetches, an exception from any fetch skips every
        /// update in the delegate. The properties, and so PropertyChanged, are set on the
        /// thread-pool thread that Task.Run uses.
        /// </summary>
        private async void LoadPickers()
        {
            await Task.Run(() =>
            {
                // The using block disposes the loading dialog when the work ends, whether it
                // finishes normally or leaves with an exception.
                using (var loader = UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        var educationalLevels = _dictionaryService.GetEducationalLevels();
                        var schools = _dictionaryService.GetSchools();
                        var primaryInterests = _dictionaryService.GetPrimaryInterests();
                        var otherInterests = _dictionaryService.GetOtherInterests();
                        var otherPrimaryInterests = _dictionaryService.GetOtherPrimaryInterests();
                        DefaultSettingsOutput = _dictionaryService.GetDefaultSettings();
                        UpdateEducationalLevels(educationalLevels);
                        UpdateSchools(schools);
                        UpdatePrimaryInterests(primaryInterests);
                        UpdateOtherPrimaryInterests(otherPrimaryInterests);
                        UpdateInterests(otherInterests);
                        // Does not depend on the fetched data; it only reads SystemTime.
                        UpdateGraduationYears();
                    });
                }
            });
        }

        /// <summary>
        /// The names list and the object list are built from the same input in the same order, so
        /// index i in one matches index i in the other.
        /// </summary>
        private void UpdateEducationalLevels(IList<EducationalLevel> educationalLevels)
        {
            EducationalLevelsTexts = new ObservableCollection<string>(educationalLevels.Select(o => o.Name)
                .ToList());
            EducationalLevels = new List<EducationalLevel>(educationalLevels);
        }

        /// <summary>
        /// Builds year strings in descending order from the current year plus 7 down to the current
        /// year minus 65, inclusive. For a current year Y, the first entry is Y+7 and the last is
        /// Y-65, 73 entries in all. SystemTime.Current is read again on each loop test.
        /// </summary>
        private void UpdateGraduationYears()
        {
            var yearsToDisplay = new List<string>();
            var higherYear = (SystemTime.Current.Year + 7);
            while (higherYear >= (SystemTime.Current.Year - 65))
            {
                yearsToDisplay.Add(higherYear.ToString());
                higherYear--;
            }
            GraduationYears = new ObservableCollection<string>(yearsToDisplay);
        }

        /// <summary>
        /// Besides the names and objects, stores Maximum as the cap on other interests; Register
        /// later maps chosen names back to ids through this Interests list.
        /// </summary>
        private void UpdateInterests(Interests interests)
        {
            InterestsTexts = new ObservableCollection<string>(interests.Collection.Select(o => o.Name)
                .ToList());
            Interests = new List<Interest>(interests.Collection);
            MaximumOtherInterests = interests.Maximum;
        }

        private void UpdateOtherPrimaryInterests(IList<Interest> otherPrimaryInterests)
        {
            OtherPrimaryInterestsTexts = new ObservableCollection<string>(otherPrimaryInterests.Select(o => o.Name)
                .ToList());
            OtherPrimaryInterests = new List<Interest>(otherPrimaryInterests);
        }

        private void UpdatePrimaryInterests(IList<Interest> primaryInterests)
        {
            PrimaryInterestsTexts = new ObservableCollection<string>(primaryInterests.Select(o => o.Name)
                .ToList());
            PrimaryInterests = new List<Interest>(primaryInterests);
        }

        private void UpdateSchools(IList<School> schools)
        {
            SchoolsTexts =
                new ObservableCollection<string>(schools.Select(o => o.Name)
                    .ToList());
            Schools = new List<School>(schools);
        }

        [ExcludeFromCoverage]
        public Command GoToLoginPageCommand =>
            _goToLoginPageCommand ?? (_goToLoginPageCommand = new Command(ExecuteGoToLoginPage));

        [ExcludeFromCoverage]
        public Command GoToPreLoginCommand =>
            _goToPreLoginCommand ?? (_goToPreLoginCommand = new Command(ExecuteGoToPreLogin));

        [ExcludeFromCoverage]
        public Command RegisterNavigationCommand =>
            _registerNavigationCommand ?? (_registerNavigationCommand = new Command(ExecuteRegisterNavigation));


        /// <summary>
        /// Asks the profile service whether the graduation year fits the selected level.
        /// SelectedEducationalLevel must already be set. If the delegate does not assign a result,
        /// the preset IsValid = false is returned.
        /// </summary>
        public async Task<ValidationInfo> ValidateGraduationAndEduLevel(int gradYear)
        {
            var validationInfo = new ValidationInfo { IsValid = false };

            await Task.Run(() =>
            {
                ExecuteAPICall(() =>
                {
                    validationInfo = _profileService.ValidateGraduationEducationalLevel(gradYear,
                        SelectedEducationalLevel.Id);
                });
            });

            return validationInfo;
        }

        /// <summary>
        /// First step of sign-up: sends BasicProfileInput for checking and chooses the next page
        /// from the answer.
        /// </summary>
        public async void BeginRegister()
        {
            // Goes on only when EventDebouncer.ShouldBounce returns true for this method's name;
            // otherwise the call ends here.
            if (EventDebouncer.ShouldBounce(nameof(BeginRegister)) == false)
                return;

            // The school name is sent as an empty string, not null, when no free-text school was
            // entered.
            if (!string.IsNullOrEmpty(OtherSchool))
            {
                BasicProfileInput.SchoolName = OtherSchool;
            }
            else
            {
                BasicProfileInput.SchoolName = "";
            }

            await Task.Run(() =>
            {
                using (var loader = UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        // If this assignment never runs, BeginCreateValidationInfo keeps whatever
                        // it held before the call.
                        BeginCreateValidationInfo = _profileService.BeginCreate(BasicProfileInput);
                    });
                }
            });

            // A null result ends the flow with no message.
            if (BeginCreateValidationInfo == null)
                return;

            // Status false shows only the first error's text, and only if it is non-empty. Status
            // true opens step two, or the UMM login page (passing the mail) when UMM registration
            // is required.
            if (BeginCreateValidationInfo.Status == false)
            {
                if (BeginCreateValidationInfo.Errors.Count >= 1)
                {
                    var error = BeginCreateValidationInfo.Errors.FirstOrDefault();
                    if (!string.IsNullOrEmpty(error.Value))
                        UserDialogsService.Alert(error.Value, okText: "Ok");
                }
            }
            else if (BeginCreateValidationInfo.Status && BeginCreateValidationInfo.IsUMMRegistrationRequired == false)
                NavigationService.NavigateTo(AppPages.RegisterStepTwoPage);
            else if (BeginCreateValidationInfo.Status && BeginCreateValidationInfo.IsUMMRegistrationRequired)
            {
                NavigationService.NavigateTo(AppPages.LoginUmmPage, BasicProfileInput.Mail);
                NavigationService.RemovePageBetween();
            }
        }

        /// <summary>
        /// Signs in with the mail and password stored in ProfileInput, so Register must have filled
        /// PrivacyInfo first. Any exception from Login sets the flag, and the method returns
        /// without navigating or showing a message.
        /// </summary>
        public async Task Login()
        {
            var error = false;
            await Task.Run(() =>
            {
                using (var loader = UserDialogsService.Loading("Loading"))
                {
                        try
                        {
                            _accountService.Login(ProfileInput.Mail, ProfileInput.PrivacyInfo.CurrentPassword);
                            UserDialogsService.Toast("User created.");
                            error = false;
                        }
                        catch (Exception e)
                        {
                            error = true;
                        }
                }
            });

            if (error)
                return;

            // Defaults to true, so if the terms check does not assign a value the user goes to the
            // main page.
            var info = true;
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() => { info = _profileService.GetTermsOfUseIsValidInfo(); });
                }
            });

            // An invalid terms-of-use state sends the user to the terms page before anything else.
            if (!info)
                NavigationService.NavigateTo(AppPages.TermsOfUsePage);
            else
                NavigationService.NavigateTo(AppPages.MainPage);

            // RemovePageBetween is called twice after the new page is pushed.
            NavigationService.RemovePageBetween();
            NavigationService.RemovePageBetween();
        }

        /// <summary>
        /// Second step: merges the first-step data, the selected year, the school, the passwords
        /// and the step-two choices into ProfileInput, then creates the profile and logs in on
        /// success.
        /// </summary>
        public async void Register(InfoFromValidation info)
        {
            ProfileInput.Mail = BasicProfileInput.Mail;
            // int.Parse requires SelectedGraduationYear to hold a numeric string; the picker
            // values from UpdateGraduationYears meet this.
            ProfileInput.BasicInfo = new BasicInfo
            {
                SchoolId = BasicProfileInput.SchoolId,
                EducationalLevel = BasicProfileInput.EducationalLevelId,
                SchoolMail = BasicProfileInput.EduMail,
                GraduationYear = int.Parse(SelectedGraduationYear)
            };
            if (!string.IsNullOrEmpty(OtherSchool))
            {
                ProfileInput.BasicInfo.SchoolName = OtherSchool;
            }
            else
            {
                ProfileInput.BasicInfo.SchoolName = "";
            }
            // The email preferences and community options come from the step-two page; the
            // passwords come from this view model.
            ProfileInput.PrivacyInfo = new PrivacyInfo
            {
                CurrentPassword = Password,
                ConfirmedPassword = ConfirmedPassword,
                AllowMailsFromCymeVel = info.AllowCymeVel,
                AllowMailsFromObdarel = info.AllowObdarel,
                AllowOthersToMail = info.AllowPublic,
                OptCommunity = info.OptCommunity,
                AllowSeeFriends = info.AllowSeeFriends
            };

            var interestIds = new List<string>();
            // Turns each chosen interest name into its id by looking it up in Interests. Each name
            // is expected to exist there, since the found object's Id is read directly.
            foreach (var interest in info.OtherInterests)
            {
                var interestObj = Interests.FirstOrDefault(i => i.Name == interest);
                interestIds.Add(interestObj.Id);
            }

            // SelectedPrimaryInterest must be set by this point, because its Id is read here.
            ProfileInput.AdditionalInfo = new AdditionalInfo
            {
                PrimaryInterest = SelectedPrimaryInterest.Id,
                OtherInterests = interestIds
            };

            await Task.Run(() =>
            {
                using (var loader = UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() => { ProfileCreateValidationInfo = _profileService.CreateProfile(ProfileInput); });
                }
            });

            // As in BeginRegister, a null result ends the flow silently.
            if (ProfileCreateValidationInfo == null)
                return;

            // On success Login is awaited, which handles sign-in and the final navigation. On
            // failure only the first non-empty error text is shown.
            if (ProfileCreateValidationInfo.Status)
            {
                await Login();
            }
            else if (ProfileCreateValidationInfo.Errors.Count >= 1)
            {
                var error = ProfileCreateValidationInfo.Errors.FirstOrDefault();
                if (!string.IsNullOrEmpty(error.Value))
                    UserDialogsService.Alert(error.Value, okText: "Ok");
            }
        }
    }
}
