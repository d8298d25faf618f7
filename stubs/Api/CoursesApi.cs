// Stands in for the app's web API course and module endpoints: course lists with the user's
// progress, search and suggestions, and a module's question, answers with their shares, rating and
// completion.
using static CymeVel.Api.Program;

namespace CymeVel.Api
{
    public static class CoursesApi
    {
        public static void Map(RouteGroupBuilder open, RouteGroupBuilder signedIn)
        {
            signedIn.MapGet("/mobile/courses/list", (HttpContext c, Store s) => Courses(s, Me(c), s.Courses));

            // My courses: the ones the user has started or marked as a favourite.
            signedIn.MapGet("/mobile/courses/list/my", (HttpContext c, Store s) =>
                Courses(s, Me(c), s.Courses.Where(x => Started(s, Me(c), x) || Me(c).FavouriteCourses.Contains(x.Id))));

            signedIn.MapGet("/mobile/courses/list/completed", (HttpContext c, Store s) =>
                Courses(s, Me(c), s.Courses.Where(x => CompletedCount(s, Me(c), x) == x.Modules.Count)));

            signedIn.MapGet("/mobile/courses/list/ongoing", (HttpContext c, Store s) =>
                Courses(s, Me(c), s.Courses.Where(x => Started(s, Me(c), x) && CompletedCount(s, Me(c), x) < x.Modules.Count)));

            signedIn.MapGet("/mobile/courses/list/search/{query}", (string query, HttpContext c, Store s) =>
                Courses(s, Me(c), s.Courses.Where(x => new[] { x.Title, x.Category, x.Description }.Any(t => t != null && t.Contains(query.Trim(), StringComparison.OrdinalIgnoreCase)))));

            signedIn.MapGet("/mobile/courses/{id:int}", (int id, HttpContext c, Store s) =>
            {
                var course = s.Courses.FirstOrDefault(x => x.Id == id);
                if (course == null)
                {
                    return Results.NotFound();
                }
                var user = Me(c);
                return Results.Json(new
                {
                    id = course.Id,
                    title = course.Title,
                    category = course.Category,
                    color = course.Color,
                    description = course.Description,
                    iconUrl = s.Url(course.IconUrl),
                    completedModulesCount = CompletedCount(s, user, course),
                    allModulesCount = course.Modules.Count,
                    lastAttempt = s.Attempts.TryGetValue((user.Id, course.Id), out var last) ? last : (DateTime?)null,
                    isFavourite = user.FavouriteCourses.Contains(course.Id),
                    modules = course.Modules.Select(m => new
                    {
                        id = m.Id,
                        completed = s.Completed.Contains((user.Id, m.Id)),
                        name = m.Name,
                        order = m.Order,
                        presentedBy = m.PresentedBy,
                        presenterId = m.PresenterId,
                        rating = Rating(s, m),
                        scenario = m.Scenario,
                        transcript = m.Transcript,
                        videoUrl = s.Url(m.VideoUrl)
                    })
                });
            });

            signedIn.MapGet("/mobile/courses/suggested/educationLevel", (Store s) => Tags(s.Courses.SelectMany(x => x.EducationLevels)));
            signedIn.MapGet("/mobile/courses/suggested/employmentStatus", (Store s) => Tags(s.Courses.SelectMany(x => x.EmploymentStatuses)));
            signedIn.MapGet("/mobile/courses/suggested/financialStatus", (Store s) => Tags(s.Courses.SelectMany(x => x.FinancialStatuses)));

            // A course is suggested when it suits the education level and each status given.
            signedIn.MapGet("/mobile/courses/suggested/search", (HttpContext c, Store s) =>
            {
                string education = Query(c, "educationLevel"), employment = Query(c, "employmentStatus"), financial = Query(c, "financialStatus");
                return Courses(s, Me(c), s.Courses.Where(x => x.EducationLevels.Contains(education)
                    && (employment == "" || x.EmploymentStatuses.Contains(employment))
                    && (financial == "" || x.FinancialStatuses.Contains(financial))));
            });

            // The question of a module, with the share of all answers each choice has received.
            signedIn.MapGet("/mobile/modules/{id:int}/question", (int id, HttpContext c, Store s) =>
            {
                var question = s.Module(id)?.Question;
                if (question == null)
                {
                    return Results.NotFound();
                }
                var votes = s.Votes.Where(v => v.QuestionId == question.Id).ToList();
                return Results.Json(new
                {
                    id = question.Id,
                    content = question.Content,
                    answers = question.Answers.Select(a => new
                    {
                        id = a.Id,
                        name = a.Name,
                        percentage = votes.Count == 0 ? 0d : votes.Count(v => v.AnswerId == a.Id) / (double)votes.Count
                    })
                });
            });

            // A user's later answer replaces the earlier one.
            signedIn.MapPost("/mobile/modules/{id:int}/question/answer", (int id, HttpContext c, Store s) =>
            {
                var question = s.Module(id)?.Question;
                int questionId = QueryInt(c, "questionId"), answerId = QueryInt(c, "answerId");
                if (question == null || question.Id != questionId || question.Answers.All(a => a.Id != answerId))
                {
                    return Results.BadRequest();
                }
                s.Votes.RemoveAll(v => v.UserId == Me(c).Id && v.QuestionId == questionId);
                s.Votes.Add(new VoteRec { UserId = Me(c).Id, QuestionId = questionId, AnswerId = answerId });
                s.Attempts[(Me(c).Id, s.CourseOf(s.Module(id)).Id)] = DateTime.UtcNow;
                return Results.Ok();
            });

            signedIn.MapPost("/mobile/modules/{id:int}/markCompleted", (int id, HttpContext c, Store s) =>
            {
                var module = s.Module(id);
                if (module == null)
                {
                    return Results.NotFound();
                }
                s.Completed.Add((Me(c).Id, id));
                s.Attempts[(Me(c).Id, s.CourseOf(module).Id)] = DateTime.UtcNow;
                return Results.Ok();
            });

            signedIn.MapPost("/mobile/modules/{id:int}/rate", async (int id, HttpContext c, Store s) =>
            {
                int rate = (await Body(c))?.GetValue<int>() ?? 0;
                if (s.Module(id) == null || rate < 1 || rate > 5)
                {
                    return Results.BadRequest();
                }
                s.Ratings[(Me(c).Id, id)] = rate;
                return Results.Ok();
            });
        }

