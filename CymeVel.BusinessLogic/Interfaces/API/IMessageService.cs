/*
 * Sends a contact message as three separate values; topic is a dictionary Topic id.
 */
using CymeVel.BusinessLogic.Models.API.Message.Input;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IMessageService : IBaseAPIService
    {
        void SendMessage(string message, int topic, string environment);
    }
}
