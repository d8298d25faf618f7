/*
 * Wraps the chat endpoints under the api2/mobile/chat path. Each method builds a single URL, sends
 * one GET or POST through the injected network client and returns the deserialized result
 * unchanged. The only state is that client, so the methods can be called in any order and share
 * whatever credential the client currently holds.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Chat.Input;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class ChatService : BaseAPIService, IChatService
    {
        /// <summary>
        /// Every chat request goes through this client. The service keeps no other state.
        /// </summary>
        private readonly INetworkClient networkClient;

        public ChatService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }
        
        /// <summary>
        /// Skip and take go into the query as plain integers; for example, skip 20 and take 10 give
        /// "skip=20&amp;take=10".
        /// </summary>
        public ApiListResponse<ApiChatConversationResponse> GetConversations(int skip, int take)
        {
            return networkClient.Get<ApiListResponse<ApiChatConversationResponse>>($"{BaseUrl}/api2/mobile/chat/conversations?skip={skip}&take={take}");
        }
        
        /// <summary>
        /// A known conversation id posts to that conversation. Without one, an initial message is
        /// sent to the listed users instead.
        /// </summary>
        public SuccessFailResponse<ApiChatMessageResponse> SendMessage(Guid? conversationId, string message, List<Guid> toUsers)
        {
            // One request model serves both endpoints, so ToUsers is sent even when a conversation
            // id is given.
            var requestModel = new ApiChatSendMessageRequest { Message = message, ToUsers = toUsers };
            if (conversationId.HasValue)
            {
                // The nullable Guid formats as its value in the hyphenated form, because HasValue
                // was checked just above.
                return networkClient.Post<ApiChatSendMessageRequest, SuccessFailResponse<ApiChatMessageResponse>>($"{BaseUrl}/api2/mobile/chat/conversation/{conversationId}/send", requestModel);
            }
            return networkClient.Post<ApiChatSendMessageRequest, SuccessFailResponse<ApiChatMessageResponse>>($"{BaseUrl}/api2/mobile/chat/sendInitMessage", requestModel);
        }

        public SuccessFailResponse<ApiChatConversationResponse> GetConversation(Guid conversationId)
        {
            return networkClient.Get<SuccessFailResponse<ApiChatConversationResponse>>($"{BaseUrl}/api2/mobile/chat/conversation/{conversationId}");
        }

        public ApiListResponse<ApiChatConversationResponse> GetConversations(string searchPhrase, int skip, int take)
        {
            // The search phrase is URL-encoded so that spaces or ampersands in it can't split the
            // query string. The integer paging values need no encoding.
            return networkClient.Get<ApiListResponse<ApiChatConversationResponse>>($"{BaseUrl}/api2/mobile/chat/conversations/search?searchPhrase={WebUtility.UrlEncode(searchPhrase)}&skip={skip}&take={take}");
        }

        public SuccessFailResponse<Guid> GetConversationIdByUsers(ApiChatConversationByUsersRequest model)
        {
            // Unlike the other lookups, the user set travels in a POST body rather than in the
            // URL, and the reply wraps only the conversation's Guid.
            return networkClient.Post<ApiChatConversationByUsersRequest, SuccessFailResponse<Guid>>($"{BaseUrl}/api2/mobile/chat/conversation/getIdByUsers", model);
        }

        public SuccessFailResponse<ApiChatNotificationResponse> GetNotifications()
        {
            return networkClient.Get<SuccessFailResponse<ApiChatNotificationResponse>>($"{BaseUrl}/api2/mobile/chat/notifications");
        }

        /// <summary>
        /// A GET with side effects; the response body is ignored.
        /// </summary>
        public void MarkAsSeen(Guid conversationId)
        {
            networkClient.Get($"{BaseUrl}/api2/mobile/chat/conversation/{conversationId}/markAsSeen");
        }

        /// <summary>
        /// Null getPrevious or lastMessageId are formatted as empty query values.
        /// </summary>
        public SuccessFailResponse<ApiListResponse<ApiChatMessageResponse>> GetMessages(Guid conversationId, int take, bool? getPrevious, Guid? lastMessageId)
        {
            // A nullable bool formats as "True" or "False" when set. For example, take 20 with
            // getPrevious true gives "take=20&getPrevious=True&lastMessageId=" followed by the
            // Guid.
            return networkClient.Get<SuccessFailResponse<ApiListResponse<ApiChatMessageResponse>>>($"{BaseUrl}/api2/mobile/chat/conversation/{conversationId}/messages?take={take}&getPrevious={getPrevious}&lastMessageId={lastMessageId}");
        }
    }
}
