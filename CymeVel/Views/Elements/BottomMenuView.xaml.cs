/*
 * A content view with no behaviour of its own; its constructor only loads the layout defined in
 * XAML.
 */
using CymeVel.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomMenuView : ContentView
    {
        public BottomMenuView()
        {
            InitializeComponent();
        }
    }
}
