using System;
using CymeVel.Helpers;
using Xamarin.Forms;

namespace CymeVel.Services.Interfaces
{
    /// <summary>
    /// Moves between the app's pages by their AppPages key, on the NavigationPage the app starts with.
    /// </summary>
    public interface INavigationService
    {
        void Configure(AppPages pageKey, Type pageType);

        void Initialize(NavigationPage navigation);

        void NavigateTo(AppPages pageKey);

        void NavigateTo(AppPages pageKey, object parameter);

        void GoBack();

        void GoToRoot();

        void RemovePageBetween();

        bool CheckCurrentPage(string pageName);
    }
}
