// Stands in for the app's web API content endpoints: the form dictionaries, banners, news, who we
// are, presenters and partners, podcasts, opportunities with their recipients, translations, the
// contact message and the app's exception log.
using System.Text.Json.Nodes;
using static CymeVel.Api.Program;

namespace CymeVel.Api
{
    public static class ContentApi
    {
        public static void Map(RouteGroupBuilder open, RouteGroupBuilder signedIn)
        {
            open.MapGet("/mobile/schools", (Store s) => Results.Json(s.Schools.OrderBy(x => x.Name).Select(x => new { id = x.Id, name = x.Name })));
            open.MapGet("/mobile/states", (Store s) => Results.Json(s.States));
            open.MapGet("/mobile/educationalLevels", (Store s) => Results.Json(s.EducationalLevels.Select(x => new { id = x.Id, name = x.Name })));
            open.MapGet("/mobile/topics", (Store s) => Results.Json(s.Topics.Select(x => new { id = x.Id, name = x.Name })));
            open.MapGet("/mobile/expertises", (Store s) => Results.Json(new { collection = s.Expertises.Select(x => new { id = x.Id, name = x.Name }), maximum = s.Maximum["expertises"] }));
            open.MapGet("/mobile/organizations", (Store s) => Results.Json(new { collection = s.Organizations.Select(x => new { id = x.Id, name = x.Name }), maximum = s.Maximum["organizations"] }));
            // Any interest but the "Other" choice can be one of a member's other interests (the app
            // keeps the one chosen as primary out of them).
            open.MapGet("/mobile/interests", (Store s) => Results.Json(new { collection = s.Interests.Where(i => i.Name != "Other").Select(i => new { id = i.Id, name = i.Name }), maximum = s.Maximum["interests"] }));
            open.MapGet("/mobile/primaryinterests", (Store s) => Results.Json(Interests(s, "primary")));
            open.MapGet("/mobile/otherinterests", (Store s) => Results.Json(Interests(s, "otherPrimary")));
            open.MapGet("/api2/interests/all", (Store s) => Results.Json(s.Interests.Select(x => new { guid = x.Guid, name = x.Name })));
            // Years a member can have graduated in or will graduate in.
            open.MapGet("/api2/graduationyears", () => Results.Json(Enumerable.Range(DateTime.UtcNow.Year - 60, 67).Reverse()));
            open.MapGet("/mobile/defaultSettings", (Store s) => Results.Json(s.Absolute(s.Content["defaultSettings"])));

            signedIn.MapGet("/mobile/banners/list", (Store s) => Results.Json(s.Absolute(s.Content["banners"])));
            signedIn.MapGet("/mobile/news/list", (Store s) => Results.Json(s.Absolute(s.Content["news"])));
            open.MapGet("/mobile/whoweare", (Store s) => Results.Json(s.Absolute(s.Content["whoWeAre"])));
            open.MapGet("/mobile/socialmedia", (Store s) => Results.Json(s.Absolute(s.Content["socialMedia"])));
            open.MapGet("/mobile/collaborations", (Store s) => Results.Json(s.Absolute(s.Content["collaborations"])));
            open.MapGet("/mobile/corporatepartners", (Store s) => Results.Json(s.Absolute(s.Content["corporatePartners"])));
            open.MapGet("/mobile/presenters", (Store s) => Results.Json(s.Absolute(s.Content["presenters"])));
            open.MapGet("/mobile/presenters/{id:int}", (int id, Store s) =>
            {
                var presenter = Presenter(s, id);
                return presenter == null ? Results.NotFound() : Results.Json(s.Absolute(presenter));
            });

            signedIn.MapGet("/api2/srubchat/podcasts", (Store s) =>
            {
                var podcasts = (JsonObject)s.Content["podcasts"].DeepClone();
                podcasts["seasons"] = Seasons(s);
                return Results.Json(s.Absolute(podcasts));
            });

            signedIn.MapGet("/api2/srubchat/list", (Store s) =>
            {
                var menu = (JsonObject)s.Content["scrubChat"].DeepClone();
                menu["seasons"] = Seasons(s);
                return Results.Json(s.Absolute(menu));
            });

            open.MapGet("/api2/mobile/translations/{area}", (string area, Store s) =>
                s.Translations.TryGetValue(area, out var texts) ? Results.Json(texts) : Results.NotFound());

            signedIn.MapPost("/mobile/send/message", async (HttpContext c, Store s) =>
            {
                var message = await Body(c);
                if (string.IsNullOrWhiteSpace(Str(message, "body")) || s.Topics.All(t => t.Id != Int(message, "topic")))
                {
                    return Results.BadRequest();
                }
                message["from"] = Me(c).Email;
                message["date"] = DateTime.UtcNow;
                s.ContactMessages.Add(message);
                return Results.Ok();
            });

            // The log keeps the app's reports newest first.
            open.MapPost("/mobile/exception/register", async (HttpContext c, Store s) =>
            {
                var log = await Body(c) as JsonObject;
                if (log == null)
                {
                    return Results.BadRequest();
                }
                log["id"] = s.Logs.Count + 1;
                log["date"] ??= DateTime.UtcNow;
                s.Logs.Insert(0, log);
                return Results.Ok();
            });

            signedIn.MapGet("/mobile/exception", (HttpContext c, Store s) => Results.Json(Page(s.Logs, c)));

            MapOpportunities(signedIn);
        }

