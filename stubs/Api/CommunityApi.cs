// Stands in for the app's web API community and chat endpoints: members, search and suggestions,
// connections, invitations and blocks, events, and conversations whose new messages and
// invitations are pushed through the chat hub.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.SignalR;
using static CymeVel.Api.Program;

namespace CymeVel.Api
{
    /// <summary>
    /// Registers the community and chat routes on the signed-in route group, and each handler reads
    /// and changes the shared Store in place: its Invitations, Connections, Blocks and
    /// Conversations lists and each conversation's Messages and SeenAt. Member lists come from
    /// Members, which leaves out the user and anyone blocked either way, and most of them then go
    /// through Filtered for the query's text search and sort, then Page, then UserJson or the older
    /// dictionary shape. Invitation, connection and chat changes signal the other members through
    /// hub groups named by their user Guid, with "checkOutNotifications" and, for new messages,
    /// "addNewMessageToPage". InvitationStatus returns 2 when the two are connected, otherwise 0
    /// with no invitation, 3 if the invitation is rejected and 1 if it is pending.
    /// </summary>
    public static class CommunityApi
    {
        // Values of the app's InvitationStatus: None, Pending, Accepted, Rejected.
        public static int InvitationStatus(Store s, int viewer, int other)
        {
            if (s.AreConnected(viewer, other))
            {
                return 2;
            }
            var invitation = s.Invitation(viewer, other);
            return invitation == null ? 0 : invitation.Rejected ? 3 : 1;
        }

