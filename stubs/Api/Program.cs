// Stands in for the app's web API host: the sign-in and bearer tokens, the chat hub and the
// endpoints of each area (mapped in the other files), over the in-memory Store.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.SignalR;

namespace CymeVel.Api
{
    public partial class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the API with the given command-line arguments (--urls, --seed); tests start it
        /// in-process with their own --urls.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }
            string seed = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            builder.Services.AddSingleton(Store.Load(seed));
            builder.Services.AddSignalR();

            var app = builder.Build();
            var gate = new SemaphoreSlim(1);

            // The bearer token comes in the Authorization header, or in the access_token query
            // where the SignalR client or the web page carries it.
            app.Use(async (context, next) =>
            {
                string header = context.Request.Headers.Authorization;
                string token = header != null && header.StartsWith("Bearer ") ? header.Substring(7) : context.Request.Query["access_token"];
                var store = context.RequestServices.GetRequiredService<Store>();
                await gate.WaitAsync();
                try
                {
                    context.Items["user"] = store.UserByToken(token);
                    context.Items["token"] = token;
                }
                finally
                {
                    gate.Release();
                }
                if (context.Request.Path.StartsWithSegments("/ChatHub") && context.Items["user"] == null)
                {
                    context.Response.StatusCode = 401;
                    return;
                }
                await next();
            });

            // Requests run one at a time, their answers written before the next starts, so handlers
            // read and change the store without further locking.
            var open = app.MapGroup("").AddEndpointFilter(async (context, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    var request = context.HttpContext.Request;
                    context.HttpContext.RequestServices.GetRequiredService<Store>().BaseUrl = $"{request.Scheme}://{request.Host}";
                    var result = await next(context);
                    if (result is IResult answer)
                    {
                        await answer.ExecuteAsync(context.HttpContext);
                        return Results.Empty;
                    }
                    return result;
                }
                finally
                {
                    gate.Release();
                }
            });
            var signedIn = open.MapGroup("").AddEndpointFilter((context, next) =>
                Me(context.HttpContext) == null ? ValueTask.FromResult<object>(Results.Unauthorized()) : next(context));

            AccountApi.Map(open, signedIn);
            CoursesApi.Map(open, signedIn);
            ContentApi.Map(open, signedIn);
            CommunityApi.Map(open, signedIn);
            app.MapHub<ChatHub>("/ChatHub");
            return app;
        }

        public static UserRec Me(HttpContext context) => context.Items["user"] as UserRec;

        public static string Query(HttpContext context, string name) => context.Request.Query[name].ToString();

        public static int QueryInt(HttpContext context, string name, int fallback = 0) => int.TryParse(Query(context, name), out int value) ? value : fallback;

        public static async Task<JsonNode> Body(HttpContext context)
        {
            string text = await new StreamReader(context.Request.Body).ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        }

        /// <summary>
        /// Reads a member of a JSON object by name, ignoring case as the app's serializer does.
        /// </summary>
        public static JsonNode Get(JsonNode node, string name)
        {
            if (node is JsonObject obj)
            {
                foreach (var pair in obj)
                {
                    if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return pair.Value;
                    }
                }
            }
            return null;
        }

        public static string Str(JsonNode node, string name) => Get(node, name)?.ToString();

        public static int Int(JsonNode node, string name) => Get(node, name) is JsonValue v && v.TryGetValue(out int i) ? i : int.TryParse(Str(node, name), out i) ? i : 0;

        public static bool Bool(JsonNode node, string name) => Get(node, name) is JsonValue v && v.TryGetValue(out bool b) && b;

        public static List<T> List<T>(JsonNode node, string name) => Get(node, name) is JsonArray a ? a.Select(x => x.GetValue<T>()).ToList() : new List<T>();

        public static IEnumerable<T> Page<T>(IEnumerable<T> items, HttpContext context) => items.Skip(QueryInt(context, "skip")).Take(QueryInt(context, "take", int.MaxValue));
    }

    /// <summary>
    /// Stands in for the app's chat hub: each signed-in connection joins the group of its user's
    /// guid, where messages and notifications are sent.
    /// </summary>
    public class ChatHub : Hub
    {
        public override async Task OnConnectedAsync()
        {
            var user = Program.Me(Context.GetHttpContext());
            await Groups.AddToGroupAsync(Context.ConnectionId, user.Guid.ToString());
            await base.OnConnectedAsync();
        }
    }
}
