/*
 * Newtonsoft maps the id, content and answers keys into these properties, and each entry of
 * answers becomes an Answer with its own percentage.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Modules.Output
{
    /// <summary>
    /// The quiz question of a module with its answers.
    /// </summary>
    [ExcludeFromCoverage]
    public class Question : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }

        /// <summary>
        /// Stays null if the answers key is missing.
        /// </summary>
        [JsonProperty(PropertyName = "answers")]
        public IList<Answer> Answers { get; set; }
    }
}
