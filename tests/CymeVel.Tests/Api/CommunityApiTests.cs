using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.BusinessLogic.Models.Enums;
using Xunit;

namespace CymeVel.Tests.Api
{
    [Collection(ApiFixture.Collection)]
    public class CommunityApiTests : IClassFixture<ApiFixture>
    {
        private readonly ApiFixture api;

        public CommunityApiTests(ApiFixture api)
        {
            this.api = api;
        }

        [Fact]
        public void Invitation_Accepted_ConnectsBothMembers()
        {
            var anna = new CommunityService(api.SignIn("anna@cymevel.test"));
            var david = new CommunityService(api.SignIn("david@cymevel.test"));
            var suggested = anna.GetSuggestedUsers().Users.Single();
            Assert.Equal("David", suggested.FirstName);

            var sent = anna.Connect(new ApiSendInvitationToUserRequest { UserId = suggested.UserId, InvitationText = "Hi" });
            Assert.Equal(InvitationStatus.Pending, sent.Data.InvitationStatus);
            Assert.Equal("Anna", david.GetUserReceivedInvitations(0, 5).Users.Single().FirstName);

            var accepted = david.AcceptInvitationFromUser(1);
            Assert.True(accepted.Data.IsConnected);
            Assert.Empty(david.GetUserReceivedInvitations(0, 5).Users);
            Assert.Equal(new[] { "Ben", "David" }, anna.SearchMyCommunity(0, 10).Users.Select(u => u.FirstName));
            Assert.Equal(new[] { "Ben" }, anna.GetUserMutualConnections(4, 0, 10).Users.Select(u => u.FirstName));
            Assert.Equal(2, anna.GetConnectedUsersByQueryCount());

            Assert.True(anna.BlockUser(Guid.Parse("6f1c2b9e-1d2a-4c1e-9b7a-0a1b2c3d4e02")).IsSuccess);
            Assert.Equal(new[] { "David" }, anna.SearchMyCommunity(0, 10).Users.Select(u => u.FirstName));
        }
    }

    [Collection(ApiFixture.Collection)]
    public class ChatApiTests : IClassFixture<ApiFixture>
    {
        private static readonly Guid Ben = Guid.Parse("6f1c2b9e-1d2a-4c1e-9b7a-0a1b2c3d4e02");

        private readonly ApiFixture api;

        public ChatApiTests(ApiFixture api)
        {
            this.api = api;
        }

        [Fact]
        public async Task Message_ReachesTheRecipientThroughTheHubAndIsUnreadUntilSeen()
        {
            var received = new TaskCompletionSource<ApiChatMessageResponse>();
            EventHandler<ApiChatMessageResponse> handler = (sender, message) => received.TrySetResult(message);
            ChatHubService.Message += handler;
            try
            {
                var benHub = new ChatHubService();
                var ben = new ChatService(api.SignIn("ben@cymevel.test", benHub));
                var anna = new ChatService(api.SignIn("anna@cymevel.test"));
                await Task.Delay(2000);

                var sent = anna.SendMessage(null, "Hello Ben", new List<Guid> { Ben });
                Assert.True(sent.IsSuccess);
                var pushed = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
                Assert.Equal("Hello Ben", pushed.Message);
                benHub.Disconnect();

                var conversationId = sent.Data.ConversationId.Value;
                Assert.Equal(new[] { conversationId }, ben.GetNotifications().Data.Conversations);
                Assert.Equal("Anna Smith", ben.GetConversations(0, 10).Items.Single().Name);
                Assert.Equal(conversationId, anna.GetConversationIdByUsers(new() { Users = new List<Guid> { Ben } }).Data);
                var reply = ben.SendMessage(conversationId, "Hi Anna", null);
                var page = ben.GetMessages(conversationId, 1, true, reply.Data.ObjectId).Data;
                Assert.Equal(2, page.TotalCount);
                Assert.Equal("Hello Ben", page.Items.Single().Message);
                ben.MarkAsSeen(conversationId);
                Assert.Equal(0, ben.GetNotifications().Data.Count);
                Assert.Equal(1, anna.GetNotifications().Data.Count);
            }
            finally
            {
                ChatHubService.Message -= handler;
            }
        }
    }
}
