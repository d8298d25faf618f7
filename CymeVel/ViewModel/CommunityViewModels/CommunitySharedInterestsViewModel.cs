/*
 * LoadData first asks the service for the member count that matches the current filter. It then
 * builds an InfiniteScrollCollection whose OnLoadMore fetches the next page through GetItemsAsync,
 * and whose OnCanLoadMore stops once Items reaches that count. Finally it loads the first page.
 * GetItemsAsync reads ByGraduation again on each page, so the filter picks both the count call and
 * the page call. Selecting an item opens that member's profile.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms.Extended;
using static CymeVel.Views.Community.ProfileCard;

namespace CymeVel.ViewModel.CommunityViewModels
{
    /// <summary>
    /// Members who share the user's school, or with the graduation filter chosen the user's
    /// graduation year, loaded five at a time through an infinite-scroll collection.
    /// </summary>
    public class CommunitySharedInterestsViewModel : CommunityViewModel
    {
        private bool _isBusy;
        private InfiniteScrollCollection<ProfileItem> _items;
        private ProfileItem _selectedItem;
        /// <summary>
        /// The page index comes from Items.Count / PageSize; for example, 10 loaded items give page
        /// 2, which asks the service to skip 10 and take 5.
        /// </summary>
        private const int PageSize = 5;

        private readonly ICommunityService _communityService;

        public CommunitySharedInterestsViewModel(INavigationService navigationService, ICommunityService communityService, IUserDialogs userDialogsService, ITranslationService translationService)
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
        public ProfileItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                // A null selection is stored without navigating and without raising
                // PropertyChanged.
                if (_selectedItem == null)
                {
                    return;
                }

                // When ShouldBounce returns false for the "UserProfile" key, the selection is kept
                // but there is no navigation and no change notice.
                if (!EventDebouncer.ShouldBounce("UserProfile"))
                {
                    return;
                }

                NavigationService.NavigateTo(AppPages.CommunityUserProfilePage, _selectedItem.Id);
                // PropertyChanged is raised only after navigation has been requested.
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// The filters page offers "same school" and "same graduation year"; any other search type
        /// lists members of the same school.
        /// </summary>
        private bool ByGraduation => ViewModelLocator.Filters.SearchType == (int)FilterType.CommunityGraduation;

        /// <summary>
        /// The service takes an offset, not a page number: pageIndex 2 with pageSize 5 asks for the
        /// users from 10 on, 5 at most.
        /// </summary>
        public async Task<List<ProfileItem>> GetItemsAsync(int pageIndex, int pageSize)
        {
            var items = new List<ProfileItem>();
            await Task.Run(() =>
            {
                ExecuteAPICall(() =>
                {
                    // The filter is read at call time, so each page follows the search type chosen
                    // on the filters page at that moment.
                    var users = ByGraduation
                        ? _communityService.GetSharedUsersByGraduate(pageIndex * pageSize, pageSize)
                        : _communityService.GetSharedUsersBySchool(pageIndex * pageSize, pageSize);

                    foreach (var u in users)
                    {
                        // The service's University field fills the card's School.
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
            // The list holds only what the worker added, so it is empty when the service returned
            // no users.
            return items;
        }

        public async void LoadData()
        {
            // If the count call does not assign it, count stays 0, and OnCanLoadMore then allows
            // no pages beyond the first.
            var count = 0;
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        count = ByGraduation
                            ? _communityService.GetSharedUsersByGraduateCount()
                            : _communityService.GetSharedUsersBySchoolCount();
                    });
                }
            });

            // The collection is built only after count is known, because OnCanLoadMore captures
            // it.
            Items = new InfiniteScrollCollection<ProfileItem>
            {
                OnLoadMore = async () =>
                {
                    IsBusy = true;
                    var items = await GetItemsAsync(Items.Count / PageSize, PageSize);
                    IsBusy = false;
                    return items;
                },
                OnCanLoadMore = () => Items.Count < count
            };

            using (UserDialogsService.Loading("Loading"))
            {
                // The first page is requested at index 0 under its own loading dialog; later pages
                // come only through OnLoadMore.
                Items.AddRange(await GetItemsAsync(0, PageSize));
            }
        }
    }
}
