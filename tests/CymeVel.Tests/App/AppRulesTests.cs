/*
 * Checks two app services: ValidationService's check on the form of an e-mail, and
 * NavigationService building pages from configured keys. The navigation test walks one
 * NavigationPage through pushes and removals and reads its stack after each step.
 */
using System;
using System.Linq;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Helpers;
using CymeVel.Services.Implementations;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.AppRules
{
    public class AppRulesTests
    {
        [Theory]
        [InlineData("jane@example.com", true)]
        [InlineData("jane@example", false)]
        public void ValidationServiceChecksEmailForm(string email, bool valid)
        {
            // The service is built with null, so IsValidEmail must not depend on what the
            // constructor was given.
            Assert.Equal(valid, new ValidationService(null).IsValidEmail(email));
        }

        private class ListPage : ContentPage
        {
        }

        /// <summary>
        /// The parameterless constructor is the one used when the navigation parameter is not an
        /// int, which leaves Id at 0.
        /// </summary>
        private class DetailPage : ContentPage
        {
            public DetailPage()
            {
            }

            public DetailPage(int id)
            {
                Id = id;
            }

            /// <summary>
            /// The new modifier hides Element.Id, which is a Guid, so the test reads the int that
            /// was passed in.
            /// </summary>
            public new int Id { get; }
        }

        [Fact]
        public void NavigationServiceBuildsThePageOfTheKeyWithItsParameter()
        {
            // NavigationPage needs Xamarin.Forms platform services, which TestPlatform installs if
            // none are set.
            TestPlatform.Init();
            var navigation = new NavigationPage(new ContentPage());
            var service = new NavigationService();
            service.Configure(AppPages.CommunityAllPage, typeof(ListPage));
            service.Configure(AppPages.CommunityUserProfilePage, typeof(DetailPage));
            service.Initialize(navigation);

            service.NavigateTo(AppPages.CommunityAllPage);
            service.NavigateTo(AppPages.CommunityUserProfilePage, 7);

            Assert.Equal(7, Assert.IsType<DetailPage>(navigation.CurrentPage).Id);
            Assert.False(service.CheckCurrentPage(nameof(AppPages.CommunityUserProfilePage)));
            Assert.True(service.CheckCurrentPage(nameof(AppPages.CommunityAllPage)));

            // A string parameter does not fit DetailPage(int), so the page is built without
            // arguments and Id stays 0.
            service.NavigateTo(AppPages.CommunityUserProfilePage, "not an id");
            Assert.Equal(0, Assert.IsType<DetailPage>(navigation.CurrentPage).Id);

            // The stack is ContentPage, ListPage, DetailPage(7), DetailPage(0), and this call
            // leaves three pages.
            service.RemovePageBetween();
            Assert.Equal(new[] { typeof(ContentPage), typeof(ListPage), typeof(DetailPage) }, navigation.Navigation.NavigationStack.Select(p => p.GetType()));
            // Two more calls leave only the root and the current page, so the last call has
            // nothing left to remove.
            service.RemovePageBetween();
            service.RemovePageBetween();
            Assert.Equal(new[] { typeof(ContentPage), typeof(DetailPage) }, navigation.Navigation.NavigationStack.Select(p => p.GetType()));
        }
    }
}
