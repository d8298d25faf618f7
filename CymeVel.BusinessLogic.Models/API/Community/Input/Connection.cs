/*
 * Pairs the int id of another user with a connection flag; the flag is read from the key connected
 * although the property is named IsConnected.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Community.Input
{
    [ExcludeFromCoverage]
    public class Connection : BaseModel
    {
        [JsonProperty(PropertyName = "connectedId")]
        public int ConnectedId { get; set; }

        [JsonProperty(PropertyName = "connected")]
        public bool IsConnected { get; set; }
    }
}
