/*
 * Packs a message text, a topic number and an environment name into a MessageEntry and posts it to
 * the server's send endpoint.
 */
using System;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Message.Input;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class MessageService: BaseAPIService, IMessageService
    {
        private readonly INetworkClient networkClient;

        public MessageService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        public void SendMessage(string message, int topic, string environment)
        {
            // The three arguments become the fields of the request body; nothing is checked or
            // changed before sending.
            MessageEntry messageToSend = new MessageEntry { Body = message, Topic = topic, Environment = environment};
            string uri = $"{BaseUrl}/mobile/send/message";
            networkClient.Post(uri, messageToSend);
        }
    }
}
