/*
 * Declares the profile calls of the API layer: creating a profile, reading it, updating it or
 * parts of it, terms of use, a UMM login and server-side checks. Both create calls and three of
 * the six update calls return ProfileValidationInfo. The Validate methods return the
 * ValidationInfo that ValidationService turns into a bool and a first message.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Profile.Input;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IProfileService : IBaseAPIService
    {
        ProfileValidationInfo BeginCreate(BasicProfile profile);

        ProfileValidationInfo CreateProfile(ProfileCreate profile);

        /// <summary>
        /// Fully qualified because Input and Output each have a Profile type, as UpdateProfile
        /// shows.
        /// </summary>
        Models.API.Profile.Output.Profile GetProfile();

        Models.API.Profile.Output.Profile GetProfile(int id);

        bool GetTermsOfUseIsValidInfo();

        string GetTermsOfUseText();

        UMMLoginResult UMMLogin(UMMLoginData data);

        ProfileValidationInfo UpdateAdditionalInfo(int profileId, Models.API.Profile.Input.AdditionalInfo additionalInfo);

        void UpdateAvatar(AvatarInfo avatarInfo);

        void UpdateJobs(int profileId, IList<Models.API.Profile.Input.Job> jobs);

        ProfileValidationInfo UpdatePrivacyInfo(int profileId, PrivacyInfo privacyInfo);

        ProfileValidationInfo UpdateProfile(Models.API.Profile.Input.Profile profile);

        void UpdateTermsOfUse(bool isValid);

        ValidationInfo ValidateDomainEmail(string email);

        ValidationInfo ValidateEduEmail(string email);

        ValidationInfo ValidateGraduationEducationalLevel(int graduation, int educationalLevel);

        ValidationInfo ValidateSchoolText(string text);
    }
}
