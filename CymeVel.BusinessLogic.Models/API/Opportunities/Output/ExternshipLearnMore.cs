using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Opportunities.Output
{
    /// <summary>
    /// Details of one externship program.
    /// </summary>
    [ExcludeFromCoverage]
    public class ExternshipLearnMore : LearnMore
    {
    }
}
