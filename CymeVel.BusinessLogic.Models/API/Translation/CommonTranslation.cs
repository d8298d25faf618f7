/*
 * Holds four display strings; without JSON attributes, each property name is itself the serialized
 * key.
 */
namespace CymeVel.BusinessLogic.Models.API.Translation
{
    public class CommonTranslation
    {
        public string accept { get; set; }
        public string decline { get; set; }
        public string cancel { get; set; }

        public string badges { get; set; }
    }
}
