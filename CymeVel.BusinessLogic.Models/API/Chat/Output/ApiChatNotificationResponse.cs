/*
 * Pairs a list of conversation Guids with a count. Count is read from its own key rather than
 * derived from the list, so the two can differ.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Chat.Output
{
    [ExcludeFromCoverage]
    public class ApiChatNotificationResponse : BaseModel
    {
        [JsonProperty(PropertyName = "conversations")]
        public List<Guid> Conversations { get; set; }

        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }
    }
}
