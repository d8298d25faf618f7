/*
 * Four boolean recipient filters that AdvSearchOptions holds in its Recipient property. The class
 * offers a count of the set flags and a reset.
 */
using Newtonsoft.Json;

namespace CymeVel.BusinessLogic.Models.API.Community.Input
{
    public class RecipientsOptions
    {
        [JsonProperty("aabp")]
        public bool Aabp { get; set; }

        [JsonProperty("aaep")]
        public bool Aaep { get; set; }

        [JsonProperty("aavmc")]
        public bool Aavmc { get; set; }

        [JsonProperty("externship")]
        public bool Externship { get; set; }

        /// <summary>
        ///     Gets count of filters that are actually applied (are selected).
        /// </summary>
        /// <returns>Count of filters that are applied</returns>
        public int GetAppliedFiltersCount()
        {
            // Each true flag adds one, so the result ranges from 0 to 4. For example, Aabp and
            // Externship set gives 2; AdvSearchOptions adds this number to its own total.
            var appliedFiltersCount = 0;

            if (Aabp)
            {
                ++appliedFiltersCount;
            }

            if (Aaep)
            {
                ++appliedFiltersCount;
            }

            if (Aavmc)
            {
                ++appliedFiltersCount;
            }

            if (Externship)
            {
                ++appliedFiltersCount;
            }

            return appliedFiltersCount;
        }

        /// <summary>
        /// Clears all selections
        /// </summary>
        public void Clear()
        {
            // The chained assignment runs from right to left and sets every flag false, so
            // GetAppliedFiltersCount returns 0 afterwards.
            Externship = Aavmc = Aaep = Aabp = false;
        }
    }
}
