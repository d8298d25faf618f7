/*
 * Shows community search results for a query handed over by another page, paging user profiles
 * into an infinite-scroll collection. OnParameterArrived must set SearchText and Connected before
 * LoadData runs, because the total count and every page request read both; Connected switches
 * between the connected-users queries and the all-users queries. LoadData fetches the total,
 * builds Items with load-more callbacks bounded by it, then loads the first page through
 * GetItemsAsync. A fetched page that comes back empty raises a "No results." alert whose Back
 * button leaves the page, and picking a card opens that user's profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Community.ProfileCard;
using CymeVel.ViewModel.CommunityViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace CymeVel.ViewModel.CommunityViewModels
{
    public class SearchResultsViewModel : BaseViewModel
    {
        private readonly ICommunityService _communityService;
        private bool _connected;
        private bool _isBusy;
        private InfiniteScrollCollection<ProfileItem> _items;
        private string _searchText;
        private ProfileItem _selectedItem;
        /// <summary>
        /// Profiles fetched per request; also used to turn the loaded item count back into a page
        /// index.
        /// </summary>
        private const int PageSize = 5;

        public SearchResultsViewModel(INavigationService navigationService,
                                                ICommunityService communityService,
                                                IUserDialogs userDialogsService,
                                                ITranslationService translationService) : base(navigationService, 
                                                                                                  userDialogsService,
                                                                                                  translationService)
        {
            _communityService = communityService;
        }

        [ExcludeFromCoverage]
        public bool Connected
        {
            get => _connected;
            set
            {
                _connected = value;
                OnPropertyChanged(nameof(Connected));
            }
        }

        [ExcludeFromCoverage]
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        [ExcludeFromCoverage]
        public InfiniteScrollCollection<ProfileItem> Items
        {
            get => _items;
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        [ExcludeFromCoverage]
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged(nameof(SearchText));
            }
        }

        [ExcludeFromCoverage]
        public ProfileItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (value == null)
                    return;
                // Navigation happens only when the debouncer returns true for the "UserProfile"
                // key; otherwise the selection is dropped.
                if (!EventDebouncer.ShouldBounce("UserProfile"))
                    return;
                // The chosen card is stored before navigating to its profile by Id.
                _selectedItem = value;
                NavigationService.NavigateTo(AppPages.CommunityUserProfilePage, value.Id);
                NavigationService.RemovePageBetween();
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Runs the query on a background task, checks for an empty result, then maps each returned
        /// user into a ProfileItem card.
        /// </summary>
        public async Task<List<ProfileItem>> GetItemsAsync(int pageIndex, int pageSize)
        {
            List<ProfileItem> items = new List<ProfileItem>();
            await Task.Run(() =>
            {
                Enum.TryParse(Enum.GetName(typeof(FilterType), ViewModelLocator.Filters.SearchType), out SearchType searchTypeEnum);
                // Starts as an empty list, so if the API call never assigns it, CheckResultCount
                // sees zero users and the no-results alert appears.
                List<UserOld> users = new List<UserOld>();
                ExecuteAPICall(() =>
                {
                    // Connected selects the connected-users query; otherwise all users matching
                    // SearchText are searched. The offset is pageIndex * pageSize, so page 1 of
                    // size 5 starts at user 5.
                    if (Connected)
                    {
                        users = _communityService.GetConnectedUsersByQuery(pageIndex * pageSize, pageSize, SearchText, searchTypeEnum).ToList();
                    }
                    else
                    {
                        users = _communityService.GetUsersByQuery(pageIndex * pageSize, pageSize, SearchText, searchTypeEnum).ToList();
                    }
                });
                // Runs for every page, not only the first, so an empty later page also raises the
                // alert; OnCanLoadMore normally stops requests beyond the total.
                CheckResultCount(users);
                foreach (var u in users)
                {
                    items.Add(new ProfileItem
                    {
                        Id = u.Id,
                        FirstName = u.FirstName,
                        LastName = u.LastName,
                        IsConnected = u.IsConnected,
                        AvatarUrl = u.AvatarUrl,
                        Badges = u.Badges,
                        School = u.University,
                        EducationalLevel = u.EducationalLevel,
                        GraduationYear = u.GraduationYear
                    });
                }
            });
            return items;
        }

        /// <summary>
        /// Callers can't await this async void method; Items stays unset until the count request
        /// completes.
        /// </summary>
        public async void LoadData()
        {
            int count = 0;
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        // Same Connected switch as the page queries, so the total matches the list
                        // being paged.
                        if (Connected)
                        {
                            count = _communityService.GetConnectedUsersByQueryCount(SearchText);
                        }
                        else
                        {
                            count = _communityService.GetUsersByQueryCount(SearchText);
                        }
                    });
                }

            });
            Items = new InfiniteScrollCollection<ProfileItem>
            {
                OnLoadMore = async () =>
                {
                    IsBusy = true;
                    // load the next page
                    int pageIndex = Items.Count / PageSize;

                    // With 5 items loaded the page index is 5 / 5 = 1, so the next request starts
                    // at offset 5.
                    List<ProfileItem> items = await GetItemsAsync(pageIndex, PageSize);

                    IsBusy = false;

                    // return the items that need to be added
                    return items;
                },
                OnCanLoadMore = () =>
                {
                    // Stops once the loaded count reaches the total; with a total of 0 only the
                    // initial page request is made.
                    return Items.Count < count;
                }
            };

            // Not awaited: the first page loads in the background after Items exists, so AddRange
            // has a collection to fill.
            DownloadDataAsync();
        }

        /// <summary>
        /// Copies the search text and the connected flag from the sender; LoadData reads both, so
        /// this must run before it.
        /// </summary>
        public void OnParameterArrived(CommunityViewModel.SearchData searchData)
        {
            SearchText = searchData.SearchText;
            Connected = searchData.Connected;
        }

        /// <summary>
        /// Only an empty list triggers the alert; its Back button calls OnOkAction.
        /// </summary>
        private void CheckResultCount(List<UserOld> users)
        {
            if (users.Count == 0)
            {
                UserDialogsService.Alert(new AlertConfig
                {
                    Message = "No results.",
                    OkText = "Back",
                    OnAction = OnOkAction
                });
            }
        }

        /// <summary>
        /// Requests page 0 of PageSize items and appends them to the existing Items collection, so
        /// Items must already be assigned.
        /// </summary>
        private async Task DownloadDataAsync()
        {
            using (UserDialogsService.Loading("Loading"))
            {
                List<ProfileItem> items = await GetItemsAsync(0, PageSize);
                Items.AddRange(items);
            }
        }

        private void OnOkAction()
        {
            // Leaves the results page when the user dismisses the no-results alert.
            NavigationService.GoBack();
        }
    }
}
