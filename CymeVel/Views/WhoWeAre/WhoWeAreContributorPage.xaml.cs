/*
 * Shows one contributor: the `Presenter` passed to the constructor is handed to the shared
 * `WhoWeAreContributor` view model once the XAML has loaded.
 */
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.Common;
using CymeVel.Services.Implementations;
using CymeVel.ViewModel;
using CymeVel.Views.Base;

namespace CymeVel.Views.WhoWeAre
{
    [ExcludeFromCoverage]
    public partial class WhoWeAreContributorPage : CustomPage
    {
        public WhoWeAreContributorPage(Presenter contributor)
        {
            InitializeComponent();
            ViewModelLocator.WhoWeAreContributor.OnParameterArrived(contributor);
        }
    }
}
