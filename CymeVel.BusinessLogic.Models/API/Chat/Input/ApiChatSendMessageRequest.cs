/*
 * Request body with message text and the Guids of the recipient users. ToUsers starts null and is
 * written as JSON null if it is never assigned.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;

namespace CymeVel.BusinessLogic.Models.API.Chat.Input
{
    public class ApiChatSendMessageRequest : BaseModel
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "toUsers")]
        public List<Guid> ToUsers { get; set; }
    }
}
