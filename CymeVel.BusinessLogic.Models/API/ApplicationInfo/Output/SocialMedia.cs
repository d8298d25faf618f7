using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output
{
    /// <summary>
    /// Footer of the home page: the rights text and the social media icons. The lower-case names
    /// bind to the JSON keys by their own names.
    /// </summary>
    [ExcludeFromCoverage]
    public class SocialMedia
    {
        public string text { get; set; }

        public IList<SocialMediaItem> items { get; set; }

        [ExcludeFromCoverage]
        public class SocialMediaItem
        {
            [JsonProperty(PropertyName = "imageUrl")]
            public string ImageUrl { get; set; }
        }
    }
}
