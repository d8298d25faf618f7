using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output
{
    /// <summary>
    /// A contributor who presents modules and podcasts. AvatarUrl must be absolute, since the card
    /// builds a Uri from it.
    /// </summary>
    [ExcludeFromCoverage]
    public class Presenter : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "certification")]
        public string Certification { get; set; }

        [JsonProperty(PropertyName = "avatarUrl")]
        public string AvatarUrl { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
    }
}
