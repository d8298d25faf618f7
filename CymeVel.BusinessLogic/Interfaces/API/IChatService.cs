/*
 * Chat calls cover paged conversation lists, sending, message paging within a conversation, and
 * notifications. Most results are wrapped in SuccessFailResponse, while the plain conversation
 * lists return ApiListResponse directly.
 */
using System;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Chat.Input;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IChatService : IBaseAPIService
    {
        ApiListResponse<ApiChatConversationResponse> GetConversations(int skip, int take);

        /// <summary>
        /// conversationId is nullable, and toUsers names the recipients by Guid.
        /// </summary>
        SuccessFailResponse<ApiChatMessageResponse> SendMessage(Guid? conversationId, string message, List<Guid> toUsers);

        SuccessFailResponse<ApiChatConversationResponse> GetConversation(Guid conversationId);

        ApiListResponse<ApiChatConversationResponse> GetConversations(string searchPhrase, int skip, int take);

        SuccessFailResponse<Guid> GetConversationIdByUsers(ApiChatConversationByUsersRequest model);

        SuccessFailResponse<ApiChatNotificationResponse> GetNotifications();

        void MarkAsSeen(Guid conversationId);

        /// <summary>
        /// Pages from a message id rather than by skip: take sets the count, and getPrevious and
        /// lastMessageId are both optional.
        /// </summary>
        SuccessFailResponse<ApiListResponse<ApiChatMessageResponse>> GetMessages(Guid conversationId, int take, bool? getPrevious, Guid? lastMessageId);
    }
}
