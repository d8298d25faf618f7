/*
 * Wraps the community and profile endpoints, each method sending one request through the injected
 * network client and returning what it deserializes. Two URL families appear. The api2/mobile
 * calls page with skip and take and return UserList or SuccessFailResponse. The older
 * mobile/community calls return IList of UserOld and have separate count calls for paging.
 * Free-text input is URL-encoded, and SearchType is sent as its numeric value. The client is the
 * only state held.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class CommunityService : BaseAPIService, ICommunityService
    {
        /// <summary>
        /// Every request goes through this client. The service keeps no other state.
        /// </summary>
        private readonly INetworkClient networkClient;

        public CommunityService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        public IList<CommunityEvent> GetEvents()
        {
            // The events list and the custom events list differ only in the path segment.
            return networkClient.Get<IList<CommunityEvent>>($"{BaseUrl}/api2/mobile/community/events");
        }

        public IList<CommunityEvent> GetCustomEvents()
        {
            return networkClient.Get<IList<CommunityEvent>>($"{BaseUrl}/api2/mobile/community/events/custom");
        }

        /// <summary>
        /// Uses POST with all parameters in the query string and no body.
        /// </summary>
        public UserList SearchMyCommunity(int skip, int take, string query = "", SearchType searchType = SearchType.Name)
        {
            // The enum is cast to int, so its underlying number is sent rather than its name. The
            // default empty query still sends "openSearchText=" with no value instead of leaving
            // it out.
            return networkClient
                .Post<UserList>($"{BaseUrl}/api2/mobile/users/connected?openSearchText={WebUtility.UrlEncode(query)}&sort={(int)searchType}&skip={skip}&take={take}");
        }

        public IList<CommunityEntry> GetCommunityList()
        {
            return networkClient.Get<IList<CommunityEntry>>($"{BaseUrl}/mobile/community/list");
        }

        /// <summary>
        /// Advanced filters go in the JSON body, while the text, sort order and paging go in the
        /// query string.
        /// </summary>
        public UserList SearchUsers(int skip, int take, AdvSearchOptions options, string query = "", SearchType searchType = SearchType.Name)
        {
            return networkClient
                .Post<AdvSearchOptions, UserList>($"{BaseUrl}/api2/mobile/community/users/search?openSearchText={WebUtility.UrlEncode(query)}&sort={(int)searchType}&skip={skip}&take={take}", options);
        }

        public UserList GetUserSentInvitations(int skip, int take)
        {
            // Sent and received invitations use POST without a body, like the other paged UserList
            // calls.
            return networkClient
                .Post<UserList>($"{BaseUrl}/api2/mobile/community/users/invitations/sent?skip={skip}&take={take}");
        }

        public UserList GetUserReceivedInvitations(int skip, int take)
        {
            return networkClient
                .Post<UserList>($"{BaseUrl}/api2/mobile/community/users/invitations/received?skip={skip}&take={take}");
        }

        public SuccessFailResponse<ApiUpdatedUserResponse> Connect(ApiSendInvitationToUserRequest model)
        {
            // Connect alone sends a request model in the body. Disconnect, accept, reject and
            // remove pass only the int user id in the query.
            return networkClient.Post<ApiSendInvitationToUserRequest, SuccessFailResponse<ApiUpdatedUserResponse>>($"{BaseUrl}/api2/mobile/community/users/connect", model);
        }

        public SuccessFailResponse<ApiUpdatedUserResponse> Disconnect(int userId)
        {
            // For example, userId 42 posts to "users/disconnect?userId=42".
            return networkClient.Post<SuccessFailResponse<ApiUpdatedUserResponse>>($"{BaseUrl}/api2/mobile/community/users/disconnect?userId={userId}");
        }

        public SuccessFailResponse<ApiUpdatedUserResponse> AcceptInvitationFromUser(int userId)
        {
            return networkClient.Post<SuccessFailResponse<ApiUpdatedUserResponse>>($"{BaseUrl}/api2/mobile/community/users/invitations/accept?userId={userId}");
        }

        public SuccessFailResponse<ApiUpdatedUserResponse> RejectInvitationFromUser(int userId)
        {
            return networkClient.Post<SuccessFailResponse<ApiUpdatedUserResponse>>($"{BaseUrl}/api2/mobile/community/users/invitations/reject?userId={userId}");
        }

        public SuccessFailResponse<ApiUpdatedUserResponse> RemoveInvitationFromUser(int userId)
        {
            return networkClient.Post<SuccessFailResponse<ApiUpdatedUserResponse>>($"{BaseUrl}/api2/mobile/community/users/invitations/remove?userId={userId}");
        }

        public UserList GetUserConnections(int userId, int skip, int take)
        {
            // Here the user id is a path segment rather than a query value, and paging follows in
            // the query.
            return networkClient.Post<UserList>($"{BaseUrl}/api2/mobile/community/users/{userId}/connections?skip={skip}&take={take}");
        }

        public UserList GetUserMutualConnections(int userId, int skip, int take)
        {
            return networkClient.Post<UserList>($"{BaseUrl}/api2/mobile/community/users/{userId}/mutual-connections?skip={skip}&take={take}");
        }

        public UserList GetSuggestedUsers()
        {
            // Suggested users take no paging or search parameters.
            return networkClient.Get<UserList>($"{BaseUrl}/api2/mobile/community/suggestedUsers");
        }

        public UserList SearchChatUsers(string searchPhrase, int skip, int take)
        {
            // Unlike the other user searches, this one uses GET.
            return networkClient.Get<UserList>($"{BaseUrl}/api2/mobile/community/usersToChatWith?openSearchText={WebUtility.UrlEncode(searchPhrase)}&skip={skip}&take={take}");
        }

        /// <summary>
        /// Uses a GUID user id, unlike the int ids used by the other community calls.
        /// </summary>
        public SuccessFailResponse BlockUser(Guid userId)
        {
            // A GET carries the block action, and the Guid is written in its hyphenated form.
            return networkClient.Get<SuccessFailResponse>($"{BaseUrl}/api2/mobile/community/blockUser?userId={userId}");
        }

        /// <summary>
        /// A null result leaves the community opt-in answer unset.
        /// </summary>
        public bool? GetOptCommunity()
        {
            // The nullable result type lets the request yield null rather than forcing a true or
            // false.
            return networkClient.Get<bool?>($"{BaseUrl}/mobile/profile/opt-community");
        }

        public void UpdateOptCommunity(bool answer)
        {
            // The bool is formatted as True or False in the query string.
            networkClient.Post($"{BaseUrl}/mobile/profile/opt-community?answer={answer}");
        }

        /// <summary>
        /// The query parameter is appended only when non-empty, so an empty string returns all
        /// connected users.
        /// </summary>
        public IList<UserOld> GetConnectedUsersByQuery(int skip, int take, string query = "", SearchType searchType = SearchType.Name)
        {
            // These older endpoints name the sort parameter searchType instead of sort and list
            // take before skip.
            var url = $"{BaseUrl}/mobile/community/connected?take={take}&skip={skip}&searchType={(int)searchType}";
            if (!string.IsNullOrEmpty(query))
            {
                // WebUtility.UrlEncode turns spaces into plus signs, so the query "a b" appends
                // "&query=a+b". A null query is skipped the same way as an empty one.
                url = $"{url}&query={WebUtility.UrlEncode(query)}";
            }

            return networkClient.Get<IList<UserOld>>(url);
        }

        /// <summary>
        /// The count endpoint takes the query as its first parameter, hence "?" rather than
        /// "&amp;". It should use the same query as the matching list call.
        /// </summary>
        public int GetConnectedUsersByQueryCount(string query = "")
        {
            var url = $"{BaseUrl}/mobile/community/connected/count";
            if (!string.IsNullOrEmpty(query))
            {
                url = $"{url}?query={WebUtility.UrlEncode(query)}";
            }

            // The count is meant for paging through the list call. For example, a count of 45 with
            // take 20 means three list requests, with skip 0, 20 and 40.
            return networkClient.Get<int>(url);
        }

        public IList<UserOld> GetMutualConnectionsWithUser(int userId)
        {
            // The mutual-connections list is fetched whole, with no paging parameters.
            return networkClient.Get<IList<UserOld>>($"{BaseUrl}/mobile/community/mutual/{userId}");
        }

        public IList<UserOld> GetSharedUsersByGraduate(int skip, int take)
        {
            // Pairs with the graduate count call below, which applies no filter and so counts the
            // same set.
            return networkClient.Get<IList<UserOld>>($"{BaseUrl}/mobile/community/shared/graduate?take={take}&skip={skip}");
        }

        public int GetSharedUsersByGraduateCount()
        {
            return networkClient.Get<int>($"{BaseUrl}/mobile/community/shared/graduate/count");
        }

        public IList<UserOld> GetSharedUsersBySchool(int skip, int take)
        {
            // Pairs with the school count call below, in the same way as the graduate lists.
            return networkClient.Get<IList<UserOld>>($"{BaseUrl}/mobile/community/shared/school?take={take}&skip={skip}");
        }

        public int GetSharedUsersBySchoolCount()
        {
            return networkClient.Get<int>($"{BaseUrl}/mobile/community/shared/school/count");
        }

        public IList<UserOld> GetUserConnections(int userId)
        {
            // This overload GETs the whole list from the older path. The paged overload above
            // POSTs to the api2 path and returns a UserList.
            return networkClient.Get<IList<UserOld>>($"{BaseUrl}/mobile/community/user/{userId}/connections");
        }

        /// <summary>
        /// The same optional-query pattern as the connected-users search, applied to all users.
        /// </summary>
        public IList<UserOld> GetUsersByQuery(int skip, int take, string query = "", SearchType searchType = SearchType.Name)
        {
            var url = $"{BaseUrl}/mobile/community/search?take={take}&skip={skip}&searchType={(int)searchType}";
            if (!string.IsNullOrEmpty(query))
            {
                // The same encoding rule applies here: an empty or null query leaves the parameter
                // out and searches all users.
                url = $"{url}&query={WebUtility.UrlEncode(query)}";
            }

            return networkClient.Get<IList<UserOld>>(url);
        }

        /// <summary>
        /// The query is added with "?" because it is the only parameter.
        /// </summary>
        public int GetUsersByQueryCount(string query = "")
        {
            var url = $"{BaseUrl}/mobile/community/search/count";
            if (!string.IsNullOrEmpty(query))
            {
                // The count must be given the same query as GetUsersByQuery, or the totals won't
                // match the listed results.
                url = $"{url}?query={WebUtility.UrlEncode(query)}";
            }

            return networkClient.Get<int>(url);
        }
    }
}
