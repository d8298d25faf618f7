using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Dictionary.Output
{
    /// <summary>
    /// All interests to choose from, with the most a user may pick.
    /// </summary>
    [ExcludeFromCoverage]
    public class Interests : BaseModel
    {
        [JsonProperty(PropertyName = "collection")]
        public IList<Interest> Collection { get; set; }

        [JsonProperty(PropertyName = "maximum")]
        public int Maximum { get; set; }
    }
}