        public static void Map(RouteGroupBuilder open, RouteGroupBuilder signedIn)
        {
            signedIn.MapGet("/api2/mobile/community/events", (Store s) => Results.Json(s.Absolute(Sorted(s.Content["events"]))));
            signedIn.MapGet("/api2/mobile/community/events/custom", (Store s) => Results.Json(s.Absolute(Sorted(s.Content["customEvents"]))));
            signedIn.MapGet("/mobile/community/list", (Store s) => Results.Json(s.Absolute(s.Content["communityList"]).AsArray().OrderBy(e => Int(e, "priority"))));

            signedIn.MapPost("/api2/mobile/users/connected", (HttpContext c, Store s) =>
                UserList(s, c, Members(s, Me(c)).Where(u => s.AreConnected(u.Id, Me(c).Id))));

            signedIn.MapPost("/api2/mobile/community/users/search", async (HttpContext c, Store s) =>
            {
                var options = await Body(c);
                return UserList(s, c, Members(s, Me(c)).Where(u => Matches(s, u, options)));
            });

            signedIn.MapPost("/api2/mobile/community/users/invitations/sent", (HttpContext c, Store s) =>
                UserList(s, c, s.Invitations.Where(i => i.From == Me(c).Id && !i.Rejected).OrderByDescending(i => i.Date).Select(i => s.User(i.To)), false));

            signedIn.MapPost("/api2/mobile/community/users/invitations/received", (HttpContext c, Store s) =>
                UserList(s, c, s.Invitations.Where(i => i.To == Me(c).Id && !i.Rejected).OrderByDescending(i => i.Date).Select(i => s.User(i.From)), false));

            // An invitation to someone who has already invited the user connects them at once.
            signedIn.MapPost("/api2/mobile/community/users/connect", async (HttpContext c, Store s, IHubContext<ChatHub> hub) =>
            {
                var body = await Body(c);
                var me = Me(c);
                var other = s.User(Int(body, "userId"));
                if (other == null || other == me || s.IsBlocked(me.Id, other.Id) || !other.OptCommunity)
                {
                    return Updated(s, me, other, false, "This member does not accept invitations.");
                }
                var invitation = s.Invitation(me.Id, other.Id);
                if (invitation != null && invitation.From == other.Id && !invitation.Rejected)
                {
                    s.Invitations.Remove(invitation);
                    s.Connections.Add(new[] { me.Id, other.Id });
                }
                else if (!s.AreConnected(me.Id, other.Id))
                {
                    s.Invitations.Remove(invitation);
                    s.Invitations.Add(new InvitationRec { From = me.Id, To = other.Id, Text = Str(body, "invitationText"), Date = DateTime.UtcNow });
                }
                await hub.Clients.Group(other.Guid.ToString()).SendAsync("checkOutNotifications");
                return Updated(s, me, other, true, "Invitation sent.");
            });

            signedIn.MapPost("/api2/mobile/community/users/disconnect", (HttpContext c, Store s) =>
            {
                var me = Me(c);
                var other = s.User(QueryInt(c, "userId"));
                bool connected = other != null && s.AreConnected(me.Id, other.Id);
                s.Connections.RemoveAll(x => other != null && x.Contains(me.Id) && x.Contains(other.Id));
                return Updated(s, me, other, connected, connected ? "Disconnected." : "You are not connected.");
            });

            signedIn.MapPost("/api2/mobile/community/users/invitations/accept", async (HttpContext c, Store s, IHubContext<ChatHub> hub) =>
            {
                var me = Me(c);
                var invitation = s.Invitations.FirstOrDefault(i => i.From == QueryInt(c, "userId") && i.To == me.Id);
                if (invitation != null)
                {
                    s.Invitations.Remove(invitation);
                    s.Connections.Add(new[] { me.Id, invitation.From });
                    await Notify(s, hub, invitation.From);
                }
                return Updated(s, me, s.User(QueryInt(c, "userId")), invitation != null, invitation != null ? "Invitation accepted." : "There is no invitation.");
            });

            signedIn.MapPost("/api2/mobile/community/users/invitations/reject", async (HttpContext c, Store s, IHubContext<ChatHub> hub) =>
            {
                var me = Me(c);
                var invitation = s.Invitations.FirstOrDefault(i => i.From == QueryInt(c, "userId") && i.To == me.Id && !i.Rejected);
                if (invitation != null)
                {
                    invitation.Rejected = true;
                    await Notify(s, hub, invitation.From);
                }
                return Updated(s, me, s.User(QueryInt(c, "userId")), invitation != null, invitation != null ? "Invitation rejected." : "There is no invitation.");
            });

            signedIn.MapPost("/api2/mobile/community/users/invitations/remove", async (HttpContext c, Store s, IHubContext<ChatHub> hub) =>
            {
                var me = Me(c);
                int removed = s.Invitations.RemoveAll(i => i.From == me.Id && i.To == QueryInt(c, "userId"));
                if (removed > 0)
                {
                    await Notify(s, hub, QueryInt(c, "userId"));
                }
                return Updated(s, me, s.User(QueryInt(c, "userId")), removed > 0, removed > 0 ? "Invitation removed." : "There is no invitation.");
            });

            // A member's connections are shown only where the member lets others see them.
            signedIn.MapPost("/api2/mobile/community/users/{userId:int}/connections", (int userId, HttpContext c, Store s) =>
            {
                var user = s.User(userId);
                return UserList(s, c, Members(s, Me(c)).Where(u => user != null && (user.AllowSeeFriends || user == Me(c)) && s.AreConnected(u.Id, userId)));
            });

            signedIn.MapPost("/api2/mobile/community/users/{userId:int}/mutual-connections", (int userId, HttpContext c, Store s) =>
                UserList(s, c, Members(s, Me(c)).Where(u => s.AreConnected(u.Id, userId) && s.AreConnected(u.Id, Me(c).Id))));

            // Suggested: members not yet connected or invited who share the school, the
            // graduation year or the primary interest.
            signedIn.MapGet("/api2/mobile/community/suggestedUsers", (HttpContext c, Store s) =>
            {
                var me = Me(c);
                return UserList(s, c, Members(s, me).Where(u => u.OptCommunity && InvitationStatus(s, me.Id, u.Id) == 0 && Shared(me, u) > 0)
                    .OrderByDescending(u => Shared(me, u)), false);
            });

            signedIn.MapGet("/api2/mobile/community/usersToChatWith", (HttpContext c, Store s) =>
                UserList(s, c, Members(s, Me(c)).Where(u => s.AreConnected(u.Id, Me(c).Id))));

            signedIn.MapGet("/api2/mobile/community/blockUser", (HttpContext c, Store s) =>
            {
                var me = Me(c);
                var other = Guid.TryParse(Query(c, "userId"), out Guid guid) ? s.User(guid) : null;
                if (other == null || other == me)
                {
                    return Results.Json(new { isSuccess = false, message = "Unknown member.", showMessage = true });
                }
                s.Blocks.Add((me.Id, other.Id));
                s.Connections.RemoveAll(x => x.Contains(me.Id) && x.Contains(other.Id));
                s.Invitations.RemoveAll(i => (i.From == me.Id && i.To == other.Id) || (i.From == other.Id && i.To == me.Id));
                return Results.Json(new { isSuccess = true, message = $"{other.FullName} is blocked.", showMessage = true });
            });

            signedIn.MapGet("/mobile/community/connected", (HttpContext c, Store s) =>
                OldUsers(s, c, Filtered(s, c, Members(s, Me(c)).Where(u => s.AreConnected(u.Id, Me(c).Id))), true));
            signedIn.MapGet("/mobile/community/connected/count", (HttpContext c, Store s) =>
                Results.Json(Filtered(s, c, Members(s, Me(c)).Where(u => s.AreConnected(u.Id, Me(c).Id))).Count()));
            signedIn.MapGet("/mobile/community/search", (HttpContext c, Store s) => OldUsers(s, c, Filtered(s, c, Members(s, Me(c))), true));
            signedIn.MapGet("/mobile/community/search/count", (HttpContext c, Store s) => Results.Json(Filtered(s, c, Members(s, Me(c))).Count()));
            signedIn.MapGet("/mobile/community/mutual/{userId:int}", (int userId, HttpContext c, Store s) =>
                OldUsers(s, c, Members(s, Me(c)).Where(u => s.AreConnected(u.Id, userId) && s.AreConnected(u.Id, Me(c).Id)), false));
            signedIn.MapGet("/mobile/community/user/{userId:int}/connections", (int userId, HttpContext c, Store s) =>
                OldUsers(s, c, Members(s, Me(c)).Where(u => s.AreConnected(u.Id, userId)), false));
            signedIn.MapGet("/mobile/community/shared/graduate", (HttpContext c, Store s) =>
                OldUsers(s, c, Members(s, Me(c)).Where(u => u.Graduation == Me(c).Graduation), true));
            signedIn.MapGet("/mobile/community/shared/graduate/count", (HttpContext c, Store s) =>
                Results.Json(Members(s, Me(c)).Count(u => u.Graduation == Me(c).Graduation)));
            signedIn.MapGet("/mobile/community/shared/school", (HttpContext c, Store s) =>
                OldUsers(s, c, Members(s, Me(c)).Where(u => u.SchoolId == Me(c).SchoolId), true));
            signedIn.MapGet("/mobile/community/shared/school/count", (HttpContext c, Store s) =>
                Results.Json(Members(s, Me(c)).Count(u => u.SchoolId == Me(c).SchoolId)));

            MapChat(signedIn);
        }

