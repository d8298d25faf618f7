/*
 * Reports one "required" error when a string is null, empty or only whitespace, and no error
 * otherwise.
 */
using System.Collections.Generic;
using CymeVel.Common.Validators.Base;

namespace CymeVel.Common.Validators
{
    public class NotEmptyValidator
    {
        public ValidationInfo Validate(string value)
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(value)) errors.Add("This field is required.");

            return ValidationInfo.Create(errors);
        }
    }
}
