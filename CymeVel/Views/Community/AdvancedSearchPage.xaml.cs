using System.ComponentModel;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Community
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedSearchPage
    {
        public AdvancedSearchPage()
        {
            InitializeComponent();

            // The handler is empty; it is let go while the page is off screen, so the locator's
            // view model does not keep a closed page referenced.
            ViewModelLocator.AdvancedSearch.PropertyChanged += AdvancedSearch_PropertyChanged;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.AdvancedSearch.PropertyChanged -= AdvancedSearch_PropertyChanged;
            ViewModelLocator.AdvancedSearch.PropertyChanged += AdvancedSearch_PropertyChanged;
        }

        protected override void OnDisappearing()
        {
            ViewModelLocator.AdvancedSearch.PropertyChanged -= AdvancedSearch_PropertyChanged;
            base.OnDisappearing();
        }

        void AdvancedSearch_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
