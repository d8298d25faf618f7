using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Opportunities.Output
{
    /// <summary>
    /// Details of one scholarship program.
    /// </summary>
    [ExcludeFromCoverage]
    public class ScholarshipLearnMore : LearnMore
    {
    }
}
