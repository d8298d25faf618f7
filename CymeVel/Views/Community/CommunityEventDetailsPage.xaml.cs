/*
 * Code-behind for a page that shows one community event: the constructor that takes a
 * CommunityEvent builds the XAML and then passes the event to the view model from
 * ViewModelLocator.EventDetails.
 */
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Community
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityEventDetailsPage : CustomPage
    {
        /// <summary>
        /// Builds only the XAML; this path passes no event to the view model.
        /// </summary>
        public CommunityEventDetailsPage()
        {
            InitializeComponent();
        }


        public CommunityEventDetailsPage(CommunityEvent communityEvent)
        {
            InitializeComponent();
            ViewModelLocator.EventDetails.OnParameterArrived(communityEvent);
        }
    }
}
