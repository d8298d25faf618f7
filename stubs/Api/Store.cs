// Stands in for the app's web API database: everything the API keeps, held in memory, seeded at
// start from seed.json beside the program, and changed by the requests.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CymeVel.Api
{
    public class Store
    {
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        public List<UserRec> Users { get; set; } = new List<UserRec>();
        public List<SchoolRec> Schools { get; set; } = new List<SchoolRec>();
        public List<string> States { get; set; } = new List<string>();
        public List<IdName> EducationalLevels { get; set; } = new List<IdName>();
        public List<InterestRec> Interests { get; set; } = new List<InterestRec>();
        public List<KeyName> Expertises { get; set; } = new List<KeyName>();
        public List<IdName> Organizations { get; set; } = new List<IdName>();
        public List<IdName> Topics { get; set; } = new List<IdName>();
        public List<CourseRec> Courses { get; set; } = new List<CourseRec>();
        public List<VoteRec> Votes { get; set; } = new List<VoteRec>();
        public List<RecipientRec> Recipients { get; set; } = new List<RecipientRec>();
        public List<UmmAccount> UmmAccounts { get; set; } = new List<UmmAccount>();
        public string UmmDomain { get; set; }
        // How many interests, expertises and organizations a profile may choose.
        public Dictionary<string, int> Maximum { get; set; } = new Dictionary<string, int>();
        public string TermsOfUse { get; set; }
        public List<int[]> Connections { get; set; } = new List<int[]>();
        public List<InvitationRec> Invitations { get; set; } = new List<InvitationRec>();

        // Content the API serves as it is kept (lists of presenters, banners, news, events, ...).
        public JsonObject Content { get; set; } = new JsonObject();

        // Scholarships and externships: each item as the app reads it, with its "kind"
        // (scholarship or externship) and its "learnMore" page.
        public IEnumerable<JsonNode> Opportunities => Content["opportunities"].AsArray();
        public Dictionary<string, Dictionary<string, string>> Translations { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        // State only requests create.
        public Dictionary<string, Session> Tokens { get; } = new Dictionary<string, Session>();
        public List<(int User, int Blocked)> Blocks { get; } = new List<(int User, int Blocked)>();
        public HashSet<(int User, int Module)> Completed { get; } = new HashSet<(int User, int Module)>();
        public Dictionary<(int User, int Course), DateTime> Attempts { get; } = new Dictionary<(int User, int Course), DateTime>();
        public Dictionary<(int User, int Module), int> Ratings { get; } = new Dictionary<(int User, int Module), int>();
        public List<ConversationRec> Conversations { get; } = new List<ConversationRec>();
        public List<JsonNode> Logs { get; } = new List<JsonNode>();
        public List<JsonNode> ContactMessages { get; } = new List<JsonNode>();
        public List<Dictionary<string, string>> Applications { get; } = new List<Dictionary<string, string>>();
        public Dictionary<string, Guid> PasswordResets { get; } = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<int, (string Type, byte[] Content)> Avatars { get; } = new Dictionary<int, (string Type, byte[] Content)>();
        public Dictionary<string, BasicProfileRec> PendingProfiles { get; } = new Dictionary<string, BasicProfileRec>(StringComparer.OrdinalIgnoreCase);

        // The address the current request came to; pictures and videos the store keeps as paths
        // are given to the app as full addresses on it.
        public string BaseUrl { get; set; }

        public string Url(string path) => path != null && path.StartsWith("/") ? BaseUrl + path : path;

        public JsonNode Absolute(JsonNode node)
        {
            node = node?.DeepClone();
            Rewrite(node);
            return node;
        }

        private void Rewrite(JsonNode node)
        {
            foreach (var child in node is JsonObject o ? o.Select(p => p.Value).ToList() : node is JsonArray a ? a.ToList() : new List<JsonNode>())
            {
                if (child is JsonValue v && v.TryGetValue(out string text) && text.StartsWith("/"))
                {
                    child.ReplaceWith(Url(text));
                }
                else
                {
                    Rewrite(child);
                }
            }
        }

        public static Store Load(string path)
        {
            return JsonSerializer.Deserialize<Store>(File.ReadAllText(path), JsonOptions);
        }

        public const int TokenLifetimeSeconds = 24 * 3600;

        public string IssueToken(UserRec user)
        {
            string token = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            Tokens[token] = new Session { UserId = user.Id, Expires = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds) };
            return token;
        }

        public UserRec UserByToken(string token)
        {
            if (string.IsNullOrEmpty(token) || !Tokens.TryGetValue(token, out var session) || session.Expires < DateTime.UtcNow)
            {
                return null;
            }
            return User(session.UserId);
        }

        public UserRec User(int id) => Users.FirstOrDefault(u => u.Id == id);

        public UserRec User(Guid guid) => Users.FirstOrDefault(u => u.Guid == guid);

        public UserRec UserByMail(string mail) => Users.FirstOrDefault(u => string.Equals(u.Email, mail, StringComparison.OrdinalIgnoreCase));

        public bool AreConnected(int a, int b) => Connections.Any(c => (c[0] == a && c[1] == b) || (c[0] == b && c[1] == a));

        public IEnumerable<int> ConnectionsOf(int id) => Connections.Where(c => c[0] == id || c[1] == id).Select(c => c[0] == id ? c[1] : c[0]);

        public bool IsBlocked(int a, int b) => Blocks.Any(x => (x.User == a && x.Blocked == b) || (x.User == b && x.Blocked == a));

        public InvitationRec Invitation(int a, int b) => Invitations.FirstOrDefault(i => (i.From == a && i.To == b) || (i.From == b && i.To == a));

        public SchoolRec School(int id) => Schools.FirstOrDefault(s => s.Id == id);

        public string SchoolName(UserRec u) => string.IsNullOrEmpty(u.SchoolName) ? School(u.SchoolId)?.Name : u.SchoolName;

        public string EducationalLevelName(int id) => EducationalLevels.FirstOrDefault(e => e.Id == id)?.Name;

        public string InterestName(string id) => Interests.FirstOrDefault(i => i.Id == id)?.Name;

        public ModuleRec Module(int id) => Courses.SelectMany(c => c.Modules).FirstOrDefault(m => m.Id == id);

        public CourseRec CourseOf(ModuleRec module) => Courses.First(c => c.Modules.Contains(module));
    }

    public class Session
    {
        public int UserId { get; set; }
        public DateTime Expires { get; set; }
    }

    public class IdName
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class KeyName
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class SchoolRec
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class InterestRec
    {
        public string Id { get; set; }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        // "primary", "otherPrimary" or "other"
        public string Kind { get; set; }
    }

    public class JobRec
    {
        public int Id { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        public int StartYear { get; set; }
        public int EndYear { get; set; }
        public string State { get; set; }
        public string Title { get; set; }
    }

    public class UserRec
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int SchoolId { get; set; }
        public string SchoolName { get; set; }
        public string SchoolMail { get; set; }
        public int Graduation { get; set; }
        public int EducationalLevelId { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Title { get; set; }
        public string Avatar { get; set; }
        public DateTime? LastLogin { get; set; }
        public DateTime Created { get; set; }
        public string PrimaryInterest { get; set; }
        public List<string> OtherInterests { get; set; } = new List<string>();
        public List<string> Expertises { get; set; } = new List<string>();
        public List<int> Organizations { get; set; } = new List<int>();
        public List<JobRec> Jobs { get; set; } = new List<JobRec>();
        public List<string> Badges { get; set; } = new List<string>();
        // Programs the user received an award from: aavmc, aabp, aaep, bovineequine, externship.
        public List<string> Recipient { get; set; } = new List<string>();
        public bool IsRep { get; set; }
        public bool AllowMailsFromCymeVel { get; set; }
        public bool AllowMailsFromObdarel { get; set; }
        public bool AllowOthersToMail { get; set; }
        public bool AllowSeeFriends { get; set; }
        public bool OptCommunity { get; set; }
        public bool? OptCommunityAnswered { get; set; }
        public bool TermsAccepted { get; set; }
        public string ZukuCode { get; set; }
        public List<int> FavouriteCourses { get; set; } = new List<int>();
        public string FullName => $"{FirstName} {LastName}";
    }

    public class BasicProfileRec
    {
        public string Mail { get; set; }
        public string EduMail { get; set; }
        public int SchoolId { get; set; }
        public string SchoolName { get; set; }
        public int EducationalLevelId { get; set; }
    }

    public class UmmAccount
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int SchoolId { get; set; }
        public int EducationalLevelId { get; set; }
        public int Graduation { get; set; }
        public string PrimaryInterest { get; set; }
        public List<string> SecondaryInterests { get; set; } = new List<string>();
        public bool IsPublic { get; set; }
        public bool OptCommunity { get; set; }
        public bool AllowSeeFriends { get; set; }
        public bool AcceptCymeVelMails { get; set; }
        public bool AcceptObdarelMails { get; set; }
    }

    public class AnswerRec
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class QuestionRec
    {
        public int Id { get; set; }
        public string Content { get; set; }
        public List<AnswerRec> Answers { get; set; } = new List<AnswerRec>();
    }

    public class ModuleRec
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public string PresentedBy { get; set; }
        public int PresenterId { get; set; }
        public string Scenario { get; set; }
        public string Transcript { get; set; }
        public string VideoUrl { get; set; }
        public QuestionRec Question { get; set; }
    }

    public class CourseRec
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public string Color { get; set; }
        public string Description { get; set; }
        public string IconUrl { get; set; }
        public List<string> EducationLevels { get; set; } = new List<string>();
        public List<string> EmploymentStatuses { get; set; } = new List<string>();
        public List<string> FinancialStatuses { get; set; } = new List<string>();
        public List<ModuleRec> Modules { get; set; } = new List<ModuleRec>();
    }

    // One user's answer to a question; the seed holds the answers other users gave earlier.
    public class VoteRec
    {
        public int UserId { get; set; }
        public int QuestionId { get; set; }
        public int AnswerId { get; set; }
    }

    public class RecipientRec
    {
        public string Kind { get; set; }
        public string Type { get; set; }
        public int Year { get; set; }
        public int SchoolId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
    }

    public class InvitationRec
    {
        public int From { get; set; }
        public int To { get; set; }
        public string Text { get; set; }
        public DateTime Date { get; set; }
        public bool Rejected { get; set; }
    }

    public class MessageRec
    {
        public Guid Id { get; set; }
        public int From { get; set; }
        public string Text { get; set; }
        public DateTime Date { get; set; }
    }

    public class ConversationRec
    {
        public Guid Id { get; set; }
        public List<int> Users { get; set; } = new List<int>();
        public List<MessageRec> Messages { get; } = new List<MessageRec>();
        public Dictionary<int, DateTime> SeenAt { get; } = new Dictionary<int, DateTime>();
    }
}
