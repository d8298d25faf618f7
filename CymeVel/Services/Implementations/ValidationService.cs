/*
 * Answers the e-mail form check locally with a regular expression and forwards the domain, edu,
 * school and graduation checks to IProfileService. Each forwarded result passes through Check,
 * which turns the server's ValidationInfo into a bool plus one message for the page to show.
 */
using System.Linq;
using System.Text.RegularExpressions;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Services.Interfaces;

namespace CymeVel.Services.Implementations
{
    /// <summary>
    /// Checks an e-mail's form here; the checks that need the server's lists ask the profile
    /// service and hand back its first error.
    /// </summary>
    public class ValidationService : IValidationService
    {
        // Something, "@", something, ".", something, with no spaces and a single "@".
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly IProfileService profileService;

        public ValidationService(IProfileService profileService)
        {
            this.profileService = profileService;
        }

        public bool IsValidEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && EmailRegex.IsMatch(email);
        }

        public bool IsValidDomainEmail(string email, out string errorMessage)
        {
            return Check(profileService.ValidateDomainEmail(email), out errorMessage);
        }

        public bool IsValidEduEmail(string email, out string errorMessage)
        {
            return Check(profileService.ValidateEduEmail(email), out errorMessage);
        }

        public bool IsValidSchool(string school, out string errorMessage)
        {
            return Check(profileService.ValidateSchoolText(school), out errorMessage);
        }

        /// <summary>
        /// This method takes the level first, but the profile service wants the graduation year
        /// first, so the two are swapped here.
        /// </summary>
        public bool IsValidEducationalLevelAndGraduationYear(int educationalLevelId, int graduationYear, out string errorMessage)
        {
            return Check(profileService.ValidateGraduationEducationalLevel(graduationYear, educationalLevelId), out errorMessage);
        }

        private static bool Check(ValidationInfo info, out string errorMessage)
        {
            // Validity comes from IsValid, not from the message; with no errors, or with Errors
            // null, the message is an empty string.
            errorMessage = info.Errors?.Values.FirstOrDefault() ?? string.Empty;
            return info.IsValid;
        }
    }
}
