// Stands in for the app's web API account and profile endpoints: password sign-in and tokens,
// registration (with the partner university sign-in), the profile and its updates, validation,
// terms of use, and the scholarship application web form.
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static CymeVel.Api.Program;

namespace CymeVel.Api
{
    public static class AccountApi
    {
        public static void Map(RouteGroupBuilder open, RouteGroupBuilder signedIn)
        {
            open.MapPost("/mobile/login", async (HttpContext c, Store s) =>
            {
                var form = await c.Request.ReadFormAsync();
                if (form["grant_type"] != "password")
                {
                    return Results.Json(new { error = "unsupported_grant_type", error_description = "The grant type must be password." }, statusCode: 400);
                }
                var user = s.UserByMail(form["username"]);
                if (user == null || user.Password != form["password"])
                {
                    return Results.Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, statusCode: 400);
                }
                user.LastLogin = DateTime.UtcNow;
                return Results.Json(new { access_token = s.IssueToken(user), expires_in = Store.TokenLifetimeSeconds, token_type = "bearer", userId = user.Guid });
            });

            signedIn.MapPost("/mobile/logout", (HttpContext c, Store s) =>
            {
                s.Tokens.Remove((string)c.Items["token"]);
                return Results.Ok();
            });

            // The old token is given in the body; a live one is exchanged for a new one.
            open.MapPost("/mobile/account/refreshToken", async (HttpContext c, Store s) =>
            {
                string token = Str(await Body(c), "token");
                var user = s.UserByToken(token);
                if (user == null)
                {
                    return Results.Json(new { token = (string)null, succeeded = false });
                }
                s.Tokens.Remove(token);
                return Results.Json(new { token = s.IssueToken(user), succeeded = true });
            });

            open.MapPost("/mobile/profile/resetpassword", (HttpContext c, Store s) =>
            {
                var user = s.UserByMail(Query(c, "email"));
                if (user == null)
                {
                    return Results.Json(new { message = "No account uses this email address." }, statusCode: 404);
                }
                s.PasswordResets[user.Email] = Guid.NewGuid();
                return Results.Ok();
            });

            signedIn.MapGet("/mobile/profile", (HttpContext c, Store s) => Results.Json(Profile(s, Me(c), Me(c))));

            signedIn.MapGet("/mobile/profile/{id:int}", (int id, HttpContext c, Store s) =>
            {
                var user = s.User(id);
                return user == null ? Results.NotFound() : Results.Json(Profile(s, user, Me(c)));
            });

            signedIn.MapGet("/mobile/profile/usertermsofuse", (HttpContext c) => Results.Json(Me(c).TermsAccepted));

            signedIn.MapPost("/mobile/profile/updatetermsofuse", (HttpContext c) =>
            {
                Me(c).TermsAccepted = bool.TryParse(Query(c, "answer"), out bool answer) && answer;
                return Results.Ok();
            });

            open.MapGet("/mobile/termsofuse", (Store s) => Results.Text(s.TermsOfUse));

            open.MapGet("/mobile/validation/domainemail", (HttpContext c, Store s) =>
            {
                string email = Query(c, "email");
                var errors = new Dictionary<string, string>();
                if (!IsMail(email))
                {
                    errors["Email"] = "Please enter a valid email address";
                }
                // A signed-in member keeping their own address is no clash.
                else if (s.UserByMail(email) is UserRec owner && owner != Me(c))
                {
                    errors["Email"] = "An account with this email address already exists";
                }
                return Validation(errors);
            });

            open.MapGet("/mobile/validation/eduemail", (HttpContext c, Store s) =>
            {
                var errors = new Dictionary<string, string>();
                CheckEduMail(Query(c, "email"), errors);
                return Validation(errors);
            });

