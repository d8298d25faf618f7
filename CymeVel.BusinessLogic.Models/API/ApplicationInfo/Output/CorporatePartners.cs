/*
 * Carries one string that Json.NET binds to a key written as a site address; the property name has
 * no effect on the JSON shape.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output
{
    [ExcludeFromCoverage]
    public class CorporatePartners : BaseModel
    {
        [JsonProperty(PropertyName = "http://zukureview.com")]
        public string Zuku { get; set; }
    }
}
