/*
 * Summary of one chat conversation as JSON. It holds the conversation and user identifiers, a
 * user's display name and avatar, the most recent message with its id, sender and date, and flags
 * for connection, unread messages and blocking.
 */
using System;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Chat.Output
{
    [ExcludeFromCoverage]
    public class ApiChatConversationResponse : BaseModel
    {
        [JsonProperty(PropertyName = "objectId")]
        public Guid ObjectId { get; set; }

        [JsonProperty(PropertyName = "initUserId")]
        public Guid InitUserId { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// An int identifier kept alongside the Guid UserId. They are separate values, and nothing
        /// in this class keeps them consistent.
        /// </summary>
        [JsonProperty(PropertyName = "userIdNumber")]
        public int UserIdNumber { get; set; }

        [JsonProperty(PropertyName = "isConnected")]
        public bool IsConnected { get; set; }

        [JsonProperty(PropertyName = "avatar")]
        public string Avatar { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// LastMessageId is nullable but LastMessageDate is not. If the key is absent, a
        /// conversation without messages gets a null id but DateTime.MinValue as its date, and an
        /// explicit JSON null for the date fails deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "lastMessageId")]
        public Guid? LastMessageId { get; set; }

        [JsonProperty(PropertyName = "lastMessage")]
        public string LastMessage { get; set; }

        [JsonProperty(PropertyName = "lastMessageDate")]
        public DateTime LastMessageDate { get; set; }

        [JsonProperty(PropertyName = "lastMessageUserName")]
        public string LastMessageUserName { get; set; }

        [JsonProperty(PropertyName = "hasUnreadMessages")]
        public bool HasUnreadMessages { get; set; }

        [JsonProperty(PropertyName = "isBlocked")]
        public bool IsBlocked { get; set; }
    }
}
