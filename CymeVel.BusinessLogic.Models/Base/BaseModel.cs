using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.Base
{
    /// <summary>
    /// Describes the Base Model that should be implemented by each model for validation purposes
    /// </summary>
    [ExcludeFromCoverage]
    public abstract class BaseModel
    {
    }
}
