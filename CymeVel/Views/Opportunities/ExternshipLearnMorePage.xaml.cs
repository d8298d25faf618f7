/*
 * Builds the externship detail page, disables its web view, and hands the chosen opportunity to
 * the shared learn-more view model once the XAML controls exist.
 */
using Plugin.Media;
using Plugin.Media.Abstractions;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.ViewModel;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Opportunities
{
    [ExcludeFromCoverage]
    public partial class ExternshipLearnMorePage
    {
        public ExternshipLearnMorePage(Opportunity opportunityElement)
        {
            InitializeComponent();
            webview.IsEnabled = false;
            ViewModelLocator.ExternshipsLearnMore.OnParameterArrived(opportunityElement);
        }
    }
}