        private static void MapChat(RouteGroupBuilder signedIn)
        {
            signedIn.MapGet("/api2/mobile/chat/conversations", (HttpContext c, Store s) => Conversations(s, c, _ => true));

            signedIn.MapGet("/api2/mobile/chat/conversations/search", (HttpContext c, Store s) =>
            {
                string phrase = Query(c, "searchPhrase");
                return Conversations(s, c, x => x.Users.Select(s.User).Any(u => u.FullName.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                    || x.Messages.Any(m => m.Text.Contains(phrase, StringComparison.OrdinalIgnoreCase)),
                    x => x.Messages.LastOrDefault(m => m.Text.Contains(phrase, StringComparison.OrdinalIgnoreCase)));
            });

            signedIn.MapGet("/api2/mobile/chat/conversation/{id:guid}", (Guid id, HttpContext c, Store s) =>
            {
                var conversation = Conversation(s, c, id);
                return conversation == null
                    ? Fail("The conversation does not exist.")
                    : Results.Json(new { isSuccess = true, showMessage = false, data = ConversationJson(s, conversation, Me(c)) });
            });

            signedIn.MapPost("/api2/mobile/chat/conversation/getIdByUsers", async (HttpContext c, Store s) =>
            {
                var users = UsersOf(s, Me(c), await Body(c));
                var conversation = s.Conversations.FirstOrDefault(x => x.Users.Count == users.Count && users.All(x.Users.Contains));
                return conversation == null ? Fail("There is no conversation with these members yet.") : Results.Json(new { isSuccess = true, showMessage = false, data = conversation.Id });
            });

            // Unread: conversations whose last message, from someone else, came after the user last
            // saw them.
            signedIn.MapGet("/api2/mobile/chat/notifications", (HttpContext c, Store s) =>
            {
                var unread = s.Conversations.Where(x => x.Users.Contains(Me(c).Id) && Unread(x, Me(c).Id)).Select(x => x.Id).ToList();
                return Results.Json(new { isSuccess = true, showMessage = false, data = new { conversations = unread, count = unread.Count } });
            });

            signedIn.MapGet("/api2/mobile/chat/conversation/{id:guid}/markAsSeen", (Guid id, HttpContext c, Store s) =>
            {
                var conversation = Conversation(s, c, id);
                if (conversation == null)
                {
                    return Results.NotFound();
                }
                conversation.SeenAt[Me(c).Id] = DateTime.UtcNow;
                return Results.Ok();
            });

            // Messages oldest first: the latest ones, those from a given message on, or those before or
            // after it.
            signedIn.MapGet("/api2/mobile/chat/conversation/{id:guid}/messages", (Guid id, HttpContext c, Store s) =>
            {
                var conversation = Conversation(s, c, id);
                if (conversation == null)
                {
                    return Fail("The conversation does not exist.");
                }
                int take = QueryInt(c, "take", 20);
                var messages = conversation.Messages;
                int anchor = Guid.TryParse(Query(c, "lastMessageId"), out Guid last) ? messages.FindIndex(m => m.Id == last) : -1;
                IEnumerable<MessageRec> page;
                if (anchor < 0)
                {
                    page = messages.Skip(Math.Max(0, messages.Count - take));
                }
                else if (!bool.TryParse(Query(c, "getPrevious"), out bool previous))
                {
                    page = messages.Skip(anchor).Take(take);
                }
                else if (previous)
                {
                    page = messages.Take(anchor).Skip(Math.Max(0, anchor - take));
                }
                else
                {
                    page = messages.Skip(anchor + 1).Take(take);
                }
                return Results.Json(new
                {
                    isSuccess = true,
                    showMessage = false,
                    data = new { totalCount = messages.Count, items = page.Select(m => MessageJson(s, conversation, m)) }
                });
            });

            signedIn.MapPost("/api2/mobile/chat/conversation/{id:guid}/send", async (Guid id, HttpContext c, Store s, IHubContext<ChatHub> hub) =>
            {
                var body = await Body(c);
                var conversation = Conversation(s, c, id);
                return conversation == null ? Fail("The conversation does not exist.") : await Send(s, hub, conversation, Me(c), Str(body, "message"));
            });

            // The first message to members starts their conversation, or continues the one they
            // already have.
            signedIn.MapPost("/api2/mobile/chat/sendInitMessage", async (HttpContext c, Store s, IHubContext<ChatHub> hub) =>
            {
                var body = await Body(c);
                var me = Me(c);
                var users = UsersOf(s, me, new JsonObject { ["users"] = Get(body, "toUsers")?.DeepClone() });
                if (users.Count < 2 || users.Any(u => u != me.Id && !s.AreConnected(u, me.Id)))
                {
                    return Fail("You can write only to your connections.");
                }
                var conversation = s.Conversations.FirstOrDefault(x => x.Users.Count == users.Count && users.All(x.Users.Contains));
                if (conversation == null)
                {
                    conversation = new ConversationRec { Id = Guid.NewGuid(), Users = users };
                    s.Conversations.Add(conversation);
                }
                return await Send(s, hub, conversation, me, Str(body, "message"));
            });
        }

        private static async Task<IResult> Send(Store s, IHubContext<ChatHub> hub, ConversationRec conversation, UserRec me, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return Fail("The message is empty.");
            }
            if (conversation.Users.Any(u => u != me.Id && s.IsBlocked(u, me.Id)))
            {
                return Fail("This conversation is blocked.");
            }
            var message = new MessageRec { Id = Guid.NewGuid(), From = me.Id, Text = text, Date = DateTime.UtcNow };
            conversation.Messages.Add(message);
            conversation.SeenAt[me.Id] = message.Date;
            var json = MessageJson(s, conversation, message);
            foreach (var user in conversation.Users.Where(u => u != me.Id).Select(s.User))
            {
                await hub.Clients.Group(user.Guid.ToString()).SendAsync("addNewMessageToPage", json);
                await hub.Clients.Group(user.Guid.ToString()).SendAsync("checkOutNotifications");
            }
            return Results.Json(new { isSuccess = true, showMessage = false, data = json });
        }

