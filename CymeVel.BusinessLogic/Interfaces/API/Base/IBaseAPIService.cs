using CymeVel.BusinessLogic.Interfaces.Base;

namespace CymeVel.BusinessLogic.Interfaces.API.Base
{
    /// <summary>
    /// Settings shared by every service that calls the web API; setting them on one service sets
    /// them for all.
    /// </summary>
    public interface IBaseAPIService : IBaseService
    {
        string BaseUrl { get; set; }

        string AppcenterAndroidKey { get; set; }

        string AppcenterIOSKey { get; set; }
    }
}
