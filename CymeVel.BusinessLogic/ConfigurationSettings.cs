/*
 * Holds the values read from the embedded JSON configuration file.
 */
namespace CymeVel.BusinessLogic
{
    public class ConfigurationSettings
    {
        public string ApiUrl { get; set; }
        public string AppcenterAndroid { get; set; }
        public string AppcenterIOS { get; set; }
    }
}