        // The other member's app fetches its invitation and inbox counts again.
        private static Task Notify(Store s, IHubContext<ChatHub> hub, int user) => hub.Clients.Group(s.User(user).Guid.ToString()).SendAsync("checkOutNotifications");

        private static IResult Fail(string message) => Results.Json(new { isSuccess = false, message, showMessage = true });

        private static ConversationRec Conversation(Store s, HttpContext c, Guid id) => s.Conversations.FirstOrDefault(x => x.Id == id && x.Users.Contains(Me(c).Id));

        // The members named in a request, by guid, with the user added.
        private static List<int> UsersOf(Store s, UserRec me, JsonNode body)
        {
            var users = List<string>(body, "users").Select(g => s.User(Guid.Parse(g))).Where(u => u != null).Select(u => u.Id).ToList();
            return users.Append(me.Id).Distinct().ToList();
        }

        private static bool Unread(ConversationRec conversation, int user)
        {
            var last = conversation.Messages.LastOrDefault();
            return last != null && last.From != user && (!conversation.SeenAt.TryGetValue(user, out var seen) || seen < last.Date);
        }

        // A search shows each conversation at its last message that matches, if any.
        private static IResult Conversations(Store s, HttpContext c, Func<ConversationRec, bool> filter, Func<ConversationRec, MessageRec> shown = null)
        {
            var mine = s.Conversations.Where(x => x.Users.Contains(Me(c).Id) && x.Messages.Count > 0 && filter(x))
                .OrderByDescending(x => x.Messages.Last().Date).ToList();
            return Results.Json(new { totalCount = mine.Count, items = Page(mine, c).Select(x => ConversationJson(s, x, Me(c), shown?.Invoke(x))) });
        }

