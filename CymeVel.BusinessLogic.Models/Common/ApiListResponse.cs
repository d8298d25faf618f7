using Newtonsoft.Json;
using System.Collections.Generic;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.Common
{
    /// <summary>
    /// Represents an API object which contains a list of items
    /// </summary>
    [ExcludeFromCoverage]
    public class ApiListResponse<T>
    {
        /// <summary>
        /// The total count of items
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int TotalCount { get; set; }

        /// <summary>
        /// The list of items
        /// </summary>
        [JsonProperty(PropertyName = "items")]
        public List<T> Items { get; set; }
    }
}
