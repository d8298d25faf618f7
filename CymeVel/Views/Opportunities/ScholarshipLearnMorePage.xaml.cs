/*
 * Shows a scholarship's details by handing the passed opportunity to the learn-more view model.
 */
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Opportunities
{
    [ExcludeFromCoverage]
    public partial class ScholarshipLearnMorePage
    {
        public ScholarshipLearnMorePage(Opportunity opportunityElement)
        {
            InitializeComponent();
            ViewModelLocator.ScholarshipLearnMore.OnParameterArrived(opportunityElement);
        }
        
        private void Handle_Navigating(object sender, WebNavigatingEventArgs e)
        {
            Device.OpenUri(new System.Uri(e.Url));
            // Links open through the device's handler and the in-page load is cancelled, which
            // keeps the web view on its content.
            e.Cancel = true;
        }
    }
}
