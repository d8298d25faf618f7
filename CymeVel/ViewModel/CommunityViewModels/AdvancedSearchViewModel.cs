/*
 * Holds the state behind an advanced search filter screen. Single-choice filters (school,
 * graduation year, educational level, student-rep flag) write straight into one shared
 * AdvSearchOptions object. Four multi-choice categories (recipients, interests, organizations,
 * expertises) each move items between a source pick list and an "added" list. The constructor
 * creates the empty added lists, then starts Init, which fills every pick list on a background
 * task behind a loading dialog. Each add or remove command updates the added list, rewrites the
 * matching part of Options from that whole list, and moves the item out of or back into the source
 * list, so an item is never in both.
 */
namespace CymeVel.ViewModel.CommunityViewModels
{
    using Xamarin.Forms;
    using Acr.UserDialogs;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using CymeVel.Common;
    using CymeVel.Services;
    using CymeVel.Services.Interfaces;
    using BusinessLogic.Models.Common;
    using BusinessLogic.Models.Enums;
    using BusinessLogic.Models.API.Community.Input;
    using BusinessLogic.Models.API.Dictionary.Output;
    using CymeVel.BusinessLogic.Interfaces.API;

    public class AdvancedSearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Supplies every pick list except Recipients, which is built in code.
        /// </summary>
        readonly IDictionaryService dictionaryService;

        /// <summary>
        /// Single object that every filter property and command reads and writes; it is created in
        /// the constructor before Init runs.
        /// </summary>
        private AdvSearchOptions _options;

        [ExcludeFromCoverage]
        public AdvSearchOptions Options {
            get {
                return this._options;
            }
            set {
                this._options = value;
                OnPropertyChanged(nameof(Options));
            }
        }

        [ExcludeFromCoverage]
        public bool StudentRep
        {
            // Studentrep is nullable here, and an unset value reads as false.
            get => Options.Studentrep.GetValueOrDefault(); 
            set
            {
                Options.Studentrep = value;
                OnPropertyChanged(nameof(StudentRep));
            }
        }

        public ObservableCollection<School> Schools { get; set; }
        /// <summary>
        /// Only the school Id is kept in Options. The getter looks it up in Schools and returns
        /// null when no school is set or the Id is not in the list. The setter reads value.Id, so
        /// value must not be null.
        /// </summary>
        public School SelectedSchool
        {
            get
            {
                if (Options.School.HasValue)
                    return Schools.FirstOrDefault(s => s.Id == Options.School.Value);
                return null;
            }
            set
            {
                Options.School = value.Id;
                OnPropertyChanged(nameof(SelectedSchool));
            }
        }

        public ObservableCollection<int> GraduationYears { get; set; }
        /// <summary>
        /// Stored directly in Options with no lookup; null leaves the graduation year unset.
        /// </summary>
        public int? SelectedGraduationYear
        {
            get => Options.Graduation;
            set
            {
                Options.Graduation = value;
                OnPropertyChanged(nameof(SelectedGraduationYear));
            }
        }

        public ObservableCollection<EducationalLevel> EducationalLevels { get; set; }
        /// <summary>
        /// Options holds educational levels as an array, but this property uses only its first
        /// element. The getter reads EduLevel.Length, so it relies on Options keeping EduLevel
        /// non-null. The setter replaces the whole array with a one-element array.
        /// </summary>
        public EducationalLevel SelectedEducationalLevel
        {
            get
            {
                if (Options.EduLevel.Length > 0)
                    return EducationalLevels.FirstOrDefault(el => el.Id == Options.EduLevel[0]);
                return null;
            }
            set
            {
                Options.EduLevel = new int[] { value.Id };
                OnPropertyChanged(nameof(SelectedEducationalLevel));
            }
        }

        /// <summary>
        /// Each multi-choice category uses three members: the source list shown for picking, the
        /// added list wrapped in ObservableProperty, and the item currently chosen in the picker.
        /// </summary>
        public ObservableCollection<IdNameModel> Recipients { get; set; }
        public ObservableProperty<IList<IdNameModel>> AddedRecipients { get; set; }
        public ObservableProperty<IdNameModel> SelectedRecipient { get; set; }

        public ObservableCollection<GuidNameModel> Interests { get; set; }
        public ObservableProperty<IList<GuidNameModel>> AddedInterests { get; set; }
        public ObservableProperty<GuidNameModel> SelectedInterest { get; set; }

        public ObservableCollection<Affiliation> Organizations { get; set; }
        public ObservableProperty<IList<Affiliation>> AddedOrganizations { get; set; }
        public ObservableProperty<Affiliation> SelectedOrganization { get; set; }

