/*
 * Keeps at most one SignalR connection per instance, opens it with a given access token and
 * replaces it whenever a new connection is requested. Server calls for new messages and for
 * notification checks are forwarded to static events, so subscribers receive them whichever
 * instance raised them.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.BusinessLogic.Models.API.Chat.Output;

namespace CymeVel.BusinessLogic.API
{
    //https://dotnet.microsoft.com/en-us/apps/aspnet/signalr
    public class ChatHubService : BaseAPIService, IChatHubService
    {
        /// <summary>
        /// These events are static, so subscribers attach once and hear every instance, and the
        /// raising instance is passed as the sender.
        /// </summary>
        public static event EventHandler<ApiChatMessageResponse> Message;
        public static event EventHandler CheckoutNotifications;
        
        private const string NewMessageEventName = "addNewMessageToPage";
        private const string CheckoutNotificationsEventName = "checkOutNotifications";
        
        private const string HubName = "ChatHub";
        private HubConnection hubConnection;
        
        private void OnCheckoutNotifications()
        {
            CheckoutNotifications?.Invoke(this, EventArgs.Empty);
        }
        
        private void OnMessage(ApiChatMessageResponse obj)
        {
            Message?.Invoke(this, obj);
        }

        public void ConnectToHub(string accessToken)
        {
            try
            {
                if (hubConnection != null)
                {
                    // The previous connection is disposed first, so repeated logins or refreshes
                    // do not leave old connections receiving events.
                    Disconnect();
                }
                
                hubConnection = new HubConnectionBuilder()
                    .WithUrl($"{Url}/{HubName}", options =>
                    {
                        // The token is captured once here, so after a refresh the hub must be
                        // rebuilt through this method before it uses the new token.
                        options.AccessTokenProvider = () => Task.FromResult(accessToken);
                    })
                    .Build();

                hubConnection.On<ApiChatMessageResponse>(NewMessageEventName, OnMessage);
                hubConnection.On(CheckoutNotificationsEventName, OnCheckoutNotifications);

                // The connection is started in the background without awaiting, so this returns
                // before the hub is connected and start failures are not observed here. The task
                // starts this connection, even if the field is replaced or cleared meanwhile.
                var connection = hubConnection;
                Task.Run(async () => { await connection.StartAsync();});
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Calling this again, or before any connect, does nothing.
        /// </summary>
        public void Disconnect()
        {
            if (hubConnection != null)
            {
                hubConnection.DisposeAsync();
                hubConnection = null;
            }
        }
    }
}