        private static object ConversationJson(Store s, ConversationRec conversation, UserRec me, MessageRec shown = null)
        {
            var other = s.User(conversation.Users.First(u => u != me.Id));
            var last = shown ?? conversation.Messages.LastOrDefault();
            return new
            {
                objectId = conversation.Id,
                initUserId = s.User(conversation.Messages.FirstOrDefault()?.From ?? me.Id).Guid,
                userId = other.Guid,
                userIdNumber = other.Id,
                isConnected = s.AreConnected(other.Id, me.Id),
                avatar = s.Url(other.Avatar),
                name = string.Join(", ", conversation.Users.Where(u => u != me.Id).Select(u => s.User(u).FullName)),
                lastMessageId = last?.Id,
                lastMessage = last?.Text,
                lastMessageDate = last?.Date ?? default,
                lastMessageUserName = last == null ? null : s.User(last.From).FullName,
                hasUnreadMessages = Unread(conversation, me.Id),
                isBlocked = conversation.Users.Any(u => u != me.Id && s.IsBlocked(u, me.Id))
            };
        }

        private static object MessageJson(Store s, ConversationRec conversation, MessageRec message)
        {
            var from = s.User(message.From);
            return new
            {
                objectId = message.Id,
                conversationId = conversation.Id,
                sendDate = message.Date,
                fromUser = from.FullName,
                fromUserId = from.Guid,
                avatar = s.Url(from.Avatar),
                message = message.Text
            };
        }

        private static IResult Updated(Store s, UserRec me, UserRec other, bool success, string message) => Results.Json(new
        {
            isSuccess = success,
            message,
            showMessage = !success,
            data = other == null ? null : new { isConnected = s.AreConnected(me.Id, other.Id), invitationStatus = InvitationStatus(s, me.Id, other.Id) }
        });

        private static JsonArray Sorted(JsonNode events) => new JsonArray(events.AsArray().OrderBy(e => Int(e, "orderNumber")).Select(e => e.DeepClone()).ToArray());

        // Everyone but the user and those blocked either way.
        private static IEnumerable<UserRec> Members(Store s, UserRec me) => s.Users.Where(u => u != me && !s.IsBlocked(u.Id, me.Id));

        private static int Shared(UserRec me, UserRec u) =>
            (u.SchoolId == me.SchoolId ? 1 : 0) + (u.Graduation == me.Graduation ? 1 : 0) + (u.PrimaryInterest != null && u.PrimaryInterest == me.PrimaryInterest ? 1 : 0);

        private static bool Text(Store s, UserRec u, string text) => string.IsNullOrWhiteSpace(text)
            || new[] { u.FullName, s.SchoolName(u), s.InterestName(u.PrimaryInterest) }.Any(t => t != null && t.Contains(text.Trim(), StringComparison.OrdinalIgnoreCase));

