/*
 * Refreshes the shared contact-us view model before InitializeComponent runs, so the XAML is built
 * after that refresh.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Contact
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage
    {
        public ContactUsPage()
        {
            ViewModelLocator.RefreshContactUs();
            InitializeComponent();
        }
    }
}
