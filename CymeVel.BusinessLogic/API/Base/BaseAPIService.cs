/*
 * Holds the server address and the Android and iOS keys in static fields, each read once from
 * Configuration.GetConfiguration() when the class is first used. Instance properties read and
 * write those shared fields.
 */
using CymeVel.BusinessLogic.Base;
using CymeVel.BusinessLogic.Interfaces.API.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.API.Base
{
    public abstract class BaseAPIService : BaseService, IBaseAPIService
    {
        public static string Url = Configuration.GetConfiguration().ApiUrl;

        [ExcludeFromCoverage]
        public string BaseUrl
        {
            get => Url;
            // Writes the static field, so a new address applies to every derived service,
            // including instances already created, from their next request on.
            set => Url = value;
        }

        public static string AppcenterAndroid = Configuration.GetConfiguration().AppcenterAndroid;
        [ExcludeFromCoverage]
        public string AppcenterAndroidKey
        {
            get => AppcenterAndroid;
            set => AppcenterAndroid = value;
        }

        public static string AppcenterIOS = Configuration.GetConfiguration().AppcenterIOS;
        [ExcludeFromCoverage]
        public string AppcenterIOSKey
        {
            get => AppcenterIOS;
            set => AppcenterIOS = value;
        }
    }
}
