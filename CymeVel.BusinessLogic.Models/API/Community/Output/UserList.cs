/*
 * A list of users with a total. TotalCount is read from the key count and is independent of
 * Users.Count, so the two can differ.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Community.Output
{
    [ExcludeFromCoverage]
    public class UserList
    {
        [JsonProperty(PropertyName = "count")]
        public int TotalCount { get; set; }

        [JsonProperty(PropertyName = "users")]
        public List<User> Users { get; set; }
    }
}
