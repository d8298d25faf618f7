/*
 * Loads the scholarship award recipients for the type that OnParameterArrived sets, in the order
 * the page needs them: the years for the type, then the schools for a year, then the recipients
 * for a year and school. Each load runs its service call on a worker thread through ExecuteAPICall
 * while a loading dialog is shown. LoadYears and LoadSchools return their lists to the caller.
 * LoadWinners instead publishes the grouped results by replacing FlowItems.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;

namespace CymeVel.ViewModel.OpportunitiesViewModels
{
    /// <summary>
    /// Scholarship award recipients of one scholarship type, picked by year and school and shown
    /// grouped by school in two columns, as the externship recipients are.
    /// </summary>
    public class WinnersScholarshipViewModel : BaseViewModel
    {
        private readonly IOpportunitiesService _opportunitiesService;

        private string _type;

        [ExcludeFromCoverage]
        public string Type
        {
            get { return _type; }
            set { _type = value; OnPropertyChanged("Type"); }
        }

        private FlowObservableCollection<object> _flowItems;

        [ExcludeFromCoverage]
        public FlowObservableCollection<object> FlowItems
        {
            get { return _flowItems; }
            set { _flowItems = value; OnPropertyChanged("FlowItems"); }
        }

        public WinnersScholarshipViewModel(INavigationService navigationService,
            IUserDialogs userDialogsService,
            IOpportunitiesService opportunitiesService,
            ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
            PageTitle = "Award Recipients";
            _opportunitiesService = opportunitiesService;
        }

        /// <summary>
        /// Schools with recipients in the given year for the current Type.
        /// </summary>
        public async Task<IList<School>> LoadSchools(int year)
        {
            // If the service call never assigns this list, the caller gets an empty list rather
            // than null.
            IList<School> schoolList = new List<School>();
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        // The year goes to the service as text, so 2021 is sent as "2021".
                        schoolList = _opportunitiesService.GetScholarshipSchools(Type, year.ToString()).ToList();
                    });
                }
            });

            return schoolList;
        }

        /// <summary>
        /// Fetches the count first and then every recipient in one page; results arrive through
        /// the FlowItems change notification.
        /// </summary>
        public async void LoadWinners(int year, string school)
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        // The count becomes the page size from offset 0, so a count of 25 asks for
                        // items 0 to 24 in one request; a count of 0 asks for a page of size zero.
                        var count = _opportunitiesService.GetScholarshipRecipientsCount(year, Type, school);
                        var items = _opportunitiesService.GetScholarshipRecipients(year, Type, school, 0, count).ToList();

                        // Sorting before GroupBy keeps the schools in name order, because GroupBy
                        // keeps the order in which each key first appears. For example, recipients
                        // from schools B, A, B give groups A then B.
                        var groupedItems = items.OrderBy(item => item.SchoolName)
                            .GroupBy(item => item.SchoolName.ToString())
                            .Select(itemGroup => new WinnersExternshipViewModel.Grouping<string, ScholarshipRecipient>(itemGroup.Key, itemGroup, 2))
                            .ToList();

                        // FlowItems is replaced on the main thread, not on the worker thread that
                        // ran the query, because the view reads it through its change
                        // notification.
                        Device.BeginInvokeOnMainThread(() => FlowItems = new FlowObservableCollection<object>(groupedItems));
                    });
                }
            });
        }

        /// <summary>
        /// Award years depend on Type, so OnParameterArrived must set it before this is called.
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
                        yearsList = _opportunitiesService.GetScholarshipYears(Type).ToList();
                    });
                }
            });

            return yearsList;
        }

        /// <summary>
        /// Each load passes Type to the service, so a load called before this sends a null type.
        /// </summary>
        public void OnParameterArrived(string type)
        {
            Type = type;
        }
    }
}
