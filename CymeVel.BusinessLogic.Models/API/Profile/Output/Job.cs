using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// A job as received from the service. Description is computed from the title, company and
    /// years, and is not read from JSON.
    /// </summary>
    [ExcludeFromCoverage]
    public class Job : BaseModel
    {
        /// <summary>
        /// The city of the job
        /// </summary>
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        /// <summary>
        /// The company name
        /// </summary>
        [JsonProperty(PropertyName = "companyName")]
        public string Company { get; set; }

        /// <summary>
        /// The job description
        /// </summary>
        public string Description => $"{Title} at {Company}, {StartYear} - {(EndYear == -1 ? "Present" : EndYear.ToString())}";

        /// <summary>
        /// The job end year
        /// </summary>
        [JsonProperty(PropertyName = "endYear")]
        public int EndYear { get; set; }

        /// <summary>
        /// The job identifier
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// The job start year
        /// </summary>
        [JsonProperty(PropertyName = "year")]
        public int StartYear { get; set; }

        /// <summary>
        /// The job state
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        /// <summary>
        /// The job title
        /// </summary>
        [JsonProperty(PropertyName = "jobTitle")]
        public string Title { get; set; }
    }
}
