/*
 * Declares the input checks for emails, school, and educational level with graduation year; every
 * check except IsValidEmail also returns an error message.
 */
namespace CymeVel.Services.Interfaces
{
    public interface IValidationService
    {
        bool IsValidEmail(string email);

        bool IsValidDomainEmail(string email, out string errorMessage);

        bool IsValidEduEmail(string email, out string errorMessage);

        bool IsValidSchool(string school, out string errorMessage);

        bool IsValidEducationalLevelAndGraduationYear(int educationalLevelId, int graduationYear, out string errorMessage);
    }
}
