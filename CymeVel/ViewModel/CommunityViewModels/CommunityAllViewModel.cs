/*
 * Shows a paged, endlessly scrolling list of community user profiles and a search box. LoadData
 * first fetches the total user count under a loading dialog. It then builds a new
 * InfiniteScrollCollection: its OnLoadMore works out the next page from how many items are held
 * and fetches that page through GetItemsAsync, and its OnCanLoadMore stops once the held count
 * reaches the total. DownloadDataAsync fills the first page. GetItemsAsync turns service user
 * records into ProfileItem cards, filtered by the search type held in ViewModelLocator.Filters.
 * Picking a card opens that user's profile page, and the search command opens the results page
 * with the typed text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using CymeVel.Helpers;
using static CymeVel.Views.Community.ProfileCard;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using System.Linq;
using Acr.UserDialogs;
using System;

namespace CymeVel.ViewModel.CommunityViewModels
{
    public class CommunityAllViewModel : CommunityViewModel
    {
        private bool _isBusy;
        private InfiniteScrollCollection<ProfileItem> _items;
        private Command _searchCommand;
        private string _searchText;
        private ProfileItem _selectedItem;
        /// <summary>
        /// Number of profiles per request, and also the divisor that turns the held item count into
        /// the next page index.
        /// </summary>
        private const int PageSize = 5;

        private readonly ICommunityService _communityService;

        public CommunityAllViewModel(INavigationService navigationService, ICommunityService communityService, IUserDialogs userDialogsService, ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
            _communityService = communityService;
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
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                // Clearing the selection stores null and returns without navigating or raising a
                // change notification.
                if (_selectedItem == null)
                {
                    return;
                }
                
                // When ShouldBounce returns false, the setter returns before navigating and before
                // notifying, so the field holds the new item but bindings are not told.
                if(!EventDebouncer.ShouldBounce("UserProfile"))
                {
                    return;
                }

                NavigationService.NavigateTo(AppPages.CommunityUserProfilePage, _selectedItem.Id);
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Runs the query on a worker thread. pageIndex * pageSize is the number of users to skip:
        /// page 2 with size 5 skips 10. The search text sent is empty, so only the filter's search
        /// type narrows the result. The list starts empty and is filled only inside the
        /// ExecuteAPICall callback, so a query that yields nothing returns an empty list.
        /// </summary>
        public async Task<List<ProfileItem>> GetItemsAsync(int pageIndex, int pageSize)
        {
            var items = new List<ProfileItem>();
            await Task.Run(
                    () =>
                    {
                        // Converts the filter's numeric search type to SearchType by its enum
                        // name. If FilterType has no name for the value, TryParse fails and
                        // searchTypeEnum stays at SearchType's default.
                        Enum.TryParse(Enum.GetName(typeof(FilterType), ViewModelLocator.Filters.SearchType),
                            out SearchType searchTypeEnum);
                        ExecuteAPICall(
                            () =>
                            {
                                // ToList materialises the whole page before the loop maps it.
                                foreach (var user in _communityService
                                    .GetUsersByQuery(pageIndex * pageSize, pageSize, "", searchTypeEnum).ToList())
                                {
                                    items.Add(new ProfileItem
                                    {
                                        Id = user.Id,
                                        FirstName = user.FirstName,
                                        LastName = user.LastName,
                                        IsConnected = user.IsConnected,
                                        AvatarUrl = user.AvatarUrl,
                                        Badges = user.Badges,
                                        School = user.University,
                                        EducationalLevel = user.EducationalLevel,
                                        GraduationYear = user.GraduationYear
                                    });
                                }
                            });
                    }
                );
            return items;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. The count request finishes before Items
        /// is replaced, but the first page is still loading when this method returns.
        /// </summary>
        public async void LoadData()
        {
            // Captured by the OnCanLoadMore closure below. If the count callback never assigns it,
            // it stays 0 and no further pages are requested.
            var count = 0;

            await Task.Run(() =>
            {

                using (UserDialogsService.Loading())
                {
                    ExecuteAPICall(() => { count = _communityService.GetUsersByQueryCount(""); }
                    );
                }
            });

            Items = new InfiniteScrollCollection<ProfileItem>
            {
                OnLoadMore = async () =>
               {
                   IsBusy = true;

                   // Integer division gives the zero-based page after the held items: with 10
                   // items held, 10 / 5 = 2, so the fetch skips 10 users.
                   var page = Items.Count / PageSize;

                   // load the next page
                   var items = await GetItemsAsync(page, PageSize);

                   // Cleared only after the awaited fetch returns, so the busy indicator covers
                   // the whole request.
                   IsBusy = false;

                   // return the items that need to be added
                   return items;
               },

                OnCanLoadMore = () => Items.Count < count
            };
            // Not awaited: the first page is appended later, when DownloadDataAsync completes.
            DownloadDataAsync();
        }

        private async Task DownloadDataAsync()
        {
            // The loading dialog stays up until the first page is fetched and appended, and is
            // dismissed when the using block ends.
            using (UserDialogsService.Loading())
            {
                var items = await GetItemsAsync(0, PageSize);
                Items.AddRange(items);
            }
        }

        private void ExecuteSearchCommand()
        {
            // A null or empty search shows a toast and does not navigate.
            if (string.IsNullOrEmpty(SearchText))
            {
                UserDialogsService.Toast("Type a name, university or organization");
                return;
            }

            // The results page receives the typed text with Connected set to false.
            NavigationService.NavigateTo(AppPages.CommunitySearchResultsPage,
                new SearchData {SearchText = SearchText, Connected = false});
            // The box is cleared only after navigation has been requested.
            SearchText = "";
        }

        [ExcludeFromCoverage]
        public Command SearchCommand => _searchCommand ??
                                        (_searchCommand =
                                            new Command(ExecuteSearchCommand));
    }
}
