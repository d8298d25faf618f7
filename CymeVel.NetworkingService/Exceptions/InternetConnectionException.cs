/*
 * Thrown when an HTTP call fails before any response arrives; it carries no details.
 */
using System;
using CymeVel.Common;

namespace CymeVel.NetworkingService.Exceptions
{
    [ExcludeFromCoverage]
    public class InternetConnectionException : Exception
    {
        public InternetConnectionException()
            : base()
        {

        }
    }
}
