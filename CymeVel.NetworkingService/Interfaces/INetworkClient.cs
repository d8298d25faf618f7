using System;

namespace CymeVel.NetworkingService.Interfaces
{
    /// <summary>
    /// Contract for the client; tokens and expiry are set by the caller, and IsUserLogged is
    /// derived only from them.
    /// </summary>
    public interface INetworkClient
    {
        DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// False when the token is empty, the expiry is missing, or the expiry is before the
        /// current time.
        /// </summary>
        bool IsUserLogged { get; }

        string Token { get; set; }

        /// <summary>
        /// Throws on maintenance, on rejected credentials and on lost connection; on success the
        /// caller must store the token and expiry.
        /// </summary>
        NetworkClient.AuthorizationSuccessResult Authorize(string url, string login, string password);
        
        /// <summary>
        /// Performs POST request with empty body
        /// </summary>
        void Post(string url);
        
        /// <summary>
        /// Performs POST request with TModel typed serialized to json string
        /// </summary>
        /// <param name="model">TModel of body to be serialized as json string and sent as body in POST</param>
        void Post<TModel>(string url, TModel model);

        /// <summary>
        /// Performs POST request that returns TResult typed object deserialized from json string response
        /// </summary>
        /// <param name="model">First type is type of model sent in body</param>
        /// <typeparam name="TModel">TModel is type of argument sent to service, serialized as body</typeparam>
        /// <typeparam name="TResult">TResult is type of response, deserialized from json</typeparam>
        TResult Post<TModel, TResult>(string url, TModel model);
        
        /// <summary>
        /// Use this POST request to return typed object
        /// </summary>
        /// <typeparam name="TResult">TResult is type of response, deserialized from json</typeparam>
        /// <param name="url">POST URL</param>
        TResult Post<TResult>(string url);

        /// <summary>
        /// Performs GET request with empty result
        /// </summary>
        void Get(string url, params object[] args);

        /// <summary>
        /// Performs GET request and parses TResult typed response
        /// </summary>
        TResult Get<TResult>(string url, params object[] args);
    }
}