        private static int CompletedCount(Store s, UserRec user, CourseRec course) => course.Modules.Count(m => s.Completed.Contains((user.Id, m.Id)));

        private static bool Started(Store s, UserRec user, CourseRec course) => s.Attempts.ContainsKey((user.Id, course.Id)) || CompletedCount(s, user, course) > 0;

        private static double Rating(Store s, ModuleRec module)
        {
            var rates = s.Ratings.Where(r => r.Key.Module == module.Id).Select(r => r.Value).ToList();
            return rates.Count == 0 ? 0 : Math.Round(rates.Average(), 1);
        }

        private static IResult Tags(IEnumerable<string> names) => Results.Json(names.Distinct().Select((n, i) => new { id = i + 1, name = n }));

        private static IResult Courses(Store s, UserRec user, IEnumerable<CourseRec> courses) => Results.Json(courses.Select(course => new
        {
            id = course.Id,
            title = course.Title,
            category = course.Category,
            color = course.Color,
            description = course.Description,
            iconUrl = s.Url(course.IconUrl),
            completedModulesCount = CompletedCount(s, user, course),
            allModulesCount = course.Modules.Count,
            lastAttempt = s.Attempts.TryGetValue((user.Id, course.Id), out var last) ? last : (DateTime?)null,
            isFavourite = user.FavouriteCourses.Contains(course.Id)
        }));
    }
}
