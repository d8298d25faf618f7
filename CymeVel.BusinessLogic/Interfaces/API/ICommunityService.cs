/*
 * Community calls come in two styles. Newer ones page with skip and take and return UserList or
 * SuccessFailResponse. Older ones return an IList of UserOld, with a separate count method for
 * each query. The search methods default to an empty query and SearchType.Name.
 */
using System;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface ICommunityService : IBaseAPIService
    {
        IList<CommunityEvent> GetEvents();

        IList<CommunityEvent> GetCustomEvents();

        UserList SearchMyCommunity(int skip, int take, string query = "", SearchType searchType = SearchType.Name);

        IList<CommunityEntry> GetCommunityList();

        /// <summary>
        /// AdvSearchOptions carries the advanced filters, while query and searchType keep the same
        /// defaults as in SearchMyCommunity.
        /// </summary>
        UserList SearchUsers(int skip, int take, AdvSearchOptions options, string query = "", SearchType searchType = SearchType.Name);

        UserList GetUserSentInvitations(int skip, int take);

        UserList GetUserReceivedInvitations(int skip, int take);

        /// <summary>
        /// Connect and each invitation action return the updated user wrapped in
        /// SuccessFailResponse.
        /// </summary>
        SuccessFailResponse<ApiUpdatedUserResponse> Connect(ApiSendInvitationToUserRequest model);

        SuccessFailResponse<ApiUpdatedUserResponse> Disconnect(int userId);

        SuccessFailResponse<ApiUpdatedUserResponse> AcceptInvitationFromUser(int userId);

        SuccessFailResponse<ApiUpdatedUserResponse> RejectInvitationFromUser(int userId);

        SuccessFailResponse<ApiUpdatedUserResponse> RemoveInvitationFromUser(int userId);

        UserList GetUserConnections(int userId, int skip, int take);

        UserList GetUserMutualConnections(int userId, int skip, int take);

        UserList GetSuggestedUsers();

        UserList SearchChatUsers(string searchPhrase, int skip, int take);

        /// <summary>
        /// Unlike the int-based user actions, blocking takes a Guid user id.
        /// </summary>
        SuccessFailResponse BlockUser(Guid userId);

        /// <summary>
        /// The result is nullable, so a missing answer differs from a false opt-in;
        /// UpdateOptCommunity accepts only true or false.
        /// </summary>
        bool? GetOptCommunity();

        void UpdateOptCommunity(bool answer);

        IList<UserOld> GetConnectedUsersByQuery(int skip, int take, string query = "", SearchType searchType = SearchType.Name);

        /// <summary>
        /// Each count pairs with the list method of the same name and gives the total used for
        /// paging with skip and take.
        /// </summary>
        int GetConnectedUsersByQueryCount(string query = "");

        IList<UserOld> GetMutualConnectionsWithUser(int userId);

        IList<UserOld> GetSharedUsersByGraduate(int skip, int take);

        int GetSharedUsersByGraduateCount();

        IList<UserOld> GetSharedUsersBySchool(int skip, int take);

        int GetSharedUsersBySchoolCount();

        IList<UserOld> GetUserConnections(int userId);

        IList<UserOld> GetUsersByQuery(int skip, int take, string query = "", SearchType searchType = SearchType.Name);

        int GetUsersByQueryCount(string query = "");
    }
}
