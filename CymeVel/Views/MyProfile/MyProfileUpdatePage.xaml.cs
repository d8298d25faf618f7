using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.MyProfile
{
    [ExcludeFromCoverage]
    public partial class MyProfileUpdatePage
    {
        bool updateInProgress;

        public MyProfileUpdatePage()
        {
            // The view model is refreshed before InitializeComponent so that bindings attach to
            // the new instance and not to stale state.
            ViewModelLocator.RefreshMyProfileUpdate();

            InitializeComponent();
        }

        private void Mail_Focused(object sender, FocusEventArgs e)
        {
            ViewModelLocator.MyProfileUpdate.ShowEmailChangeWarning();
        }

        private void Save_Tapped(object sender, System.EventArgs e)
        {
            if (!updateInProgress)
            {
                updateInProgress = true; //Secret weapon to prevent spamming the update button. Unlike time delays, this method 
                //guarantees that the update process resolved before setting the var back to false
                ViewModelLocator.MyProfileUpdate.Save().ContinueWith((result) =>
                {
                    // This runs even when Save faults, so the button is never locked for good. The
                    // flag is not synchronised, which is acceptable because taps only happen on
                    // the UI thread.
                    updateInProgress = false;
                });
            }
        }
    }
}
