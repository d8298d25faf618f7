/*
 * Code-behind for a page that derives from CustomPage and adds no behaviour of its own.
 */
using CymeVel.Common;
using CymeVel.Views.Base;

namespace CymeVel.Views.Chat
{
    [ExcludeFromCoverage]
    public partial class UserSearchPage : CustomPage
    {
        public UserSearchPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
