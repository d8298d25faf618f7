using Newtonsoft.Json;
using System;

namespace CymeVel.BusinessLogic.Models.Common
{
    /// <summary>
    /// Represents the guid name model
    /// </summary>
    public class GuidNameModel
    {
        /// <summary>
        /// The unique identifier
        /// </summary>
        [JsonProperty(PropertyName = "guid")]
        public Guid Guid { get; set; }

        /// <summary>
        /// The name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public GuidNameModel()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="guid">The value being passed to Guid</param>
        /// <param name="name">The value being passed to Name</param>
        public GuidNameModel(Guid guid, string name)
        {
            // No checks are made here. An empty Guid or a null name is stored as given.
            Guid = guid;
            Name = name;
        }
    }
}
