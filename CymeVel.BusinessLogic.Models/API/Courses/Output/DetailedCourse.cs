using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Courses.Output
{
    /// <summary>
    /// One course with its description and modules, as returned for the details page.
    /// </summary>
    [ExcludeFromCoverage]
    public class DetailedCourse : Course
    {
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "modules")]
        public IList<Module> Modules { get; set; }
    }
}
