/*
 * Wraps the account endpoints for login, token refresh, logout and password reset on a shared
 * network client. A successful login or refresh stores the new token on that client and reconnects
 * the chat hub with it. Logout clears both, so later requests and the hub follow the current
 * session.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API;
using CymeVel.Common;
using CymeVel.NetworkingService.Exceptions;
using CymeVel.NetworkingService.Interfaces;
using static CymeVel.NetworkingService.NetworkClient;

namespace CymeVel.BusinessLogic.API
{
    public class AccountService : BaseAPIService, IAccountService
    {
        private readonly INetworkClient networkClient;
        private readonly IChatHubService chatHubService;

        public AccountService(INetworkClient networkClient, IChatHubService chatHubService)
        {
            this.networkClient = networkClient;
            this.chatHubService = chatHubService;
        }
        
        public RefreshTokenResponse RefreshToken(string token)
        {
            try
            {
                var result = networkClient.Post<ApiRefreshTokenRequest, RefreshTokenResponse>($"{BaseUrl}/mobile/account/refreshToken", new ApiRefreshTokenRequest { Token = token });
                if (result.Succeeded)
                {
                    networkClient.Token = result.Token;
                    chatHubService.ConnectToHub(result.Token);
                }
                return result;
            }
            catch (NetworkClientException ex)
            {
                // A rejected token gives a new default response. Any other HTTP error has its body
                // parsed as the response, and exceptions of other types propagate to the caller.
                if (ex.StatusCode == HttpStatusCode.Unauthorized || ex.StatusCode == HttpStatusCode.Forbidden)
                {
                    return new RefreshTokenResponse();
                }
                return JsonConvert.DeserializeObject<RefreshTokenResponse>(ex.ResultContent);
            }
        }

        public AuthorizationSuccessResult Login(string login, string password)
        {
            AuthorizationSuccessResult result;
            try
            {
                result = networkClient.Authorize($"{BaseUrl}/mobile/login", login, password);
                networkClient.Token = result.AccessToken;
                // ExpiresIn is in seconds, so a value of 3600 sets the expiry one hour after the
                // current system time.
                networkClient.ExpirationDate = SystemTime.Current.AddSeconds(result.ExpiresIn);
                // The token and expiry are stored even when the token is empty, but the hub is
                // only connected with a non-empty token.
                if (!string.IsNullOrEmpty(result.AccessToken))
                {
                    chatHubService.ConnectToHub(result.AccessToken);
                }
            }
            catch (InternetConnectionException)
            {
                // Connectivity failures reach the caller, while every other failure becomes a
                // result that carries only the message.
                throw;
            }
            catch (Exception ex)
            {
                result = new AuthorizationSuccessResult { Message = ex.Message };
            }

            return result;
        }
        
        public void Logout()
        {
            // If this post throws, the token, the expiry and the hub connection stay unchanged.
            networkClient.Post($"{BaseUrl}/mobile/logout");
            networkClient.Token = null;
            networkClient.ExpirationDate = null;
            chatHubService.Disconnect();
        }
        
        public void ResetPassword(string mail)
        {
            networkClient.Post($"{BaseUrl}/mobile/profile/resetpassword?email=" + WebUtility.UrlEncode(mail));
        }
    }
}
