/*
 * Reads and submits exception log records on the server. Reading is paged, and registering posts a
 * record with no result.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Logs.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class LogService : BaseAPIService, ILogService
    {
        private readonly INetworkClient networkClient;

        public LogService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// skip 20 and take 10 give "?take=10&amp;skip=20", which is the third page of ten.
        /// </summary>
        public IList<LogInfo> GetLogs(int skip, int take)
        {
            string uri = $"{BaseUrl}/mobile/exception?take={take}&skip={skip}";
            return networkClient.Get<IList<LogInfo>>(uri);
        }

        /// <summary>
        /// Takes the input LogInfo type, which is a different class from the output LogInfo that
        /// GetLogs returns.
        /// </summary>
        public void RegisterLog(Models.API.Logs.Input.LogInfo log)
        {
            string uri = $"{BaseUrl}/mobile/exception/register";
            networkClient.Post(uri, log);
        }
    }
}
