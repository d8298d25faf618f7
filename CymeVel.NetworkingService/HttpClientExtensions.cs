/*
 * Gives HttpClient blocking Get and Post helpers that wait on the async call and turn any
 * exception it raises into InternetConnectionException. Responses with error status codes are
 * returned normally; only failures to obtain a response are converted.
 */
using System.Net.Http;
using CymeVel.Common;
using CymeVel.NetworkingService.Exceptions;

namespace CymeVel.NetworkingService
{
    [ExcludeFromCoverage]
    internal static class HttpClientExtensions
    {
        public static HttpResponseMessage Get(this HttpClient client, string url)
        {
            try
            {
                return client.GetAsync(url).Result;
            }
            catch
            {
                // The caught exception is not attached, so callers see only the exception type and
                // not the underlying cause.
                throw new InternetConnectionException();
            }
        }

        public static HttpResponseMessage Post(this HttpClient client, string url, HttpContent content)
        {
            try
            {
                return client.PostAsync(url, content).Result;
            }
            catch
            {
                throw new InternetConnectionException();
            }
        }
    }
}