            open.MapGet("/mobile/validation/graduationandeducationallevel", (HttpContext c, Store s) =>
            {
                var errors = new Dictionary<string, string>();
                string level = s.EducationalLevelName(QueryInt(c, "educationalLevel"));
                int graduation = QueryInt(c, "graduation");
                if (level == null)
                {
                    errors["EducationalLevel"] = "Please select your educational level";
                }
                // A student graduates this year or later; a graduate graduated this year or earlier.
                else if (level.Contains("Student", StringComparison.OrdinalIgnoreCase) && graduation < DateTime.UtcNow.Year)
                {
                    errors["Graduation"] = "A student's graduation year cannot be in the past";
                }
                else if (!level.Contains("Student", StringComparison.OrdinalIgnoreCase) && graduation > DateTime.UtcNow.Year)
                {
                    errors["Graduation"] = "A graduate's graduation year cannot be in the future";
                }
                return Validation(errors);
            });

            open.MapGet("/mobile/validation/otherschooltext", (HttpContext c) =>
            {
                var errors = new Dictionary<string, string>();
                CheckSchoolText(Query(c, "text"), errors);
                return Validation(errors);
            });

            // Registration, first step: the email and the school; a partner university address
            // continues with that university's sign-in instead.
            open.MapPost("/mobile/profile/begincreate", async (HttpContext c, Store s) =>
            {
                var body = await Body(c);
                var errors = new Dictionary<string, string>();
                string mail = Str(body, "email");
                if (!IsMail(mail))
                {
                    errors["Email"] = "Please enter a valid email address";
                }
                else if (!string.Equals(mail, Str(body, "confirmEmail"), StringComparison.OrdinalIgnoreCase))
                {
                    errors["ConfirmEmail"] = "The email addresses do not match";
                }
                else if (s.UserByMail(mail) != null)
                {
                    errors["Email"] = "An account with this email address already exists";
                }
                if (s.School(Int(body, "school")) == null && string.IsNullOrWhiteSpace(Str(body, "schoolName")))
                {
                    errors["School"] = "Please select your school";
                }
                else if (s.School(Int(body, "school"))?.Name == "Other")
                {
                    CheckSchoolText(Str(body, "schoolName"), errors);
                }
                // The school address is optional; one that is given must be a school's.
                if (!string.IsNullOrEmpty(Str(body, "eduEmail")))
                {
                    CheckEduMail(Str(body, "eduEmail"), errors);
                }
                if (errors.Count > 0)
                {
                    return ProfileValidation(errors);
                }
                s.PendingProfiles[mail] = new BasicProfileRec
                {
                    Mail = mail,
                    EduMail = Str(body, "eduEmail"),
                    SchoolId = Int(body, "school"),
                    SchoolName = Str(body, "schoolName"),
                    EducationalLevelId = Int(body, "educationalLevelId")
                };
                bool umm = !string.IsNullOrEmpty(s.UmmDomain) && mail.EndsWith("@" + s.UmmDomain, StringComparison.OrdinalIgnoreCase);
                return Results.Json(new { listOfErrors = errors, isUmmRegistrationNeeded = umm, status = true });
            });

            open.MapPost("/mobile/profile/ummlogin", async (HttpContext c, Store s) =>
            {
                var body = await Body(c);
                var account = s.UmmAccounts.FirstOrDefault(a => string.Equals(a.Login, Str(body, "login"), StringComparison.OrdinalIgnoreCase) && a.Password == Str(body, "password"));
                if (account == null)
                {
                    return Results.Json(new { listOfErrors = new Dictionary<string, string> { ["Login"] = "The university login or password is incorrect" }, status = false }, statusCode: 406);
                }
                string mail = account.Login.Contains('@') ? account.Login : $"{account.Login}@{s.UmmDomain}";
                return Results.Json(new
                {
                    listOfErrors = new Dictionary<string, string>(),
                    status = true,
                    ummAuthenticated = true,
                    firstName = account.FirstName,
                    lastName = account.LastName,
                    email = mail,
                    eduEmail = mail,
                    schoolId = account.SchoolId,
                    educationalLevelId = account.EducationalLevelId,
                    graduation = account.Graduation,
                    primaryInterestId = account.PrimaryInterest,
                    secondaryInterests = account.SecondaryInterests,
                    optPublic = account.IsPublic,
                    optCommunity = account.OptCommunity,
                    allowSeeFriends = account.AllowSeeFriends,
                    optOutCymevelEmail = account.AcceptCymeVelMails,
                    optOutObdarelEmail = account.AcceptObdarelMails
                });
            });