        public ObservableCollection<Expertise> Expertises { get; set; }
        public ObservableProperty<IList<Expertise>> AddedExpertises { get; set; }
        public ObservableProperty<Expertise> SelectedExpertise { get; set; }

        /// <summary>
        /// Dictionary results cached on first load, so Clear can rebuild these pick lists without
        /// another service call.
        /// </summary>
        private IList<GuidNameModel> interests;
        private IList<Affiliation> organizations;
        private IList<Expertise> expertises;

        public AdvancedSearchViewModel(
            INavigationService navigationService,
            IUserDialogs userDialogsService,
            IDictionaryService dictionaryService,
            ITranslationService translationService
        ) : base(
            navigationService,
            userDialogsService,
            translationService)
        {
            this.dictionaryService = dictionaryService;
            // Options must exist before Init and before any binding reads the properties above.
            Options = new AdvSearchOptions();

            PageTitle = "Advanced Search";
            AddedRecipients = new ObservableProperty<IList<IdNameModel>>(new List<IdNameModel>());
            SelectedRecipient = new ObservableProperty<IdNameModel>();

            AddedInterests = new ObservableProperty<IList<GuidNameModel>>(new List<GuidNameModel>());
            SelectedInterest = new ObservableProperty<GuidNameModel>();
            AddedOrganizations = new ObservableProperty<IList<Affiliation>>(new List<Affiliation>());
            SelectedOrganization = new ObservableProperty<Affiliation>();
            AddedExpertises = new ObservableProperty<IList<Expertise>>(new List<Expertise>());
            SelectedExpertise = new ObservableProperty<Expertise>();

            // Init is async void, so the constructor returns before loading finishes; the
            // pick-list properties stay null until the background task assigns them.
            Init();
        }

