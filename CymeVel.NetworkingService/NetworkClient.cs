/*
 * Wraps calls to a JSON HTTP service. Authorize posts form-encoded password credentials and
 * returns the parsed token result, while the Post and Get overloads exchange JSON and add a Bearer
 * header when Token is set. Every request goes through RequestPost or RequestGet, which build a
 * new HttpClient for each call and use the blocking extension helpers, so transport failures
 * surface as InternetConnectionException. Each public method reads the body as a string,
 * deserializes it on success and otherwise throws NetworkClientException. Token and ExpirationDate
 * are plain settable state, and nothing in this class fills them from Authorize's result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using CymeVel.Common;
using CymeVel.NetworkingService.Exceptions;

namespace CymeVel.NetworkingService
{
    [ExcludeFromCoverage]
    public class NetworkClient : Interfaces.INetworkClient
    {
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// True only when all three checks pass: Token is non-empty, ExpirationDate has a value,
        /// and that value is not earlier than SystemTime.Current.
        /// </summary>
        public bool IsUserLogged
        {
            get
            {
                if (string.IsNullOrEmpty(Token))
                {
                    return false;
                }

                if (!ExpirationDate.HasValue)
                {
                    return false;
                }

                // The comparison is strict, so an expiration exactly equal to SystemTime.Current
                // still counts as logged in.
                if (ExpirationDate.Value < SystemTime.Current)
                {
                    return false;
                }

                return true;
            }
        }

        public string Token { get; set; }

        /// <summary>
        /// Builds its own client and ignores Token, so it works before any token exists.
        /// </summary>
        public AuthorizationSuccessResult Authorize(string url, string login, string password)
        {
            using (HttpClient client = new HttpClient(new HttpClientHandler()))
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                // Credentials go as an application/x-www-form-urlencoded body with
                // grant_type=password, not as JSON like the other calls.
                HttpContent content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    {"grant_type", "password"},
                    {"username", login},
                    {"password", password}
                });

                HttpResponseMessage result = client.Post(url, content);

                // The body is read before the status check so that both the success path and the
                // failure path can parse it.
                string resultJson = result.Content.ReadAsStringAsync().Result;

                if (result.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<AuthorizationSuccessResult>(resultJson);
                }

                // A 503 is handled before the failure body is deserialized, so a maintenance
                // response that is not JSON never reaches the deserializer and yields this fixed
                // message instead.
                if (result.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    throw new Exception("CYMEVEL is down due to maintenance. We'll be back soon. Sorry for inconvenience.");
                }

                // Any other failure expects an error JSON body; an empty body or one without an
                // error_description gives an exception with the default message.
                AuthorizationFailResult failResult = JsonConvert.DeserializeObject<AuthorizationFailResult>(resultJson);
                //if fail response
                throw new Exception(failResult?.ErrorDescription);
            }
        }

        /// <summary>
        /// Performs POST request with empty body
        /// </summary>
        public void Post(string url)
        {
            // The empty string is still sent as a body with Content-Type application/json.
            HttpResponseMessage result = RequestPost(url, string.Empty);

            string stringResult = result.Content.ReadAsStringAsync().Result;

            if (!result.IsSuccessStatusCode)
            {
                //if fail response
                throw new NetworkClientException(result.StatusCode, url, string.Empty, stringResult);
            }
        }

        /// <summary>
        /// Performs POST request with TModel typed serialized to json string
        /// </summary>
        /// <param name="model">TModel model sent in body</param>
        public void Post<TModel>(string url, TModel model)
        {
            // A null model serializes to the text null, which is sent as the body.
            HttpResponseMessage result = RequestPost(url, JsonConvert.SerializeObject(model));

            string stringResult = result.Content.ReadAsStringAsync().Result;

            // The exception's SentContent comes from serializing the model a second time, not from
            // reusing the string that was sent.
            if (!result.IsSuccessStatusCode)
            {
                //if fail response
                throw new NetworkClientException(result.StatusCode, url, JsonConvert.SerializeObject(model), stringResult);
            }
        }

        /// <summary>
        /// Performs POST request that returns TResult typed object deserialized from json string response
        /// </summary>
        /// <param name="model">TModel model of body</param>
        /// <typeparam name="TModel">TModel is type of argument sent to service, serialized as body</typeparam>
        /// <typeparam name="TResult">TResult is type of response, deserialized from json</typeparam>
        public TResult Post<TModel, TResult>(string url, TModel model)
        {
            HttpResponseMessage result = RequestPost(url, JsonConvert.SerializeObject(model));

            string stringResult = result.Content.ReadAsStringAsync().Result;

            if (result.IsSuccessStatusCode)
            {
                // The body is deserialized only for success codes; on failure the raw text goes
                // into the exception's ResultContent.
                return JsonConvert.DeserializeObject<TResult>(stringResult);
            }

            //if fail response
            throw new NetworkClientException(result.StatusCode, url, JsonConvert.SerializeObject(model), stringResult);
        }

        /// <summary>
        /// Use this POST request to return typed object
        /// </summary>
        /// <typeparam name="TResult">TResult is type of response, deserialized from json</typeparam>
        /// <param name="url">POST URL</param>
        public TResult Post<TResult>(string url)
        {
            HttpResponseMessage result = RequestPost(url, string.Empty);

            string stringResult = result.Content.ReadAsStringAsync().Result;

            if (result.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<TResult>(stringResult);
            }

            //if fail response
            throw new NetworkClientException(result.StatusCode, url, string.Empty, stringResult);
        }

        /// <summary>
        /// Shared by every Post overload: wraps the given string as UTF-8 application/json content
        /// and sends it with a fresh client.
        /// </summary>
        protected HttpResponseMessage RequestPost(string url, string stringContent)
        {
            using (HttpClient client = new HttpClient(new HttpClientHandler()))
            {
                // Only emptiness is checked here and IsUserLogged is not consulted, so an expired
                // token is still sent as the Bearer header.
                if (!string.IsNullOrEmpty(Token))
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                }

                HttpContent content = new StringContent(stringContent, Encoding.UTF8, "application/json");

                return client.Post(url, content);
            }
        }

        /// <summary>
        /// Performs GET request with empty result
        /// </summary>
        public void Get(string url, params object[] args)
        {
            HttpResponseMessage result = RequestGet(url, args);

            string stringResult = result.Content.ReadAsStringAsync().Result;

            // The exception records the url template as passed in, not the string produced after
            // the args are formatted into it.
            if (!result.IsSuccessStatusCode)
            {
                //fail response
                throw new NetworkClientException(result.StatusCode, url, string.Empty, stringResult);
            }
        }

        /// <summary>
        /// Performs GET request and parses TResult typed response
        /// </summary>
        public TResult Get<TResult>(string url, params object[] args)
        {
            HttpResponseMessage result = RequestGet(url, args);

            string resultString = result.Content.ReadAsStringAsync().Result;

            // For string results the raw body is returned before the status code is checked, so a
            // failure response comes back as text and no NetworkClientException is thrown.
            if (typeof(TResult) == typeof(string))
            {
                return (TResult)Convert.ChangeType(resultString, typeof(TResult));
            }

            if (result.IsSuccessStatusCode)
            {
                // Default serializer settings are passed explicitly, which behaves like the
                // overload without settings.
                return JsonConvert.DeserializeObject<TResult>(resultString, new JsonSerializerSettings());
            }

            //fail response
            throw new NetworkClientException(result.StatusCode, url, string.Empty, resultString);
        }

        /// <summary>
        /// The url is a composite format string filled by string.Format, for example "items/{0}"
        /// with args [5] becomes "items/5". Literal braces must therefore be doubled, and a
        /// placeholder with no matching arg throws FormatException before any request is made.
        /// </summary>
        protected HttpResponseMessage RequestGet(string url, params object[] args)
        {
            using (HttpClient client = new HttpClient(new HttpClientHandler()))
            {
                if (!string.IsNullOrEmpty(Token))
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                }

                //return result
                return client.Get(string.Format(url, args));
            }
        }

        /// <summary>
        /// Success payload of Authorize; the JSON names are mapped explicitly to the snake_case
        /// fields of the token response.
        /// </summary>
        public class AuthorizationSuccessResult
        {
            [JsonProperty(PropertyName = "access_token")]
            public string AccessToken { get; set; }

            [JsonProperty(PropertyName = "expires_in")]
            public int ExpiresIn { get; set; }

            /// <summary>
            /// Has no JsonProperty attribute, so it binds by property name.
            /// </summary>
            public string Message { get; set; }

            [JsonProperty(PropertyName = "token_type")]
            public string TokenType { get; set; }

            /// <summary>
            /// The JSON value must parse as a Guid, or deserialization of the whole result fails.
            /// </summary>
            [JsonProperty(PropertyName = "userId")]
            public Guid UserId { get; set; }
        }

        /// <summary>
        /// Error payload read by Authorize for failures other than 503; only ErrorDescription is
        /// used, as the message of the exception it throws.
        /// </summary>
        internal class AuthorizationFailResult
        {
            [JsonProperty(PropertyName = "error")]
            public string Error { get; set; }

            [JsonProperty(PropertyName = "error_description")]
	        public string ErrorDescription { get; set; }
        }


    }
}
