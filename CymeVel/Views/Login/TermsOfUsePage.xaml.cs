/*
 * Code-behind for a page whose constructor only loads its XAML layout.
 */
using CymeVel.Common;
using CymeVel.Views.Base;

namespace CymeVel.Views.Login
{
    [ExcludeFromCoverage]
    public partial class TermsOfUsePage : CustomPage
    {
        public TermsOfUsePage()
        {
            InitializeComponent();
        }
    }
}
