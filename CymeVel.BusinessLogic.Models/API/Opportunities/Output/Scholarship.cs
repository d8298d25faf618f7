using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Opportunities.Output
{
    /// <summary>
    /// A scholarship program, listed with the same fields as any opportunity.
    /// </summary>
    [ExcludeFromCoverage]
    public class Scholarship : Opportunity
    {
    }
}
