using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;

namespace CymeVel.Views.Menu
{
    [ExcludeFromCoverage]
    public partial class MenuPage : CustomPage
    {
        public MenuPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The profile shown at the top is loaded each time the menu opens.
            ViewModelLocator.Menu.LoadData();
        }
    }
}
