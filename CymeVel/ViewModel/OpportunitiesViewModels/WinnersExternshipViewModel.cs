/*
 * Backs a page listing externship award recipients, filtered by a type, a year and a school. The
 * type arrives through OnParameterArrived and is passed to every service query, so it should be
 * set before any load method runs. LoadYears and LoadSchools return their lists to the caller,
 * while LoadWinners fetches recipients, groups them by school and publishes the result through
 * FlowItems. Each load runs its service call on a background task, under a loading dialog, wrapped
 * in ExecuteAPICall.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Services.Interfaces;
using Acr.UserDialogs;
using System.Linq;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using DLToolkit.Forms.Controls;
using CymeVel.Common;

namespace CymeVel.ViewModel.OpportunitiesViewModels
{
    public class WinnersExternshipViewModel : BaseViewModel
    {
        const int PageSize = 5;

        private readonly IOpportunitiesService _opportunitiesService;

        /// <summary>
        /// Category passed to every opportunities-service query; it stays null until Type is
        /// assigned.
        /// </summary>
        private string _type;

        [ExcludeFromCoverage]
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Holds one Grouping per school, built by LoadWinners.
        /// </summary>
        private FlowObservableCollection<object> _flowItems;

        [ExcludeFromCoverage]
        public FlowObservableCollection<object> FlowItems
        {
            get { return _flowItems; }
            set { _flowItems = value; OnPropertyChanged("FlowItems"); }
        }

        private bool _isBusy;

        [ExcludeFromCoverage]
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        private int _selectedYear;

        [ExcludeFromCoverage]
        public int SelectedYear
        {
            get { return _selectedYear; }
            set { _selectedYear = value; OnPropertyChanged("SelectedYear"); }
        }

        private string _selectedSchool;

        [ExcludeFromCoverage]
        public string SelectedSchool
        {
            get { return _selectedSchool; }
            set { _selectedSchool = value; OnPropertyChanged("SelectedSchool"); }
        }

        private ObservableCollection<string> _schoolsCollection;
        private InfiniteScrollCollection<string> _items;

        [ExcludeFromCoverage]
        public ObservableCollection<string> SchoolsCollection
        {
            get { return _schoolsCollection; }
            set { _schoolsCollection = value; OnPropertyChanged("SchoolsCollection"); }
        }

        [ExcludeFromCoverage]
        public InfiniteScrollCollection<string> Items
        {
            get { return _items; }
            set { _items = value; OnPropertyChanged("Items"); }
        }

        private ObservableCollection<int> _yearsCollection;

        [ExcludeFromCoverage]
        public ObservableCollection<int> YearsCollection
        {
            get { return _yearsCollection; }
            set { _yearsCollection = value; OnPropertyChanged("YearsCollection"); }
        }



        public WinnersExternshipViewModel(INavigationService navigationService, 
            IUserDialogs userDialogsService, 
            IOpportunitiesService opportunitiesService,
            ITranslationService translationService) 
            : base(navigationService, userDialogsService, translationService)
        {
            PageTitle = "Award Recipients";
            _opportunitiesService = opportunitiesService;
        }

        /// <summary>
        /// Queries the schools for the current Type and the given year, which is sent as a string.
        /// schoolList starts as an empty list, so if the lambda never assigns it, the caller gets
        /// an empty list rather than null.
        /// </summary>
        public async Task<IList<School>> LoadSchools(int year)
        {
            IList<School> schoolList = new List<School>();
             await Task.Run(() =>
             {
                 // The using block disposes the loading dialog when the work ends, whether it
                 // finishes normally or throws.
                 using (UserDialogsService.Loading("Loading"))
                 {
                     ExecuteAPICall(() =>
                     {
                         schoolList = _opportunitiesService.GetExternshipSchools(Type, year.ToString()).ToList();
                     });
                 }
             });

             return schoolList;
        }

        /// <summary>
        /// Returns no task, so callers cannot await it and results arrive only through FlowItems.
        /// The recipient count is fetched first and then used as the size of a single request
        /// starting at offset 0, so all recipients for the year, type and school come back in one
        /// call.
        /// </summary>
        public async void LoadWinners(int year, string school)
        {
            int count = 0;

            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        count = _opportunitiesService.GetExternshipRecipientsCount(year, Type, school);
                        var items = new List<ExternshipRecipient>();

                        foreach(var item in _opportunitiesService.GetExternshipRecipients(year, Type, school, 0, count).ToList())
                        {
                            items.Add(item);
                        }

                        // Sorting by school before grouping puts the groups in school order. For
                        // example, recipients from schools B, A, B become group A with one item
                        // and group B with two, each laid out in two columns.
                        var groupedItems = items.OrderBy(item => item.SchoolName)
                            .GroupBy(item => item.SchoolName.ToString())
                            .Select(itemGroup => new Grouping<string, ExternshipRecipient>(itemGroup.Key, itemGroup, 2))
                            .ToList();

                        // FlowItems is replaced as a whole rather than mutated, so the list view
                        // rebinds once per load; the bound list changes on the main thread.
                        Device.BeginInvokeOnMainThread(() => FlowItems = new FlowObservableCollection<object>(groupedItems));
                    });
                }
            });
        }

        /// <summary>
        /// A flow collection that also carries a group key and a column count for a grouped,
        /// multi-column list. The constructors chain so the key is set first, then the items are
        /// added, then the column count; Key and ColumnCount cannot change after construction.
        /// </summary>
        [ExcludeFromCoverage]
        public class Grouping<K, T> : FlowObservableCollection<T>
        {
            public Grouping(K key)
            {
                Key = key;
            }

            public Grouping(K key, IEnumerable<T> items)
                : this(key)
            {
                AddRange(items);
            }

            public Grouping(K key, IEnumerable<T> items, int columnCount)
                : this(key, items)
            {
                ColumnCount = columnCount;
            }

            public K Key { get; private set; }

            public int ColumnCount { get; private set; }
        }

        /// <summary>
        /// Queries the years for the current Type. As in LoadSchools, the list stays empty if
        /// nothing is assigned inside the API call.
        /// </summary>
        public async Task<IList<int>> LoadYears()
        {
            IList<int> yearsList = new List<int>();
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        yearsList = _opportunitiesService.GetExternshipYears(Type).ToList();
                    });
                }
            });

            return yearsList;
        }

        /// <summary>
        /// Stores the navigation parameter as Type, which each load method reads when it runs.
        /// </summary>
        public void OnParameterArrived(string type)
        {
            Type = type;
        }
    }
}
