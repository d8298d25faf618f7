/*
 * Backs a page that hosts a web form and turns the URL the form navigates to into in-app
 * navigation. Navigate lowercases the URL and keeps its last path segment. It maps any segment
 * containing "profile" or "homepage" to that word, then routes the result through a switch of page
 * moves. A second, per-platform check sends the user back on sign-out. FromMainPage, set by the
 * caller, decides which pages the user returns to. WebViewVisibility and IndicatorVisibility are
 * kept opposite so that either the form or the busy indicator shows.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.OpportunitiesViewModels
{
    [ExcludeFromCoverage]
    public class FormWebViewModel : BaseViewModel
    {
        /// <summary>
        /// Chooses the return path in Navigate: true means the form was opened from the main page,
        /// false means from the opportunities flow.
        /// </summary>
        private bool _fromMainPage;

        private bool _indicatorVisibility;

        private bool _webViewVisibility;

        public FormWebViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
        {
            // Starts hidden; through the setter this also turns the indicator on until the page
            // reports the form is ready.
            WebViewVisibility = false;
        }

        [ExcludeFromCoverage]
        public bool FromMainPage
        {
            get => _fromMainPage;
            set
            {
                _fromMainPage = value;
                OnPropertyChanged(nameof(FromMainPage));
            }
        }

        [ExcludeFromCoverage]
        public bool IndicatorVisibility
        {
            get => _indicatorVisibility;
            set
            {
                _indicatorVisibility = value;
                OnPropertyChanged(nameof(IndicatorVisibility));
            }
        }

        [ExcludeFromCoverage]
        public bool WebViewVisibility
        {
            get => _webViewVisibility;
            set
            {
                _webViewVisibility = value;
                // The indicator is always the inverse of the web view, and its notification is
                // raised before WebViewVisibility's own.
                IndicatorVisibility = !_webViewVisibility;
                OnPropertyChanged(nameof(WebViewVisibility));
            }
        }

        public void Navigate(string where)
        {
            var concreteWhere = where.ToLower().Split('/').Last();

            // "myprofile" or "profile-edit" both become "profile". Profile is checked first, so a
            // segment containing both words counts as profile.
            if (concreteWhere.Contains("profile"))
            {
                concreteWhere = "profile";
            }
            else if (concreteWhere.Contains("homepage"))
            {
                concreteWhere = "homepage";
            }

            // On Android, any segment containing "complete" ends Navigate here, skipping both the
            // switch and the sign-out check.
            if (Device.RuntimePlatform == Device.Android && concreteWhere.Contains("complete"))
            {
                return;
            }

            switch (concreteWhere)
            {
                case "complete":
                case "opportunities":
                    // The "GoBack" key is shared with the courses and back cases, and the branch
                    // runs only when ShouldBounce returns true.
                    if (EventDebouncer.ShouldBounce("GoBack"))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (FromMainPage)
                            {
                                NavigationService.NavigateTo(AppPages.OpportunitiesPage, null);
                                NavigationService.RemovePageBetween();
                            }
                            else
                            {
                                NavigationService.GoBack();
                                // RefreshView reloads every list on the opportunities page, so the
                                // user sees any changes the form made.
                                ViewModelLocator.Opportunities.RefreshView();
                            }
                        });
                    }

                    break;
                case "courses":
                    if (EventDebouncer.ShouldBounce("GoBack"))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Courses always goes back one page first; only the non-main-page path
                            // then removes the pages in between.
                            NavigationService.GoBack();

                            if (!FromMainPage)
                            {
                                NavigationService.NavigateTo(AppPages.CoursesAllCoursesPage, null);
                                NavigationService.RemovePageBetween();
                            }
                            else //FromOpprotunities
                            {
                                NavigationService.NavigateTo(AppPages.CoursesAllCoursesPage, null);
                            }
                        });
                    }

                    break;
                // Profile and homepage are not passed through the debouncer.
                case "profile":
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NavigationService.NavigateTo(AppPages.MyProfilePage, null);
                        NavigationService.RemovePageBetween();
                    });

                    break;
                case "back":
                    if (EventDebouncer.ShouldBounce("GoBack"))
                    {
                        // Unlike the other cases, this GoBack is called directly rather than
                        // queued on the main thread.
                        NavigationService.GoBack();
                    }

                    break;
                case "homepage":
                case "":
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NavigationService.NavigateTo(AppPages.MainPage, null);
                        NavigationService.RemovePageBetween();
                    });

                    break;
            }

            // Runs after the switch whatever it did. The iOS literal is lowercased because
            // concreteWhere was lowercased above.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    if (concreteWhere.Contains("signout"))
                    {
                        NavigationService.GoBack();
                    }

                    break;
                case Device.iOS:
                    if (concreteWhere.Contains("signout") || concreteWhere.Contains("scholarship?isFromMobile=True#!basicInfo".ToLower()))
                    {
                        NavigationService.GoBack();
                    }

                    break;
            }

           
        }
    }
}
