/*
 * Opportunities screen. Each time it appears, it refreshes the winners and learn-more view models
 * through `ViewModelLocator`. The second constructor also refreshes them at once and passes the
 * name of the card to expand to the Opportunities view model. That constructor refreshes at
 * construction and again on appearing.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms;

namespace CymeVel.Views
{
    [ExcludeFromCoverage]
    public partial class OpportunitiesPage : CustomPage
    {
        public OpportunitiesPage()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The winners and learn-more view models are refreshed before expandCardName reaches the
        /// Opportunities view model.
        /// </summary>
        public OpportunitiesPage(string expandCardName)
        {
            InitializeComponent();
            ViewModelLocator.RefreshWinners();
            ViewModelLocator.RefreshLearnMore();
            ViewModelLocator.Opportunities.OnParameterArrived(expandCardName);
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.RefreshWinners();
            ViewModelLocator.RefreshLearnMore();
        }
    }
}
