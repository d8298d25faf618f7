/*
 * Loads configuration.json from this assembly's embedded resources once and returns the same
 * parsed settings on every later call. A double-checked lock makes sure that concurrent first
 * calls parse the file only once.
 */
using Newtonsoft.Json;
using System.Reflection;

namespace CymeVel.BusinessLogic
{
    public static class Configuration
    {
        private static ConfigurationSettings configurationSettings = null;
        private static readonly object padlock = new object();
        private static string configurationFileName = "configuration.json";

        public static ConfigurationSettings GetConfiguration()
        {
            if (configurationSettings == null)
            {
                lock (padlock)
                {
                    if (configurationSettings == null)
                    {
                        configurationSettings = GetConfigFromJson();
                    }
                }
            }

            return configurationSettings;
        }

        private static ConfigurationSettings GetConfigFromJson()
        {
            var mobileConfiguration = ResourceLoader.GetEmbeddedResourceString(typeof(ConfigurationSettings).GetTypeInfo().Assembly, configurationFileName);
            if (string.IsNullOrEmpty(mobileConfiguration))
            {
                // A missing or empty resource yields null, so the cached field stays null and
                // every later GetConfiguration call tries to load the file again.
                return null;
            }
            return JsonConvert.DeserializeObject<ConfigurationSettings>(mobileConfiguration);
        }
    }
}
