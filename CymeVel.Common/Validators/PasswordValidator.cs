using System.Collections.Generic;
using CymeVel.Common.Validators.Base;

namespace CymeVel.Common.Validators
{
    /// <summary>
    /// The password rule the server applies: at least 6 characters.
    /// </summary>
    public class PasswordValidator
    {
        public ValidationInfo Validate(string value)
        {
            var errors = new List<string>();
            if (string.IsNullOrEmpty(value) || value.Length < 6) errors.Add("The password must have at least 6 characters.");

            return ValidationInfo.Create(errors);
        }
    }
}