            // Registration, last step: creates the user, who then signs in with the password.
            open.MapPost("/mobile/profile/create", async (HttpContext c, Store s) =>
            {
                var body = await Body(c);
                var basic = Get(body, "basicInfo");
                var privacy = Get(body, "privacyInfo");
                var additional = Get(body, "additionalInfo");
                string mail = Str(body, "mail");
                var errors = new Dictionary<string, string>();
                if (!IsMail(mail))
                {
                    errors["Email"] = "Please enter a valid email address";
                }
                else if (s.UserByMail(mail) != null)
                {
                    errors["Email"] = "An account with this email address already exists";
                }
                string password = Str(privacy, "currentPassword");
                if (string.IsNullOrEmpty(password) || password.Length < 6)
                {
                    errors["Password"] = "The password must have at least 6 characters";
                }
                else if (password != Str(privacy, "confirmedPassword"))
                {
                    errors["ConfirmedPassword"] = "The passwords do not match";
                }
                if (errors.Count > 0)
                {
                    return ProfileValidation(errors);
                }
                s.PendingProfiles.TryGetValue(mail, out var pending);
                var user = new UserRec
                {
                    Id = s.Users.Max(u => u.Id) + 1,
                    Guid = Guid.NewGuid(),
                    Email = mail,
                    Password = password,
                    FirstName = Str(body, "firstName"),
                    LastName = Str(body, "lastName"),
                    Created = DateTime.UtcNow,
                    SchoolId = Int(basic, "school") != 0 ? Int(basic, "school") : pending?.SchoolId ?? 0,
                    SchoolName = Str(basic, "schoolName") ?? pending?.SchoolName,
                    SchoolMail = Str(basic, "schoolMail") ?? pending?.EduMail,
                    EducationalLevelId = Int(basic, "educationalLevel") != 0 ? Int(basic, "educationalLevel") : pending?.EducationalLevelId ?? 0,
                    Graduation = Int(basic, "graduationYear"),
                    City = Str(basic, "city"),
                    State = Str(basic, "state"),
                    Zip = Str(basic, "zipCode"),
                    Avatar = "/images/avatar.png",
                    PrimaryInterest = Str(additional, "primaryInterests"),
                    OtherInterests = List<string>(additional, "otherInterests")
                };
                ApplyPrivacy(user, privacy);
                s.Users.Add(user);
                s.PendingProfiles.Remove(mail);
                return Results.Json(new { listOfErrors = errors, isUmmRegistrationNeeded = false, status = true });
            });

            signedIn.MapPost("/mobile/profile/update", async (HttpContext c, Store s) =>
            {
                var body = await Body(c);
                var user = Me(c);
                var basic = Get(body, "basicInfo");
                var errors = new Dictionary<string, string>();
                string mail = Str(body, "mail");
                if (!IsMail(mail))
                {
                    errors["Mail"] = "Please enter a valid email address";
                }
                else if (s.UserByMail(mail) is UserRec other && other != user)
                {
                    errors["Mail"] = "An account with this email address already exists";
                }
                if (string.IsNullOrWhiteSpace(Str(body, "firstName")) || string.IsNullOrWhiteSpace(Str(body, "lastName")))
                {
                    errors["Name"] = "Please enter your first and last name";
                }
                if (errors.Count > 0)
                {
                    return ProfileValidation(errors);
                }
                user.Email = mail;
                user.FirstName = Str(body, "firstName");
                user.LastName = Str(body, "lastName");
                if (basic != null)
                {
                    user.City = Str(basic, "city");
                    user.State = Str(basic, "state");
                    user.Zip = Str(basic, "zipCode");
                    user.SchoolMail = Str(basic, "schoolMail");
                    user.SchoolId = Int(basic, "school");
                    user.SchoolName = Str(basic, "schoolName");
                    user.Graduation = Int(basic, "graduationYear");
                    user.EducationalLevelId = Int(basic, "educationalLevel");
                }
                return Results.Json(new { listOfErrors = errors, isUmmRegistrationNeeded = false, status = true });
            });

