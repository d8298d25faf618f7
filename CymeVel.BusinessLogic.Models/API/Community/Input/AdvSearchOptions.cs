/*
 * Holds the advanced community search filters exchanged as JSON and counts how many are selected.
 * The constructor fills every array and both nested option objects, so GetAppliedFiltersCount and
 * Clear can read them without null checks. RecipientsOptions and SpecialtyOptions each supply
 * their own count and reset, and this class adds and calls them.
 */
using System;
using Newtonsoft.Json;

namespace CymeVel.BusinessLogic.Models.API.Community.Input
{
    public class AdvSearchOptions
    {
        /// <summary>
        /// DefaultValueHandling.Include makes the key be written even when the value equals its
        /// default, so an empty array is still sent.
        /// </summary>
        [JsonProperty("eduLevels", DefaultValueHandling = DefaultValueHandling.Include)]
        public int[] EduLevel { get; set; }

        [JsonProperty("graduation")]
        public int? Graduation { get; set; }

        [JsonProperty("interests", DefaultValueHandling = DefaultValueHandling.Include)]
        public Guid[] Interests { get; set; }

        [JsonProperty("newmember")]
        public bool Newmember { get; set; }

        [JsonProperty("organizations", DefaultValueHandling = DefaultValueHandling.Include)]
        public int[] Organizations { get; set; }

        [JsonProperty("recipient")]
        public RecipientsOptions Recipient { get; set; }

        [JsonProperty("school")]
        public int? School { get; set; }

        [JsonProperty("specialty")]
        public SpecialtyOptions Specialty { get; set; }

        [JsonProperty("studentrep")]
        public bool? Studentrep { get; set; }

        /// <summary>
        /// GetAppliedFiltersCount reads Length on each array and calls into both nested objects, so
        /// these members must be non-null; starting them empty gives a count of 0.
        /// </summary>
        public AdvSearchOptions()
        {
            EduLevel = new int[0];
            Interests = new Guid[0];
            Organizations = new int[0];
            Recipient = new RecipientsOptions();
            Specialty = new SpecialtyOptions();
        }

        /// <summary>
        ///     Gets count of filters that are actually applied (are selected).
        /// </summary>
        /// <returns>Count of filters that are applied</returns>
        public int GetAppliedFiltersCount()
        {
            // Each scalar filter that is set counts once, each array entry counts once, and the
            // nested objects add their set flags. For example, School = 5, Newmember = true, two
            // Interests and Surgery ticked gives 1 + 1 + 2 + 1 = 5.
            var appliedFiltersCount = 0;

            if (School != null)
            {
                ++appliedFiltersCount;
            }

            if (Graduation != null)
            {
                ++appliedFiltersCount;
            }

            if (Newmember)
            {
                ++appliedFiltersCount;
            }

            // Studentrep counts whenever it has a value, so false counts as an applied filter just
            // as true does.
            if (Studentrep != null)
            {
                ++appliedFiltersCount;
            }

            appliedFiltersCount += EduLevel.Length;
            appliedFiltersCount += Interests.Length;
            appliedFiltersCount += Organizations.Length;
            appliedFiltersCount += Recipient.GetAppliedFiltersCount();
            appliedFiltersCount += Specialty.GetAppliedFiltersCount();
            
            return appliedFiltersCount;
        }

        /// <summary>
        /// Clears all selections
        /// </summary>
        public void Clear()
        {
            // Clear gives the arrays new empty instances but resets Recipient and Specialty in
            // place. Any reference already held to those nested objects stays valid and sees the
            // reset, and the total count returns to 0.
            School = null;
            Graduation = null;
            Newmember = false;
            Studentrep = null;

            EduLevel = new int[0];
            Interests = new Guid[0];
            Organizations = new int[0];
            Recipient.Clear();
            Specialty.Clear();
        }
    }
}