        public async void Init()
        {
            // Task.Run moves the service calls off the calling thread. The loading dialog is
            // disposed when the using block ends, after ExecuteAPICall has returned. The lists are
            // loaded one after another in the order shown.
            await Task.Run(() =>
            {
                using (var progress = UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        RecreateSchools();
                        RecreateGraduationYears();
                        RecreateEducationalLevels();
                        RecreateRecipients();
                        RecreateInterests();
                        RecreateOrganizations();
                        RecreateExpertises();
                    });
                }
            });
        }

        private void RecreateSchools()
        {
            var schoolList = dictionaryService.GetSchools();
            Schools = new ObservableCollection<School>(schoolList);
        }

        private void RecreateGraduationYears()
        {
            var graduationYearsList = dictionaryService.GetGraduationYears();
            GraduationYears = new ObservableCollection<int>(graduationYearsList);
        }

        private void RecreateEducationalLevels()
        {
            var educationalLevelsList = dictionaryService.GetEducationalLevels();
            EducationalLevels = new ObservableCollection<EducationalLevel>(educationalLevelsList);
        }

        private void RecreateRecipients()
        {
            // Fixed list of four entries keyed by RecipientsEnum values. Rebuilding it restores
            // all four, including any that were moved to AddedRecipients.
            Recipients = new ObservableCollection<IdNameModel>(new List<IdNameModel>
            {
                new IdNameModel((int)RecipientsEnum.AABP, "Obdarel/AABP Foundation Scholarship"),
                new IdNameModel((int)RecipientsEnum.AAEP, "Obdarel/AAEP Foundation Scholarship"),
                new IdNameModel((int)RecipientsEnum.AAVMC, "Obdarel/AAVMC Veterinary Student Scholarship"),
                new IdNameModel((int)RecipientsEnum.EXTERNSHIP, "Obdarel Externship Programs")
            });
        }

        private void RecreateInterests()
        {
            // Lazy cache: the first call asks the service, and later calls (from Clear) reuse the
            // stored list. Each call wraps it in a new ObservableCollection, so items removed from
            // the old collection come back.
            if (interests == null) { interests = dictionaryService.GetAllInterests(); }
            Interests = new ObservableCollection<GuidNameModel>(interests);
        }

        private void RecreateExpertises()
        {
            // Uses the Collection of the service result and caches it the same way as interests.
            if (expertises == null) { expertises = dictionaryService.GetExpertises().Collection; }
            Expertises = new ObservableCollection<Expertise>(expertises);
        }

        private void RecreateOrganizations()
        {
            // Same lazy caching as expertises, using the Collection of the service result.
            if (organizations == null) { organizations = dictionaryService.GetOrganizations().Collection; }
            Organizations = new ObservableCollection<Affiliation>(organizations);
        }

        /// <summary>
        /// Resets every filter: options are cleared, each pick list is rebuilt in full, and each
        /// added list is replaced by a new empty list; the bindings of both are notified.
        /// </summary>
        public void Clear()
        {
            // Schools, graduation years and educational levels are not rebuilt here; their picks
            // reset only through Options.Clear.
            Options.Clear();
            RecreateExpertises();
            RecreateInterests();
            RecreateOrganizations();
            RecreateRecipients();
            OnPropertyChanged(nameof(Expertises));
            OnPropertyChanged(nameof(Interests));
            OnPropertyChanged(nameof(Organizations));
            OnPropertyChanged(nameof(Recipients));
            // New list instances replace the added lists, so the cleared selections are not shared
            // with any earlier Value.
            AddedExpertises.Value = new List<Expertise>();
            AddedInterests.Value = new List<GuidNameModel>();
            AddedOrganizations.Value = new List<Affiliation>();
            AddedRecipients.Value = new List<IdNameModel>();
        }

        protected override void ExecuteGoBackCommand()
        {
            base.ExecuteGoBackCommand();
            // After the base navigation back, the find-new-members tab is told through
            // OnFiltersChanged that the filters may have changed. Any path that goes back,
            // including Apply, reaches this call.
            ViewModelLocator.FindNewMembersTab.OnFiltersChanged();
        }

        /// <summary>
        /// Each command is created on first access and cached in its backing field.
        /// </summary>
        private Command _addRecipientCommand;
        [ExcludeFromCoverage]
        public Command AddRecipientCommand =>
            _addRecipientCommand ?? (_addRecipientCommand = new Command(ExecuteAddRecipientCommand));
        private void ExecuteAddRecipientCommand()
        {
            // With nothing chosen, the user sees an alert and no list or option changes.
            if (!SelectedRecipient.HasValue)
            {
                UserDialogsService.Alert("Cannot add empty element.");
                return;
            }

            // Recipients are stored in Options as four boolean flags, not as a list, so adding one
            // sets its flag to true.
            UpdateRecipientOption((RecipientsEnum)SelectedRecipient.Value.Id, true);
            AddedRecipients.Value.Add(SelectedRecipient.Value);
            // Re-assigning a copy gives Value a new reference, which a binding that compares
            // references can pick up; the in-place Add alone leaves Value the same object.
            AddedRecipients.Value = AddedRecipients.Value.ToList();
            // Removing the item from the source list stops it from being added twice. The
            // selection is cleared afterwards because this line still reads
            // SelectedRecipient.Value.
            Recipients.Remove(SelectedRecipient.Value);
            SelectedRecipient.Value = null;
        }

        private Command<IdNameModel> _removeAddedRecipientCommand;
        [ExcludeFromCoverage]
        public Command<IdNameModel> RemoveAddedRecipientCommand =>
            _removeAddedRecipientCommand ?? (_removeAddedRecipientCommand = new Command<IdNameModel>(ExecuteRemoveAddedRecipientCommand));
        /// <summary>
        /// Reverses the add. A parameter that is null or of another type is ignored without any
        /// message. The item is added back at the end of the source list, so its first position is
        /// not kept.
        /// </summary>
        private void ExecuteRemoveAddedRecipientCommand(object obj)
        {
            if (obj is IdNameModel idNameModel)
            {
                UpdateRecipientOption((RecipientsEnum)idNameModel.Id, false);
                AddedRecipients.Value.Remove(idNameModel);
                AddedRecipients.Value = AddedRecipients.Value.ToList();
                Recipients.Add(idNameModel);
            }
        }

        private Command _addInterestCommand;
        [ExcludeFromCoverage]
        public Command AddInterestCommand =>
            _addInterestCommand ?? (_addInterestCommand = new Command(ExecuteAddInterestCommand));
        private void ExecuteAddInterestCommand()
        {
            if (!SelectedInterest.HasValue)
            {
                UserDialogsService.Alert("Cannot add empty element.");
                return;
            }

            AddedInterests.Value.Add(SelectedInterest.Value);
            AddedInterests.Value = AddedInterests.Value.ToList();
            // Rebuilt from the whole added list each time. For example, after adding interests A
            // and then B, Interests holds both Guids in that order.
            Options.Interests = AddedInterests.Value.Select(m => m.Guid).ToArray();
            Interests.Remove(SelectedInterest.Value);
            SelectedInterest.Value = null;
        }

        private Command<GuidNameModel> _removeAddedInterestCommand;
        [ExcludeFromCoverage]
        public Command<GuidNameModel> RemoveAddedInterestCommand =>
            _removeAddedInterestCommand ?? (_removeAddedInterestCommand = new Command<GuidNameModel>(ExecuteRemoveAddedInterestCommand));
        private void ExecuteRemoveAddedInterestCommand(object obj)
        {
            if (obj is GuidNameModel interest)
            {
                AddedInterests.Value.Remove(interest);
                AddedInterests.Value = AddedInterests.Value.ToList();
                // Removing the last interest leaves an empty array in Options, not null.
                Options.Interests = AddedInterests.Value.Select(m => m.Guid).ToArray();
                Interests.Add(interest);
            }
        }

        private Command _addOrganizationCommand;
        [ExcludeFromCoverage]
        public Command AddOrganizationCommand =>
            _addOrganizationCommand ?? (_addOrganizationCommand = new Command(ExecuteAddOrganizationCommand));
        private void ExecuteAddOrganizationCommand()
        {
            if (!SelectedOrganization.HasValue)
            {
                UserDialogsService.Alert("Cannot add empty element.");
                return;
            }

            AddedOrganizations.Value.Add(SelectedOrganization.Value);
            AddedOrganizations.Value = AddedOrganizations.Value.ToList();
            // Organizations are kept in Options by their Id.
            Options.Organizations = AddedOrganizations.Value.Select(m => m.Id).ToArray();
            Organizations.Remove(SelectedOrganization.Value);
            SelectedOrganization.Value = null;
        }

        private Command<Affiliation> _removeAddedOrganizationCommand;
        [ExcludeFromCoverage]
        public Command<Affiliation> RemoveAddedOrganizationCommand =>
            _removeAddedOrganizationCommand ?? (_removeAddedOrganizationCommand = new Command<Affiliation>(ExecuteRemoveAddedOrganizationCommand));
        private void ExecuteRemoveAddedOrganizationCommand(object obj)
        {
            if (obj is Affiliation affiliation)
            {
                AddedOrganizations.Value.Remove(affiliation);
                AddedOrganizations.Value = AddedOrganizations.Value.ToList();
                Options.Organizations = AddedOrganizations.Value.Select(m => m.Id).ToArray();
                Organizations.Add(affiliation);
            }
        }

        private Command _addExpertiseCommand;
        [ExcludeFromCoverage]
        public Command AddExpertiseCommand =>
            _addExpertiseCommand ?? (_addExpertiseCommand = new Command(ExecuteAddExpertiseCommand));
        private void ExecuteAddExpertiseCommand()
        {
            if (!SelectedExpertise.HasValue)
            {
                UserDialogsService.Alert("Cannot add empty element.");
                return;
            }

            AddedExpertises.Value.Add(SelectedExpertise.Value);
            AddedExpertises.Value = AddedExpertises.Value.ToList();
            // Specialty is updated through MarkAsChecked with the full list of added expertise
            // Ids, not by assigning an array.
            Options.Specialty.MarkAsChecked(AddedExpertises.Value.Select(s => s.Id).ToList());
            Expertises.Remove(SelectedExpertise.Value);
            SelectedExpertise.Value = null;
        }

        private Command<Expertise> _removeAddedExpertiseCommand;
        [ExcludeFromCoverage]
        public Command<Expertise> RemoveAddedExpertiseCommand =>
            _removeAddedExpertiseCommand ?? (_removeAddedExpertiseCommand = new Command<Expertise>(ExecuteRemoveAddedExpertiseCommand));
        private void ExecuteRemoveAddedExpertiseCommand(object obj)
        {
            if (obj is Expertise expertise)
            {
                AddedExpertises.Value.Remove(expertise);
                AddedExpertises.Value = AddedExpertises.Value.ToList();
                // Sending the full remaining Id list each time keeps Specialty matched to
                // AddedExpertises, including after the last item is removed.
                Options.Specialty.MarkAsChecked(AddedExpertises.Value.Select(s => s.Id).ToList());
                Expertises.Add(expertise);
            }
        }

        /// <summary>
        /// Maps a recipient to its flag in Options. The add and remove commands pass true and
        /// false. A value outside the four cases leaves Options unchanged.
        /// </summary>
        private void UpdateRecipientOption(RecipientsEnum recipient, bool value)
        {
            switch (recipient)
            {
                case RecipientsEnum.AABP:
                    Options.Recipient.Aabp = value;
                    break;
                case RecipientsEnum.AAEP:
                    Options.Recipient.Aaep = value;
                    break;
                case RecipientsEnum.AAVMC:
                    Options.Recipient.Aavmc = value;
                    break;
                case RecipientsEnum.EXTERNSHIP:
                    Options.Recipient.Externship = value;
                    break;
                default:
                    return;
            }
        }

        private Command _applyFiltersCommand;
        [ExcludeFromCoverage]
        public Command ApplyFiltersCommand =>
            _applyFiltersCommand ?? (_applyFiltersCommand = new Command(ExecuteApplyFiltersCommand));

        /// <summary>
        /// Options already reflects every edit as it is made, so applying only navigates back; the
        /// overridden go-back then sends the filter-change notice.
        /// </summary>
        private void ExecuteApplyFiltersCommand()
        {
            ExecuteGoBackCommand();
        }

    }
}
