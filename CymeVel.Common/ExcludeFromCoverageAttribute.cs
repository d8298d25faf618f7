using System;

namespace CymeVel.Common
{
    /// <summary>
    /// Marks code that coverage tools should leave out of their figures.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class ExcludeFromCoverageAttribute : Attribute
    {
    }
}
