using CymeVel.Common;

namespace CymeVel.Views.Main
{
    /// <summary>
    /// The what's new row's card: a home card whose Logo is set, shown beside the title.
    /// </summary>
    [ExcludeFromCoverage]
    public class WhatsNewCardView : MainPageCardView
    {
    }
}
