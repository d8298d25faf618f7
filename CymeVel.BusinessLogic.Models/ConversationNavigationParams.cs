/*
 * Carries recipient ids plus an optional conversation id, name and message id. The one-argument
 * constructor forwards to the full one with every optional value null.
 */
using System;
using System.Collections.Generic;

namespace CymeVel.BusinessLogic.Models
{
    public class ConversationNavigationParams
    {
        public Guid? ConversationId { get; set; }

        public List<Guid> ToUsers { get; set; }

        public string NewConversationName { get; set; }

        public Guid? MessageId { get; set; }

        public ConversationNavigationParams(List<Guid> toUsers) : this(toUsers, null)
        {
        }

        /// <summary>
        /// userName is stored as NewConversationName, and lastMessageId as MessageId.
        /// </summary>
        public ConversationNavigationParams(List<Guid> toUsers, Guid? conversationId = null, string userName = null, Guid? lastMessageId = null)
        {
            this.ToUsers = toUsers;
            this.ConversationId = conversationId;
            this.NewConversationName = userName;
            this.MessageId = lastMessageId;
        }
    }
}
