/*
 * Holds one course as the server's JSON lists it, with Newtonsoft mapping each camel-case key onto
 * the property carrying that JsonProperty name; DetailedCourse inherits every field and adds the
 * description and modules.
 */
using System;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Courses.Output
{
    /// <summary>
    /// Course as listed by the server; Color is a hex string and LastAttempt stays null until the
    /// user starts the course.
    /// </summary>
    [ExcludeFromCoverage]
    public class Course : BaseModel
    {
        /// <summary>
        /// A key absent from the JSON leaves this at the default 0.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "category")]
        public string Category { get; set; }

        [JsonProperty(PropertyName = "color")]
        public string Color { get; set; }

        [JsonProperty(PropertyName = "iconUrl")]
        public string IconUrl { get; set; }

        [JsonProperty(PropertyName = "completedModulesCount")]
        public int CompletedModulesCount { get; set; }

        [JsonProperty(PropertyName = "allModulesCount")]
        public int AllModulesCount { get; set; }

        /// <summary>
        /// Nullable, so a missing or null lastAttempt key gives null instead of DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "lastAttempt")]
        public DateTime? LastAttempt { get; set; }

        [JsonProperty(PropertyName = "isFavourite")]
        public bool IsFavourite { get; set; }
    }
}
