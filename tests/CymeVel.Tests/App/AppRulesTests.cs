using System;
using System.Collections.Generic;
using System.Linq;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Common.Validators.Base;
using CymeVel.Helpers;
using CymeVel.Services.Implementations;
using CymeVel.Tests.Packages;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.AppRules
{
    public class AppRulesTests
    {
        private static ValidationInfo Required(string x) =>
            ValidationInfo.Create(string.IsNullOrEmpty(x) ? new[] { "Please enter username." } : new string[0]);

        [Fact]
        public void ObservablePropertyValidatesOnlyWhenAsked()
        {
            var login = new ObservableProperty<string>(Required);
            Assert.True(login.IsValid);

            login.Validate();
            Assert.True(login.IsInvalid);
            Assert.Equal("Please enter username.", login.ErrorMessage);

            login.Value = "jane";
            Assert.True(login.IsInvalid);
            login.Validate();
            Assert.True(login.IsValid);
        }

        [Fact]
        public void ObservablePropertyValidatesEachChangeWhenEnabled()
        {
            var changes = new List<string>();
            var login = new ObservableProperty<string>("jane", Required, changes.Add, enableValidationAfterPropertyChange: true);

            login.Value = "";

            Assert.True(login.IsInvalid);
            Assert.Equal(new[] { "" }, changes);
        }

        [Theory]
        [InlineData("jane@example.com", true)]
        [InlineData("jane.doe@mail.example.org", true)]
        [InlineData("jane@example", false)]
        [InlineData("jane example@mail.com", false)]
        [InlineData("jane@@example.com", false)]
        [InlineData("", false)]
        public void ValidationServiceChecksEmailForm(string email, bool valid)
        {
            Assert.Equal(valid, new ValidationService(null).IsValidEmail(email));
        }

        private class ListPage : ContentPage
        {
        }

        private class DetailPage : ContentPage
        {
            public DetailPage()
            {
            }

            public DetailPage(int id)
            {
                Id = id;
            }

            public new int Id { get; }
        }

        [Fact]
        public void NavigationServiceBuildsThePageOfTheKeyWithItsParameter()
        {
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

            service.NavigateTo(AppPages.CommunityUserProfilePage, "not an id");
            Assert.Equal(0, Assert.IsType<DetailPage>(navigation.CurrentPage).Id);

            service.RemovePageBetween();
            Assert.Equal(new[] { typeof(ContentPage), typeof(ListPage), typeof(DetailPage) }, navigation.Navigation.NavigationStack.Select(p => p.GetType()));
            service.RemovePageBetween();
            service.RemovePageBetween();
            Assert.Equal(new[] { typeof(ContentPage), typeof(DetailPage) }, navigation.Navigation.NavigationStack.Select(p => p.GetType()));
        }
    }
}
