namespace CymeVel.BusinessLogic.Models.Common
{
    /// <summary>
    /// Represents the key name model
    /// </summary>
    public class KeyNameModel
    {
        /// <summary>
        /// The unique identifier
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">The value being passed to Key</param>
        /// <param name="name">The value being passed to Name</param>
        public KeyNameModel(string key, string name)
        {
            // Both values are stored as given with no null check. There is no parameterless
            // constructor, so code that creates instances must supply both values.
            Key = key;
            Name = name;
        }
    }
}
