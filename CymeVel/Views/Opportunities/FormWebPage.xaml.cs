/*
 * Hosts a web form whose address is built from the account service's base URL with the network
 * client's token in the query string. While the page is shown, Android resizes the window for the
 * soft keyboard, and it switches back to panning when the page leaves. Navigation events go to the
 * shared form view model. That view model also learns whether the page was opened from the main
 * page, and it is told to show the web view once the form's basic-info step loads.
 */
using Microsoft.AppCenter.Analytics;
using Plugin.Media;
using Plugin.Media.Abstractions;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.NetworkingService.Interfaces;
using CymeVel.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using GalaSoft.MvvmLight.Ioc;
using System;

namespace CymeVel.Views.Opportunities
{
    [ExcludeFromCoverage]
    public partial class FormWebPage
    {
        public FormWebPage()
        {
            InitializeComponent();
            webview.Url = GetScholarshipUrl();
        }

        public FormWebPage(bool fromMainPage)
        {
            InitializeComponent();
            webview.Url = GetScholarshipUrl();
            ViewModelLocator.FormWeb.FromMainPage = fromMainPage;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Resize keeps form fields above the keyboard; the setting is app-wide, so
            // OnDisappearing must restore Pan.
            Xamarin.Forms.Application.Current.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Xamarin.Forms.Application.Current.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Pan);
        }

        private void Handle_GoBackRequested(object sender, EventArgs e)
        {
        }

        private void Handle_GoForwardRequested(object sender, EventArgs e)
        {
        }
        
        private void Handle_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // This is a substring check, so any URL that contains this fragment, even with a
            // prefix or extra text, counts as the form being ready.
            if (e.Url.Contains("scholarship?isFromMobile=True#!basicInfo"))
            {
                ViewModelLocator.FormWeb.WebViewVisibility = true;
            }
        }

        private void Handle_Navigating(object sender, WebNavigatingEventArgs e)
        {
            try
            {
                ViewModelLocator.FormWeb.Navigate(e.Url);
            }
            catch (Exception) { }
        }

        private string GetScholarshipUrl()
        {
            var service = SimpleIoc.Default.GetInstance<IAccountService>();
            var network = SimpleIoc.Default.GetInstance<INetworkClient>();
            return $"{service.BaseUrl}/scholarshipmobile?token={network.Token}";
        }
    }
}