        // The advanced search filters: every filter given must hold.
        private static bool Matches(Store s, UserRec u, JsonNode options)
        {
            var eduLevels = List<int>(options, "eduLevels");
            var interests = List<string>(options, "interests").Select(Guid.Parse).ToList();
            var organizations = List<int>(options, "organizations");
            var recipient = Get(options, "recipient") as JsonObject;
            var specialty = Get(options, "specialty") as JsonObject;
            return (eduLevels.Count == 0 || eduLevels.Contains(u.EducationalLevelId))
                && (Get(options, "graduation") == null || Int(options, "graduation") == u.Graduation)
                && (Get(options, "school") == null || Int(options, "school") == u.SchoolId)
                && (interests.Count == 0 || s.Interests.Any(i => interests.Contains(i.Guid) && (u.PrimaryInterest == i.Id || u.OtherInterests.Contains(i.Id))))
                && (organizations.Count == 0 || organizations.Any(u.Organizations.Contains))
                && (!Bool(options, "newmember") || u.Created > DateTime.UtcNow.AddDays(-30))
                && (Get(options, "studentrep") == null || Bool(options, "studentrep") == u.IsRep)
                && (recipient == null || recipient.Where(p => Bool(recipient, p.Key)).All(p => u.Recipient.Contains(p.Key)))
                && (specialty == null || specialty.Where(p => Bool(specialty, p.Key)).All(p => u.Expertises.Contains(p.Key)));
        }

        // The text search and sort order of the query string, for both lists of members.
        private static IEnumerable<UserRec> Filtered(Store s, HttpContext c, IEnumerable<UserRec> users)
        {
            var me = Me(c);
            string text = c.Request.Query.ContainsKey("openSearchText") ? Query(c, "openSearchText") : Query(c, "query");
            int sort = QueryInt(c, c.Request.Query.ContainsKey("sort") ? "sort" : "searchType");
            users = users.Where(u => Text(s, u, text));
            switch (sort)
            {
                case 1:
                    return users.OrderByDescending(u => Shared(me, u)).ThenBy(u => u.LastName);
                case 2:
                    return users.OrderBy(u => u.FirstName).ThenBy(u => u.LastName);
                case 3:
                    return users.OrderByDescending(u => u.LastLogin);
                case 4:
                    return users.Where(u => u.SchoolId == me.SchoolId).OrderBy(u => u.LastName);
                case 5:
                    return users.Where(u => u.Graduation == me.Graduation).OrderBy(u => u.LastName);
                default:
                    return users.OrderBy(u => u.LastName).ThenBy(u => u.FirstName);
            }
        }

        private static IResult UserList(Store s, HttpContext c, IEnumerable<UserRec> users, bool filter = true)
        {
            var list = (filter ? Filtered(s, c, users) : users).ToList();
            return Results.Json(new { count = list.Count, users = Page(list, c).Select(u => UserJson(s, u, Me(c))) });
        }

        private static IResult OldUsers(Store s, HttpContext c, IEnumerable<UserRec> users, bool page) =>
            Results.Json((page ? Page(users, c) : users).Select(u => new Dictionary<string, object>
            {
                ["avatar"] = s.Url(u.Avatar),
                ["badges"] = u.Badges.Select(s.Url),
                ["educationalLevel"] = s.EducationalLevelName(u.EducationalLevelId),
                ["firstName"] = u.FirstName,
                ["graduationYear"] = u.Graduation,
                ["id"] = u.Id,
                ["connected"] = s.AreConnected(u.Id, Me(c).Id),
                ["lastLogin"] = u.LastLogin,
                ["lastName"] = u.LastName,
                ["University"] = s.SchoolName(u)
            }));

        public static object UserJson(Store s, UserRec u, UserRec me)
        {
            var invitation = s.Invitation(u.Id, me.Id);
            return new
            {
                email = u.AllowOthersToMail ? u.Email : null,
                firstName = u.FirstName,
                lastName = u.LastName,
                school = s.SchoolName(u),
                schoolId = u.SchoolId,
                graduation = u.Graduation,
                zip = u.Zip,
                city = u.City,
                state = u.State,
                educationalLevel = s.EducationalLevelName(u.EducationalLevelId),
                title = u.Title,
                avatar = s.Url(u.Avatar),
                lastLogin = u.LastLogin,
                userId = u.Id,
                optpublic = u.AllowOthersToMail,
                is_aavmc_recipient = u.Recipient.Contains("aavmc"),
                is_aabp_recipient = u.Recipient.Contains("aabp"),
                is_aaep_recipient = u.Recipient.Contains("aaep"),
                is_bovineequine_recipient = u.Recipient.Contains("bovineequine"),
                is_rep = u.IsRep,
                badges = u.Badges.Select(s.Url),
                guid = u.Guid,
                isConnected = s.AreConnected(u.Id, me.Id),
                isInvitationInitiator = invitation != null && invitation.From == me.Id,
                invitationStatus = InvitationStatus(s, me.Id, u.Id),
                isUserActionsEnabled = u.OptCommunity,
                primaryInterest = s.InterestName(u.PrimaryInterest),
                optCommunity = u.OptCommunity
            };
        }
    }
}