            signedIn.MapPost("/mobile/profile/jobs/update", async (HttpContext c) =>
            {
                var jobs = (await Body(c)) as JsonArray ?? new JsonArray();
                var user = Me(c);
                int next = user.Jobs.Select(j => j.Id).DefaultIfEmpty(0).Max();
                user.Jobs = jobs.Select(j => new JobRec
                {
                    Id = Int(j, "id") != 0 ? Int(j, "id") : ++next,
                    City = Str(j, "city"),
                    Company = Str(j, "companyName"),
                    StartYear = Int(j, "year"),
                    EndYear = Int(j, "endYear"),
                    State = Str(j, "state"),
                    Title = Str(j, "jobTitle")
                }).ToList();
                return Results.Ok();
            });

            signedIn.MapPost("/mobile/profile/additionalInfo/update", async (HttpContext c, Store s) =>
            {
                var body = await Body(c);
                var user = Me(c);
                var errors = new Dictionary<string, string>();
                string primary = Str(body, "primaryInterests");
                if (primary != null && s.InterestName(primary) == null)
                {
                    errors["PrimaryInterest"] = "Unknown interest";
                }
                foreach (string part in new[] { "otherInterests", "expertise", "organizations" })
                {
                    string kind = part == "otherInterests" ? "interests" : part == "expertise" ? "expertises" : part;
                    if ((Get(body, part) as JsonArray)?.Count > s.Maximum[kind])
                    {
                        errors[part] = $"Choose at most {s.Maximum[kind]} {kind}";
                    }
                }
                if (errors.Count > 0)
                {
                    return ProfileValidation(errors);
                }
                user.PrimaryInterest = primary;
                user.OtherInterests = List<string>(body, "otherInterests");
                user.Expertises = List<string>(body, "expertise");
                user.Organizations = List<int>(body, "organizations");
                return Results.Json(new { listOfErrors = errors, isUmmRegistrationNeeded = false, status = true });
            });

            // A new password is set only with the current one and a matching confirmation.
            signedIn.MapPost("/mobile/profile/privacyInfo/update", async (HttpContext c) =>
            {
                var body = await Body(c);
                var user = Me(c);
                var errors = new Dictionary<string, string>();
                string newPassword = Str(body, "newPassword");
                if (!string.IsNullOrEmpty(newPassword))
                {
                    if (Str(body, "currentPassword") != user.Password)
                    {
                        errors["CurrentPassword"] = "The current password is incorrect";
                    }
                    else if (newPassword != Str(body, "confirmedPassword"))
                    {
                        errors["ConfirmedPassword"] = "The passwords do not match";
                    }
                    else if (newPassword.Length < 6)
                    {
                        errors["NewPassword"] = "The password must have at least 6 characters";
                    }
                }
                if (errors.Count > 0)
                {
                    return ProfileValidation(errors);
                }
                if (!string.IsNullOrEmpty(newPassword))
                {
                    user.Password = newPassword;
                }
                ApplyPrivacy(user, body);
                return Results.Json(new { listOfErrors = errors, isUmmRegistrationNeeded = false, status = true });
            });

            // The picture arrives as a data URL and is served back at the avatar address.
            signedIn.MapPost("/mobile/profile/updateavatar", async (HttpContext c, Store s) =>
            {
                var body = await Body(c);
                var user = Me(c);
                string content = Str(body, "content") ?? "";
                var match = Regex.Match(content, "^data:(?<type>[^;]+);base64,(?<data>.*)$");
                if (!match.Success)
                {
                    return Results.BadRequest();
                }
                s.Avatars[user.Id] = (match.Groups["type"].Value, Convert.FromBase64String(match.Groups["data"].Value));
                user.Avatar = $"/avatars/{user.Id}";
                return Results.Ok();
            });

            open.MapGet("/avatars/{id:int}", (int id, Store s) =>
                s.Avatars.TryGetValue(id, out var avatar) ? Results.File(avatar.Content, avatar.Type) : Results.NotFound());

