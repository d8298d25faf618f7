using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Dictionary.Output
{
    /// <summary>
    /// All organizations to choose from, with the most a user may pick.
    /// </summary>
    [ExcludeFromCoverage]
    public class Affiliations : BaseModel
    {
        [JsonProperty(PropertyName = "collection")]
        public IList<Affiliation> Collection { get; set; }

        [JsonProperty(PropertyName = "maximum")]
        public int Maximum { get; set; }
    }
}
