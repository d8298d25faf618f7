/*
 * Backs the list of the user's connected community members, loading profiles page by page into an
 * infinite-scroll collection and turning a search box entry into navigation to the search results
 * page. LoadData must run first: it asks the community service for the total number of connected
 * users, builds the Items collection whose load-more and can-load-more callbacks are bounded by
 * that total, and then fetches the first page. Every page fetch goes through GetItemsAsync, which
 * maps service users into ProfileItem cards on a background task. Picking a card opens that user's
 * profile, and SearchCommand hands the typed text to the results page.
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
    public class MyCommunityViewModel : BaseViewModel
    {
        private readonly ICommunityService _communityService;
        private int _currentFilter;
        private bool _isBusy;
        private InfiniteScrollCollection<ProfileItem> _items;
        private Command _searchCommand;
        private string _searchText;
        private ProfileItem _selectedItem;
        /// <summary>
        /// Profiles fetched per request; the load-more callback also divides the current item count
        /// by it to get the next page index.
        /// </summary>
        private const int PageSize = 5;

        public MyCommunityViewModel(INavigationService navigationService,
                                    ICommunityService communityService,
                                    IUserDialogs userDialogsService,
                                    ITranslationService translationService) : base(navigationService,
                                                                                           userDialogsService, 
                                                                                           translationService)
        {
            PageTitle = "My Community";
            _communityService = communityService;
        }

        [ExcludeFromCoverage]
        public int CurrentFilter
        {
            get => _currentFilter;
            set
            {
                _currentFilter = value;
                OnPropertyChanged(nameof(CurrentFilter));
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
                // Null selections are ignored, so only a real card can trigger navigation.
                if (value == null)
                    return;
                // Navigation goes ahead only when the debouncer returns true for the "UserProfile"
                // key; otherwise the selection is dropped.
                if (!EventDebouncer.ShouldBounce("UserProfile"))
                    return;
                // The profile page receives only the selected user's Id.
                NavigationService.NavigateTo(AppPages.CommunityUserProfilePage, value.Id);
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Returns one page of connected users as ProfileItem cards; the service call runs inside
        /// Task.Run, so the caller awaits instead of blocking, and the list is filled there before
        /// it is returned.
        /// </summary>
        public async Task<List<ProfileItem>> GetItemsAsync(int pageIndex, int pageSize)
        {
            List<ProfileItem> items = new List<ProfileItem>();
            await Task.Run(() =>
            {
                // The shared filter's SearchType value is looked up as a FilterType name and
                // parsed into SearchType by that name; if the parse fails, searchTypeEnum keeps
                // its default value.
                Enum.TryParse(Enum.GetName(typeof(FilterType), ViewModelLocator.Filters.SearchType), out SearchType searchTypeEnum);
                ExecuteAPICall(() =>
                {                   
                    // The offset is pageIndex * pageSize, so page 2 with size 5 skips 10 users and
                    // asks for the next 5; the query text is empty, so the request is not narrowed
                    // by any search text.
                    foreach (var u in _communityService.GetConnectedUsersByQuery(pageIndex * pageSize, pageSize, "", searchTypeEnum).ToList())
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
            });
            return items;
        }

        /// <summary>
        /// Callers can't await this async void method, so Items stays unset until the count request
        /// has finished.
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
                        // The closures below capture this total, so it fixes how far infinite
                        // scrolling may go; if the call never assigns it, it stays 0 and no
                        // further pages are requested.
                        count = _communityService.GetConnectedUsersByQueryCount("");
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

                    // With 10 items loaded the page index is 10 / 5 = 2, so the next request
                    // starts at offset 10.
                    List<ProfileItem> items = await GetItemsAsync(pageIndex, PageSize);

                    IsBusy = false;

                    // return the items that need to be added
                    return items;
                },
                OnCanLoadMore = () =>
                {
                    // With a total of 12, loading continues at 0, 5 and 10 items and stops once 12
                    // are loaded.
                    return Items.Count < count;
                }
            };

            // Not awaited: the first page loads in the background under its own loading dialog,
            // after Items has been assigned so AddRange has a collection to fill.
            DownloadDataAsync();
        }

        private async Task DownloadDataAsync()
        {
            using (UserDialogsService.Loading("Loading"))
            {
                List<ProfileItem> items = await GetItemsAsync(0, PageSize);
                Items.AddRange(items);
            }
        }

        #region Commands
        /// <summary>
        /// Null or empty text only shows a toast; otherwise the text goes to the results page with
        /// Connected set to true, which makes that page use the connected-users queries.
        /// </summary>
        private void ExecuteSearchCommand()
        {
            if (string.IsNullOrEmpty(SearchText))
            {
                UserDialogsService.Toast("Type a name, university or organization");
                return;
            }
            else
            {
                NavigationService.NavigateTo(AppPages.CommunitySearchResultsPage, new CommunityViewModel.SearchData
                {
                    SearchText = SearchText,
                    Connected = true
                });
                // Cleared after navigating so the search box is empty again.
                SearchText = "";
            }           
        }

        [ExcludeFromCoverage]
        public Command SearchCommand
        {
            // Created on first access and reused afterwards.
            get =>
                _searchCommand ?? (_searchCommand = new Command(ExecuteSearchCommand));
        }
        #endregion
    }
}