            signedIn.MapGet("/mobile/profile/opt-community", (HttpContext c) => Results.Json(Me(c).OptCommunityAnswered == null ? (bool?)null : Me(c).OptCommunity));

            signedIn.MapPost("/mobile/profile/opt-community", (HttpContext c) =>
            {
                var user = Me(c);
                user.OptCommunity = bool.TryParse(Query(c, "answer"), out bool answer) && answer;
                user.OptCommunityAnswered = true;
                return Results.Ok();
            });

            // The scholarship application form that the app opens in a web view; the token goes
            // into a cookie, and the form's address is the one the app waits for.
            open.MapGet("/scholarshipmobile", (HttpContext c, Store s) =>
            {
                if (s.UserByToken(Query(c, "token")) == null)
                {
                    return Results.Content("<html><body><p>Please sign in again.</p><a href=\"/back\">Back</a></body></html>", "text/html", statusCode: 401);
                }
                c.Response.Cookies.Append("token", Query(c, "token"));
                return Results.Redirect("/scholarship?isFromMobile=True#!basicInfo");
            });

            open.MapGet("/scholarship", (HttpContext c, Store s) =>
            {
                var user = s.UserByToken(c.Request.Cookies["token"]);
                if (user == null)
                {
                    return Results.Content("<html><body><p>Please sign in again.</p><a href=\"/back\">Back</a></body></html>", "text/html", statusCode: 401);
                }
                string options = string.Join("", s.Opportunities.Where(o => Str(o, "kind") == "scholarship").Select(o => $"<option value=\"{WebUtility.HtmlEncode(Str(o, "type"))}\">{WebUtility.HtmlEncode(Str(o, "title"))}</option>"));
                string html = "<html><head><title>Scholarship application</title></head><body><h1>Scholarship application</h1><form method=\"post\" action=\"/scholarship/apply\">"
                    + $"<p>Name <input name=\"name\" value=\"{WebUtility.HtmlEncode(user.FullName)}\"></p>"
                    + $"<p>School <input name=\"school\" value=\"{WebUtility.HtmlEncode(s.SchoolName(user))}\"></p>"
                    + $"<p>Scholarship <select name=\"type\">{options}</select></p>"
                    + "<p>Essay <textarea name=\"essay\"></textarea></p>"
                    + "<p><button type=\"submit\">Submit</button> <a href=\"/opportunities\">Cancel</a></p></form></body></html>";
                return Results.Content(html, "text/html");
            });

            open.MapPost("/scholarship/apply", async (HttpContext c, Store s) =>
            {
                var user = s.UserByToken(c.Request.Cookies["token"]);
                var form = await c.Request.ReadFormAsync();
                if (user == null || string.IsNullOrWhiteSpace(form["essay"]))
                {
                    return Results.Redirect("/scholarship?isFromMobile=True#!basicInfo");
                }
                s.Applications.Add(new Dictionary<string, string>
                {
                    ["user"] = user.Id.ToString(),
                    ["name"] = form["name"],
                    ["school"] = form["school"],
                    ["type"] = form["type"],
                    ["essay"] = form["essay"]
                });
                return Results.Redirect("/scholarship/complete");
            });

            open.MapGet("/scholarship/complete", () => Results.Content("<html><body><p>Thank you, your application was received.</p><a href=\"/opportunities\">Back to opportunities</a></body></html>", "text/html"));
        }

