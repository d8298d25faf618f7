/*
 * Carries the details of a non-success HTTP response for callers to inspect: the status code, the
 * request URL, the body that was sent and the body returned.
 */
using System;
using System.Net;
using CymeVel.Common;

namespace CymeVel.NetworkingService.Exceptions
{
    [ExcludeFromCoverage]
    public class NetworkClientException : Exception
    {
        /// <summary>
        /// The base Exception is built without a message, so Message holds the default text and the
        /// details live only in these properties.
        /// </summary>
        public NetworkClientException(HttpStatusCode statusCode, string url, string sentContent, string resultContent)
        {
            StatusCode = statusCode;
            Url = url;
            SentContent = sentContent;
            ResultContent = resultContent;
        }

        public string ResultContent { get; set; }

        public string SentContent { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public string Url { get; set; }
    }
}
