using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Opportunities.Output
{
    /// <summary>
    /// One scholarship award recipient; the winners page groups recipients by SchoolName.
    /// </summary>
    [ExcludeFromCoverage]
    public class ScholarshipRecipient : BaseModel
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "schoolName")]
        public string SchoolName { get; set; }

        [JsonProperty(PropertyName = "imageUrl")]
        public string ImageUrl { get; set; }
    }
}