        private static bool IsMail(string mail) => !string.IsNullOrEmpty(mail) && Regex.IsMatch(mail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private static void CheckEduMail(string email, Dictionary<string, string> errors)
        {
            if (!IsMail(email) || !email.EndsWith(".edu", StringComparison.OrdinalIgnoreCase))
            {
                errors["EduEmail"] = "Please enter your school (.edu) email address";
            }
        }

        // The name typed in when the school picked is "Other".
        private static void CheckSchoolText(string text, Dictionary<string, string> errors)
        {
            if ((text ?? string.Empty).Trim().Length < 3)
            {
                errors["SchoolName"] = "Please enter the name of your school";
            }
        }

        private static IResult Validation(Dictionary<string, string> errors) => Results.Json(new { listOfErrors = errors, valid = errors.Count == 0 });

        // Failed validation answers 406 with the errors, which the app reads as a normal result.
        private static IResult ProfileValidation(Dictionary<string, string> errors) =>
            Results.Json(new { listOfErrors = errors, isUmmRegistrationNeeded = false, status = false }, statusCode: 406);

        private static void ApplyPrivacy(UserRec user, JsonNode privacy)
        {
            user.AllowMailsFromCymeVel = Bool(privacy, "allowMailFromCymevel");
            user.AllowMailsFromObdarel = Bool(privacy, "allowMailFromObdarel");
            user.AllowOthersToMail = Bool(privacy, "allowOthersToSeeMyMail");
            user.AllowSeeFriends = Bool(privacy, "allowSeeFriends");
            user.OptCommunity = Bool(privacy, "allowOthersToConnect");
            user.OptCommunityAnswered = true;
        }

        /// <summary>
        /// A user's profile as the viewer sees it: the mail only where the user shows it, and the
        /// connection and invitation between them.
        /// </summary>
        public static object Profile(Store s, UserRec user, UserRec viewer)
        {
            bool own = user == viewer;
            var invitation = s.Invitation(user.Id, viewer.Id);
            // Completeness: the share of these parts that are filled in, in percent.
            var filled = new[]
            {
                user.FirstName, user.LastName, user.Avatar, user.City, user.State, user.Zip, user.SchoolMail, user.PrimaryInterest
            }.Select(f => !string.IsNullOrEmpty(f))
                .Concat(new[] { user.OtherInterests.Count > 0, user.Expertises.Count > 0, user.Organizations.Count > 0, user.Jobs.Count > 0 }).ToList();
            return new
            {
                id = user.Id,
                firstName = user.FirstName,
                lastName = user.LastName,
                mail = own || user.AllowOthersToMail ? user.Email : null,
                completeness = filled.Count(f => f) * 100 / filled.Count,
                basicInfo = new
                {
                    avatar = s.Url(user.Avatar),
                    city = user.City,
                    educationalLevel = s.EducationalLevelName(user.EducationalLevelId),
                    graduationYear = user.Graduation,
                    school = s.SchoolName(user),
                    schoolMail = user.SchoolMail,
                    state = user.State,
                    zipCode = user.Zip
                },
                additionalInfo = new
                {
                    badges = user.Badges.Select(s.Url),
                    expertise = user.Expertises.Select(e => s.Expertises.FirstOrDefault(x => x.Id == e)?.Name).Where(n => n != null),
                    connected = !own && s.AreConnected(user.Id, viewer.Id),
                    jobs = user.Jobs.Select(j => new { id = j.Id, city = j.City, companyName = j.Company, year = j.StartYear, endYear = j.EndYear, state = j.State, jobTitle = j.Title }),
                    organizations = user.Organizations.Select(o => s.Organizations.FirstOrDefault(x => x.Id == o)?.Name).Where(n => n != null),
                    otherInterests = user.OtherInterests.Select(s.InterestName).Where(n => n != null),
                    primaryInterests = s.InterestName(user.PrimaryInterest),
                    zukuCode = user.ZukuCode,
                    userActionsEnabled = !own && user.OptCommunity && !s.IsBlocked(user.Id, viewer.Id),
                    isInvitationInitiator = invitation != null && invitation.From == viewer.Id,
                    invitationStatus = CommunityApi.InvitationStatus(s, viewer.Id, user.Id)
                },
                privacyInfo = new
                {
                    allowMailFromCymevel = own && user.AllowMailsFromCymeVel,
                    allowMailFromObdarel = own && user.AllowMailsFromObdarel,
                    allowOthersToSeeMyMail = user.AllowOthersToMail,
                    allowSeeFriends = user.AllowSeeFriends,
                    requestorOptCommunity = viewer.OptCommunity,
                    allowOthersToConnect = user.OptCommunity
                }
            };
        }
    }
}
