/*
 * Code-behind that only loads the XAML layout and adds no members.
 */
using CymeVel.Common;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class MenuBarBackAndSortView
    {
        public MenuBarBackAndSortView()
        {
            InitializeComponent();
        }
    }
}
