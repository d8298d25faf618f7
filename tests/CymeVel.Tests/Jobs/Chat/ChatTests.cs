/*
 * Runs the chat features end to end. Each test prepares the server's Store directly, acts on
 * anna's screen through PhoneTest's tap, type and pick helpers, and checks both the screen text
 * and what the server or ben's ChatService reports. Ben writes over HTTP from a second signed-in
 * client, and his messages reach anna's app through her hub, so tests wait for them with Until.
 * The constructor puts the store back to a known state before signing in, so the tests do not
 * depend on the order they run in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CymeVel.Api;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.Common;
using CymeVel.Host;
using CymeVel.Tests.Host;
using CymeVel.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CymeVel.Tests.Jobs.Chat
{
    /// <summary>
    /// The inbox, a conversation and starting a chat, as anna uses them on the phone while ben writes
    /// to her from his own (through stubs/Api). Each test starts the app anew and signs anna in; the
    /// clock steps a second per command, past the app's debouncer.
    /// </summary>
    public class ChatTests : PhoneTest
    {
        /// <summary>
        /// Ben's own client, which writes as him through the API.
        /// </summary>
        private readonly ChatService ben;
        /// <summary>
        /// Anna's Guid addresses a new conversation to her in SendMessage. The int ids below are
        /// how the store's records name members.
        /// </summary>
        private readonly Guid anna;
        private readonly int annaId;
        private readonly int benId;

        public ChatTests(AppFixture app) : base(app)
        {
            ben = Member("ben@cymevel.test");
            anna = Server.UserByMail("anna@cymevel.test").Guid;
            annaId = Server.UserByMail("anna@cymevel.test").Id;
            benId = Server.UserByMail("ben@cymevel.test").Id;
            // Every test starts from the seeded members: anna and ben connected, no conversations.
            Server.Conversations.Clear();
            Server.Blocks.Clear();
            // One test clears ben's avatar, so each test sets it again.
            Server.UserByMail("ben@cymevel.test").Avatar = "/images/ben.png";
            // Adds the pair only when it is missing, so the connection list never holds the same
            // pair twice.
            if (!Server.AreConnected(annaId, benId))
            {
                Server.Connections.Add(new[] { annaId, benId });
            }
            SignIn();
            // Ben's live messages reach the app only once anna's hub is connected.
            WaitForHub();
        }

        [Fact]
        public void Inbox_ListsConversationsWithUnseenCount_PagesSearchesAndBlocks()
        {
            // Eleven conversations, one more than a page, each with a note from ben.
            for (int i = 1; i <= 11; i++)
            {
                var conversation = new ConversationRec { Id = Guid.NewGuid(), Users = new List<int> { annaId, benId } };
                // The dates are i minutes ahead, so Note 11 is the newest and Note 1 the oldest.
                conversation.Messages.Add(new MessageRec { Id = Guid.NewGuid(), From = benId, Text = $"Note {i}", Date = DateTime.UtcNow.AddMinutes(i) });
                Server.Conversations.Add(conversation);
            }

            var inbox = OpenInbox();
            Assert.Contains("button (Inbox (11))", inbox);
            Assert.Contains("Ben Jones: Note 11", inbox);
            // The newline keeps Note 10 and Note 11 from matching. Note 1 is the eleventh
            // conversation, so it appears only after Load more.
            Assert.DoesNotContain("Note 1\n", inbox);
            Assert.Contains("Note 1\n", Tap("button (Load more)"));

            Type("entry \"Search\"", "Note 3");
            var found = Tap("button (Search)");
            Assert.Contains("Results for: Note 3", found);
            Assert.Single(Regex.Matches(found, "<ConversationListItem>"));
            // Clearing the search shows the first page again, which holds ten of the eleven
            // conversations.
            Assert.Equal(10, Regex.Matches(Tap("button (Clear)"), "<ConversationListItem>").Count);

            Assert.Contains("want block Ben Jones?", Tap("button (Block)"));
            // Accepts the confirmation dialog.
            phone.Execute("ok");
            Assert.True(Server.IsBlocked(annaId, benId));
            Assert.Contains("Connected Members: 0", Tap("button (My Community)"));
        }

        [Fact]
        public void Conversation_ShowsMessages_SendsOnlyText_AndBenWritingArrivesLive()
        {
            // A null conversation id starts a new conversation with anna, and the reply carries
            // its id.
            var conversation = ben.SendMessage(null, "Hi Anna", new List<Guid> { anna }).Data.ConversationId.Value;
            OpenInbox();
            Assert.Contains("Hi Anna", Tap("<ConversationListItem>", "Ben Jones"));

            Type("editor \"Message\"", "Hi Ben");
            Tap("button (Send)");
            // The editor is empty after the first send, so this second tap must raise no dialog
            // and add no message. The server check below confirms that.
            Assert.DoesNotContain("-- dialog", Tap("button (Send)"));
            var messages = ben.GetMessages(conversation, 20, true, null).Data.Items.Select(m => m.Message);
            Assert.Equal(new[] { "Hi Anna", "Hi Ben" }, messages);

            ben.SendMessage(conversation, "Live from Ben", null);
            Assert.Contains("Live from Ben", Until("Live from Ben"));
            // The test expects a message that arrives in the open conversation to leave anna with
            // no notification.
            Assert.Equal(0, Member("anna@cymevel.test").GetNotifications().Data.Count);
        }

        [Fact]
        public void NewMessage_FindsBenByText_StartsTheConversation_AndFindsItAgain()
        {
            // Ben has no photo.
            Server.UserByMail("ben@cymevel.test").Avatar = null;
            OpenInbox();
            Tap("button (New message)");
            Type("entry \"Search\"", "ben");
            Tap("button (Search)");
            // Searched again, the list lets its rows go and fills anew.
            Assert.DoesNotContain("!!", Tap("button (Search)"));

            // Tapping a search result opens the conversation with that member.
            Assert.Contains("== CommunityConversationPage - Ben Jones", Tap("<UserSearchListItem>", "Ben Jones"));
            Type("editor \"Message\"", "Hello Ben");
            Tap("button (Send)");
            Assert.Equal("Hello Ben", ben.GetConversations(0, 10).Items.Single().LastMessage);

            phone.Execute("back");
            // Opening ben again shows the earlier message, and the server still holds one
            // conversation, so no second one was started.
            Assert.Contains("Hello Ben", Tap("<UserSearchListItem>", "Ben Jones"));
            Assert.Single(Server.Conversations);
            phone.Execute("back");
            var inbox = phone.Execute("back");
            Assert.Contains("<ConversationListItem> Ben Jones", inbox);
            Assert.DoesNotContain("!!", inbox);
        }

        [Theory]
        [InlineData(null, 6)]
        [InlineData("Message 3", 3)]
        public void Conversation_OpensAtTheLatestPageOrTheMessageFound_ThenLoadsTheRestInOrder(string search, int first)
        {
            // Builds 25 messages in one conversation, Message 1 to Message 25, oldest first.
            var conversation = ben.SendMessage(null, "Message 1", new List<Guid> { anna }).Data.ConversationId.Value;
            for (int i = 2; i <= 25; i++)
            {
                ben.SendMessage(conversation, $"Message {i}", null);
            }
            OpenInbox();
            if (search != null)
            {
                Type("entry \"Search\"", search);
                Tap("button (Search)");
            }

            var opened = Tap("<ConversationListItem>", "Ben Jones");
            // Without a search, the conversation opens at the latest page: Message 6 is shown and
            // Message 5 is not. With the search, it opens at Message 3. The newline stops "Message
            // 1" from matching Message 10 to 19.
            Assert.Contains($"Message {first}\n", opened);
            Assert.DoesNotContain($"Message {first - 1}\n", opened);
            // Waits for the older and then the newer pages to load.
            Until("Message 1\n");
            Until("Message 25\n");
            // Both directions together must give each message exactly once, in order.
            Assert.Equal(Enumerable.Range(1, 25).Select(i => $"Message {i}"), ViewModelLocator.CommunityConversation.Items.Select(m => m.Message));
        }

        [Fact]
        public void UnseenCount_RisesWithBensMessageOnTheInbox_AndOpeningTheConversationClearsIt()
        {
            var conversation = ben.SendMessage(null, "First", new List<Guid> { anna }).Data.ConversationId.Value;
            Assert.Contains("button (Inbox (1))", OpenInbox());
            Tap("<ConversationListItem>", "Ben Jones");
            // Opening the conversation and going back clears the unseen count to 0.
            Assert.Contains("button (Inbox (0))", Tap("button (Back)"));
            Assert.False(ViewModelLocator.InboxTab.Items.Value.Single().HasUnreadMessages);

            ben.SendMessage(conversation, "Second", null);
            // The count rises to 1 while anna is on the inbox, without reopening it.
            Assert.Contains("Ben Jones: Second", Until("button (Inbox (1))"));
            Assert.True(ViewModelLocator.InboxTab.Items.Value.Single().HasUnreadMessages);
        }

        /// <summary>The member's chat from another phone: signed in, its hub (not this app's) closed.</summary>
        private ChatService Member(string mail)
        {
            // Signs in with a hub of its own, so the app's hub is not touched, and closes it at
            // once so this client talks only over HTTP.
            var hub = new ChatHubService();
            var chat = new ChatService(app.Api.SignIn(mail, hub));
            hub.Disconnect();
            return chat;
        }

        private string OpenInbox()
        {
            // The newlines match a line that reads exactly "Community".
            Assert.Contains("== CommunityMainPage", Tap("<StackLayout>", "\nCommunity\n"));
            // With no closing parenthesis, this matches the Inbox button whatever unseen count it
            // shows.
            return Tap("button (Inbox");
        }

        /// <summary>Shows the screen until it holds the text (up to ten seconds), as a user waits.</summary>
        private string Until(string text)
        {
            string screen = phone.Show();
            for (int i = 0; i < 20 && !screen.Contains(text); i++)
            {
                Thread.Sleep(500);
                screen = phone.Show();
            }
            // The screen is the failure message, so a miss shows what was on the phone.
            Assert.True(screen.Contains(text), screen);
            return screen;
        }
    }
}
