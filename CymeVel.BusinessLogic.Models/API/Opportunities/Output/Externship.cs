using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Opportunities.Output
{
    /// <summary>
    /// An externship program, listed with the same fields as any opportunity.
    /// </summary>
    [ExcludeFromCoverage]
    public class Externship : Opportunity
    {
    }
}
