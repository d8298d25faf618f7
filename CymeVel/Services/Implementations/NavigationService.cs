using System;
using System.Collections.Generic;
using System.Linq;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.Services.Implementations
{
    /// <summary>
    /// Builds a page from the type configured for its key and pushes it on the app's NavigationPage.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly Dictionary<AppPages, Type> _pages = new Dictionary<AppPages, Type>();
        private NavigationPage _navigation;

        public void Configure(AppPages pageKey, Type pageType)
        {
            // A key configured twice keeps the last type.
            _pages[pageKey] = pageType;
        }

        public void Initialize(NavigationPage navigation)
        {
            _navigation = navigation;
        }

        public void NavigateTo(AppPages pageKey)
        {
            NavigateTo(pageKey, null);
        }

        /// <summary>
        /// The parameter goes to the page constructor that takes it; with no parameter, or no such
        /// constructor, the parameterless one builds the page.
        /// </summary>
        public void NavigateTo(AppPages pageKey, object parameter)
        {
            if (!_pages.TryGetValue(pageKey, out var pageType))
            {
                throw new ArgumentException($"No page is configured for {pageKey}.", nameof(pageKey));
            }

            var constructor = parameter == null
                ? null
                : pageType.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1
                    && c.GetParameters()[0].ParameterType.IsInstanceOfType(parameter));

            var page = constructor != null
                ? (Page)constructor.Invoke(new[] { parameter })
                : (Page)Activator.CreateInstance(pageType);

            _navigation.PushAsync(page);
        }

        public void GoBack()
        {
            _navigation.PopAsync();
        }

        public void GoToRoot()
        {
            _navigation.PopToRootAsync();
        }

        /// <summary>
        /// Removes the page directly beneath the current page, so going back skips it; nothing when
        /// that page is the root.
        /// </summary>
        public void RemovePageBetween()
        {
            var stack = _navigation.Navigation.NavigationStack;

            if (stack.Count > 2)
            {
                _navigation.Navigation.RemovePage(stack[stack.Count - 2]);
            }
        }

        /// <summary>
        /// False when the page on top is the one configured under the key named pageName, so a tap
        /// on the page already shown goes nowhere.
        /// </summary>
        public bool CheckCurrentPage(string pageName)
        {
            var currentType = _navigation.CurrentPage?.GetType();

            return !_pages.Any(p => p.Value == currentType && p.Key.ToString() == pageName);
        }
    }
}
