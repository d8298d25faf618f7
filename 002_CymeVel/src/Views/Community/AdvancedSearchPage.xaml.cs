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

            // The handler is empty and is never unsubscribed, so the locator's view model keeps
            // this page referenced.
            ViewModelLocator.AdvancedSearch.PropertyChanged += AdvancedSearch_PropertyChanged;
        }

        void AdvancedSearch_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
