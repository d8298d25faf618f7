using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Courses.Output
{
    /// <summary>
    /// A financial status the suggested-course search can filter on. The name is also the value sent back in the search.
    /// </summary>
    [ExcludeFromCoverage]
    public class FinancialStatus : BaseModel
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