        private static void MapOpportunities(RouteGroupBuilder signedIn)
        {
            signedIn.MapGet("/mobile/opportunities/list", (Store s) => Results.Json(s.Absolute(s.Content["opportunities"])));
            foreach (string kind in new[] { "scholarship", "externship" })
            {
                string root = $"/mobile/opportunities/{kind}s";
                signedIn.MapGet($"{root}/list", (Store s) => Results.Json(s.Absolute(new JsonArray(s.Opportunities.Where(o => Str(o, "kind") == kind).Select(o => o.DeepClone()).ToArray()))));

                signedIn.MapGet($"{root}/learnmore", (HttpContext c, Store s) =>
                {
                    var item = s.Opportunities.FirstOrDefault(o => Str(o, "kind") == kind && string.Equals(Str(o, "type"), Query(c, "type"), StringComparison.OrdinalIgnoreCase));
                    return item == null ? Results.NotFound() : Results.Json(s.Absolute(item["learnMore"]));
                });

                signedIn.MapGet($"{root}/years", (HttpContext c, Store s) =>
                    Results.Json(Recipients(s, kind, Query(c, "type")).Select(r => r.Year).Distinct().OrderByDescending(y => y)));

                signedIn.MapGet($"{root}/schools", (HttpContext c, Store s) =>
                    Results.Json(Recipients(s, kind, Query(c, "type")).Where(r => r.Year.ToString() == Query(c, "year"))
                        .Select(r => s.School(r.SchoolId)).Distinct().OrderBy(x => x.Name).Select(x => new { id = x.Id, name = x.Name })));

                signedIn.MapGet($"{root}/{{type}}/recipient/{{year:int}}/{{school}}", (string type, int year, string school, HttpContext c, Store s) =>
                    Results.Json(Page(Winners(s, kind, type, year, school), c).Select(r => new { name = r.Name, schoolName = s.School(r.SchoolId).Name, imageUrl = s.Url(r.ImageUrl) })));

                signedIn.MapGet($"{root}/{{type}}/recipient/{{year:int}}/{{school}}/count", (string type, int year, string school, Store s) =>
                    Results.Json(Winners(s, kind, type, year, school).Count()));
            }
        }

        private static IEnumerable<RecipientRec> Recipients(Store s, string kind, string type) =>
            s.Recipients.Where(r => r.Kind == kind && string.Equals(r.Type, type, StringComparison.OrdinalIgnoreCase));

        private static IEnumerable<RecipientRec> Winners(Store s, string kind, string type, int year, string school) =>
            Recipients(s, kind, type).Where(r => r.Year == year && string.Equals(s.School(r.SchoolId).Name, school, StringComparison.OrdinalIgnoreCase)).OrderBy(r => r.Name);

        private static IEnumerable<object> Interests(Store s, string kind) => s.Interests.Where(i => i.Kind == kind).Select(i => new { id = i.Id, name = i.Name });

        private static JsonNode Presenter(Store s, int id) => s.Content["presenters"].AsArray().FirstOrDefault(p => Int(p, "id") == id);

        // Podcast seasons, each podcast with its presenter filled in from the presenters list.
        private static JsonArray Seasons(Store s)
        {
            var seasons = (JsonArray)s.Content["seasons"].DeepClone();
            foreach (var podcast in seasons.SelectMany(season => Get(season, "podcasts").AsArray()))
            {
                podcast["Presenter"] = Presenter(s, Int(podcast, "PresenterId"))?.DeepClone();
            }
            return seasons;
        }
    }
}
