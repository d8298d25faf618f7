/*
 * Client log calls: RegisterLog sends the input LogInfo, and GetLogs pages the stored output
 * LogInfo with its Date.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Logs.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface ILogService : IBaseAPIService
    {
        IList<LogInfo> GetLogs(int skip, int take);

        void RegisterLog(Models.API.Logs.Input.LogInfo log);
    }
}
