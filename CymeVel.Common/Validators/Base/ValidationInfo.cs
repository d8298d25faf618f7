using System.Collections.Generic;
using System.Linq;

namespace CymeVel.Common.Validators.Base
{
    /// <summary>
    /// The outcome of one validation: valid when there are no errors.
    /// </summary>
    public class ValidationInfo
    {
        public IList<string> Errors { get; private set; }

        public bool IsValid => Errors.Count == 0;

        public static ValidationInfo Create(IEnumerable<string> errors)
        {
            return new ValidationInfo { Errors = errors.ToList() };
        }
    }
}
