/*
 * One chat message as JSON: message and conversation ids, send time, the sender's name, id and
 * avatar, and the text.
 */
using System;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Chat.Output
{
    [ExcludeFromCoverage]
    public class ApiChatMessageResponse : BaseModel
    {
        /// <summary>
        /// ObjectId, ConversationId and FromUserId are nullable, so the payload may send null for
        /// them. SendDate is a plain DateTime, so an explicit null there fails to deserialize.
        /// </summary>
        [JsonProperty(PropertyName = "objectId")]
        public Guid? ObjectId { get; set; }

        [JsonProperty(PropertyName = "conversationId")]
        public Guid? ConversationId { get; set; }

        [JsonProperty(PropertyName = "sendDate")]
        public DateTime SendDate { get; set; }

        [JsonProperty(PropertyName = "fromUser")]
        public string FromUser { get; set; }

        [JsonProperty(PropertyName = "fromUserId")]
        public Guid? FromUserId { get; set; }

        [JsonProperty(PropertyName = "avatar")]
        public string Avatar { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
