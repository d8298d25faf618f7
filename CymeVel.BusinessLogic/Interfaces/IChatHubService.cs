/*
 * Connects to a chat hub with an access token, and disconnects from it.
 */
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces
{
    public interface IChatHubService : IBaseAPIService
    {
        void ConnectToHub(string accessToken);

        void Disconnect();
    }
}
