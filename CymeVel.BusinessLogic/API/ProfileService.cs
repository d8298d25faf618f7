/*
 * Handles profile creation, login, updates, terms of use and field checks against the server. Six
 * posting methods (BeginCreate, CreateProfile, UMMLogin, UpdateAdditionalInfo, UpdatePrivacyInfo,
 * UpdateProfile) share one error rule: a NetworkClientException with status 406 Not Acceptable is
 * not treated as a failure. Its response body is read as JSON into the same result type a success
 * returns, so callers get validation errors as data. Any other status is rethrown unchanged. The
 * email checks return a local result for empty input without calling the server.
 */
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Profile.Input;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class ProfileService : BaseAPIService, IProfileService
    {
        private readonly INetworkClient networkClient;

        public ProfileService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// A 406 reply carries the validation details, so its body is deserialized and returned.
        /// `throw;` keeps the original stack trace for every other status.
        /// </summary>
        public ProfileValidationInfo BeginCreate(BasicProfile profile)
        {
            try
            {
                return networkClient.Post<BasicProfile, ProfileValidationInfo>($"{BaseUrl}/mobile/profile/begincreate",
                    profile);
            }
            catch (NetworkingService.Exceptions.NetworkClientException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    return JsonConvert.DeserializeObject<ProfileValidationInfo>(ex.ResultContent);
                }

                throw;
            }
        }

        /// <summary>
        /// Follows the same 406 rule as BeginCreate, but posts the full ProfileCreate model.
        /// </summary>
        public ProfileValidationInfo CreateProfile(ProfileCreate profile)
        {
            try
            {
                return networkClient.Post<ProfileCreate, ProfileValidationInfo>($"{BaseUrl}/mobile/profile/create", profile);
            }
            catch (NetworkingService.Exceptions.NetworkClientException ex)
            {
                if(ex.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    return JsonConvert.DeserializeObject<ProfileValidationInfo>(ex.ResultContent);
                }

                throw;
            }
        }

        /// <summary>
        /// The overload without an id fetches "/mobile/profile", and the one with an id puts it in
        /// the path.
        /// </summary>
        public Models.API.Profile.Output.Profile GetProfile()
        {
            string uri = $"{BaseUrl}/mobile/profile";
            return networkClient.Get<Models.API.Profile.Output.Profile>(uri);
        }

        public Models.API.Profile.Output.Profile GetProfile(int id)
        {
            string uri = $"{BaseUrl}/mobile/profile/{id}";
            return networkClient.Get<Models.API.Profile.Output.Profile>(uri);
        }

        public bool GetTermsOfUseIsValidInfo()
        {
            string uri = $"{BaseUrl}/mobile/profile/usertermsofuse";
            return networkClient.Get<bool>(uri);
        }

        public string GetTermsOfUseText()
        {
            string uri = $"{BaseUrl}/mobile/termsofuse";
            return networkClient.Get<string>(uri);
        }

        /// <summary>
        /// A 406 here yields a UMMLoginResult read from the error body, so a rejected login returns
        /// a result instead of throwing.
        /// </summary>
        public UMMLoginResult UMMLogin(UMMLoginData data)
        {
            try
            {
                return networkClient.Post<UMMLoginData, UMMLoginResult>($"{BaseUrl}/mobile/profile/ummlogin", data);
            }
            catch (NetworkingService.Exceptions.NetworkClientException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    return JsonConvert.DeserializeObject<UMMLoginResult>(ex.ResultContent);
                }

                throw;
            }
        }
        
        /// <summary>
        /// profileId is not part of the address; the request carries only the additionalInfo body.
        /// The 406 rule applies.
        /// </summary>
        public ProfileValidationInfo UpdateAdditionalInfo(int profileId, Models.API.Profile.Input.AdditionalInfo additionalInfo)
        {
            try
            {
                return networkClient.Post<Models.API.Profile.Input.AdditionalInfo, ProfileValidationInfo>($"{BaseUrl}/mobile/profile/additionalInfo/update", additionalInfo);
            }
            catch (NetworkingService.Exceptions.NetworkClientException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    return JsonConvert.DeserializeObject<ProfileValidationInfo>(ex.ResultContent);
                }

                throw;
            }
        }
        
        /// <summary>
        /// There is no 406 handling here, so any NetworkClientException reaches the caller.
        /// </summary>
        public void UpdateAvatar(AvatarInfo avatarInfo)
        {
            networkClient.Post($"{BaseUrl}/mobile/profile/updateavatar", avatarInfo);
        }
        
        /// <summary>
        /// As with UpdateAvatar, errors propagate and the job list is the whole body.
        /// </summary>
        public void UpdateJobs(int profileId, IList<Models.API.Profile.Input.Job> jobs)
        {
            networkClient.Post($"{BaseUrl}/mobile/profile/jobs/update", jobs);
        }
        
        /// <summary>
        /// Posts to privacyInfo/update and applies the same 406 rule.
        /// </summary>
        public ProfileValidationInfo UpdatePrivacyInfo(int profileId, PrivacyInfo privacyInfo)
        {
            try
            {
                return networkClient.Post<PrivacyInfo, ProfileValidationInfo>($"{BaseUrl}/mobile/profile/privacyInfo/update", privacyInfo);
            }
            catch (NetworkingService.Exceptions.NetworkClientException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    return JsonConvert.DeserializeObject<ProfileValidationInfo>(ex.ResultContent);
                }

                throw;
            }
        }

        /// <summary>
        /// Posts the input Profile model and returns the validation result, read from the error
        /// body on a 406.
        /// </summary>
        public ProfileValidationInfo UpdateProfile(Models.API.Profile.Input.Profile profile)
        {
            try
            {
                return networkClient.Post<Models.API.Profile.Input.Profile, ProfileValidationInfo>($"{BaseUrl}/mobile/profile/update", profile);
            }
            catch (NetworkingService.Exceptions.NetworkClientException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    return JsonConvert.DeserializeObject<ProfileValidationInfo>(ex.ResultContent);
                }

                throw;
            }
        }

        /// <summary>
        /// A C# bool formats as "True" or "False", so the query reads "answer=True" or
        /// "answer=False".
        /// </summary>
        public void UpdateTermsOfUse(bool isValid)
        {
            string uri = $"{BaseUrl}/mobile/profile/updatetermsofuse?answer={isValid}";
            networkClient.Post(uri);
        }

        /// <summary>
        /// An empty or null email is answered locally as invalid with an "Email" error, and no
        /// request is made.
        /// </summary>
        public ValidationInfo ValidateDomainEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return new ValidationInfo
                {
                    IsValid = false,
                    Errors = new Dictionary<string, string>
                    {
                        { "Email", "Please enter your email address" }
                    }
                };
            }

            // WebUtility.UrlEncode turns "a+b c" into "a%2Bb+c", so a plus or an ampersand cannot
            // break the query.
            string uri = $"{BaseUrl}/mobile/validation/domainemail?email={WebUtility.UrlEncode(email)}";
            return networkClient.Get<ValidationInfo>(uri);
        }

        /// <summary>
        /// An empty or null email counts as valid here, with an empty error dictionary, and no
        /// request is made.
        /// </summary>
        public ValidationInfo ValidateEduEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return new ValidationInfo
                {
                    IsValid = true, 
                    Errors = new Dictionary<string, string>()
                };
            }

            string uri = $"{BaseUrl}/mobile/validation/eduemail?email={WebUtility.UrlEncode(email)}";
            return networkClient.Get<ValidationInfo>(uri);
        }

        /// <summary>
        /// Both numbers go in the query, and the server decides whether they fit together.
        /// </summary>
        public ValidationInfo ValidateGraduationEducationalLevel(int graduation, int educationalLevel)
        {
            string uri = $"{BaseUrl}/mobile/validation/graduationandeducationallevel?graduation={graduation}&educationalLevel={educationalLevel}";
            return networkClient.Get<ValidationInfo>(uri);
        }

        /// <summary>
        /// The text is URL-encoded like the emails, but an empty value is not answered locally; it
        /// is sent to the server.
        /// </summary>
        public ValidationInfo ValidateSchoolText(string text)
        {
            string uri = $"{BaseUrl}/mobile/validation/otherschooltext?text={WebUtility.UrlEncode(text)}";
            return networkClient.Get<ValidationInfo>(uri);
        }
    }
}
