/*
 * Holds 22 boolean specialty filters for the community search, each bound to a lowercase JSON key.
 * MarkAsChecked first calls Clear and then sets flags from a list of string keys.
 * GetAppliedFiltersCount counts the set flags and Clear resets all of them. AdvSearchOptions adds
 * this count to its own total and calls Clear when it resets.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CymeVel.BusinessLogic.Models.API.Community.Input
{
    public class SpecialtyOptions
    {
        /// <summary>
        /// These key strings are the same literals MarkAsChecked compares against. Adding or
        /// renaming a specialty therefore means updating the property, its attribute, the check in
        /// GetAppliedFiltersCount, the line in Clear and the branch in MarkAsChecked together.
        /// </summary>
        [JsonProperty("anesthesiology")]
        public bool Anesthesiology { get; set; }

        [JsonProperty("animalwelfare")]
        public bool Animalwelfare { get; set; }

        [JsonProperty("behavior")]
        public bool Behavior { get; set; }

        [JsonProperty("clinicalpharmacology")]
        public bool Clinicalpharmacology { get; set; }

        [JsonProperty("dentistry")]
        public bool Dentistry { get; set; }

        [JsonProperty("dermatology")]
        public bool Dermatology { get; set; }

        [JsonProperty("emergencyandcriticalcare")]
        public bool Emergencyandcriticalcare { get; set; }

        [JsonProperty("equinemedicine")]
        public bool Equinemedicine { get; set; }

        [JsonProperty("internalmedicine")]
        public bool Internalmedicine { get; set; }

        [JsonProperty("laboratorymedicine")]
        public bool Laboratorymedicine { get; set; }

        [JsonProperty("microbiology")]
        public bool Microbiology { get; set; }

        [JsonProperty("nutrition")]
        public bool Nutrition { get; set; }

        [JsonProperty("ophthalmology")]
        public bool Ophthalmology { get; set; }

        [JsonProperty("pathology")]
        public bool Pathology { get; set; }

        [JsonProperty("preventivemedicine")]
        public bool Preventivemedicine { get; set; }

        [JsonProperty("radiology")]
        public bool Radiology { get; set; }

        [JsonProperty("sportsmedicineandrehabilitation")]
        public bool Sportsmedicineandrehabilitation { get; set; }

        [JsonProperty("surgery")]
        public bool Surgery { get; set; }

        [JsonProperty("theriogenology")]
        public bool Theriogenology { get; set; }

        [JsonProperty("toxicology")]
        public bool Toxicology { get; set; }

        [JsonProperty("veterinarypractitioners")]
        public bool Veterinarypractitioners { get; set; }

        [JsonProperty("zoologicalmedicine")]
        public bool Zoologicalmedicine { get; set; }

        /// <summary>
        ///     Gets count of filters that are actually applied (are selected).
        /// </summary>
        /// <returns>Count of filters that are applied</returns>
        public int GetAppliedFiltersCount()
        {
            // Each of the 22 flags adds one when true, so the result ranges from 0 to 22 and the
            // order of checks has no effect. For example, Surgery, Radiology and Dentistry set
            // gives 3.
            var appliedFiltersCount = 0;

            if (Anesthesiology)
            {
                ++appliedFiltersCount;
            }

            if (Animalwelfare)
            {
                ++appliedFiltersCount;
            }

            if (Behavior)
            {
                ++appliedFiltersCount;
            }

            if (Clinicalpharmacology)
            {
                ++appliedFiltersCount;
            }

            if (Dentistry)
            {
                ++appliedFiltersCount;
            }

            if (Dermatology)
            {
                ++appliedFiltersCount;
            }

            if (Emergencyandcriticalcare)
            {
                ++appliedFiltersCount;
            }

            if (Equinemedicine)
            {
                ++appliedFiltersCount;
            }

            if (Internalmedicine)
            {
                ++appliedFiltersCount;
            }

            if (Laboratorymedicine)
            {
                ++appliedFiltersCount;
            }

            if (Microbiology)
            {
                ++appliedFiltersCount;
            }

            if (Nutrition)
            {
                ++appliedFiltersCount;
            }

            if (Ophthalmology)
            {
                ++appliedFiltersCount;
            }

            if (Pathology)
            {
                ++appliedFiltersCount;
            }

            if (Preventivemedicine)
            {
                ++appliedFiltersCount;
            }

            if (Radiology)
            {
                ++appliedFiltersCount;
            }

            if (Sportsmedicineandrehabilitation)
            {
                ++appliedFiltersCount;
            }

            if (Surgery)
            {
                ++appliedFiltersCount;
            }

            if (Theriogenology)
            {
                ++appliedFiltersCount;
            }

            if (Toxicology)
            {
                ++appliedFiltersCount;
            }

            if (Veterinarypractitioners)
            {
                ++appliedFiltersCount;
            }

            if (Zoologicalmedicine)
            {
                ++appliedFiltersCount;
            }
            
            return appliedFiltersCount;
        }

        /// <summary>
        ///     Clears all selections and marks the specialties with the given keys as checked
        /// </summary>
        /// <param name="keys">List of keys of the specialties</param>
        public void MarkAsChecked(List<string> keys)
        {
            // clear selections
            Clear();

            // mark specialties
            foreach (var key in keys)
            {

                // Keys are compared with C# string ==, which is ordinal and case-sensitive, so
                // "Surgery" or " surgery" set nothing. An unknown key falls through every branch
                // and is skipped, and a duplicate just sets the same flag again. For example,
                // ["surgery", "Radiology", "surgery"] leaves only Surgery set, for a count of 1.
                // An empty list leaves everything cleared. A null list throws at the foreach after
                // Clear has already reset the flags.
                if (key == "anesthesiology")
                {
                    // A matched key only ever sets its flag to true; no branch sets false, so the
                    // earlier Clear is the only thing that unsets flags from a previous call.
                    Anesthesiology = true;
                }
                else if (key == "animalwelfare")
                {
                    Animalwelfare = true;
                }
                else if (key == "behavior")
                {
                    Behavior = true;
                }
                else if (key == "clinicalpharmacology")
                {
                    Clinicalpharmacology = true;
                }
                else if (key == "dentistry")
                {
                    Dentistry = true;
                }
                else if (key == "dermatology")
                {
                    Dermatology = true;
                }
                else if (key == "emergencyandcriticalcare")
                {
                    Emergencyandcriticalcare = true;
                }
                else if (key == "equinemedicine")
                {
                    Equinemedicine = true;
                }
                else if (key == "internalmedicine")
                {
                    Internalmedicine = true;
                }
                else if (key == "laboratorymedicine")
                {
                    Laboratorymedicine = true;
                }
                else if (key == "microbiology")
                {
                    Microbiology = true;
                }
                else if (key == "nutrition")
                {
                    Nutrition = true;
                }
                else if (key == "ophthalmology")
                {
                    Ophthalmology = true;
                }
                else if (key == "pathology")
                {
                    Pathology = true;
                }
                else if (key == "preventivemedicine")
                {
                    Preventivemedicine = true;
                }
                else if (key == "radiology")
                {
                    Radiology = true;
                }
                else if (key == "sportsmedicineandrehabilitation")
                {
                    Sportsmedicineandrehabilitation = true;
                }
                else if (key == "surgery")
                {
                    Surgery = true;
                }
                else if (key == "theriogenology")
                {
                    Theriogenology = true;
                }
                else if (key == "toxicology")
                {
                    Toxicology = true;
                }
                else if (key == "veterinarypractitioners")
                {
                    Veterinarypractitioners = true;
                }
                else if (key == "zoologicalmedicine")
                {
                    // Last branch: a key that does not match here has matched nothing, and the
                    // loop moves on without changing any flag.
                    Zoologicalmedicine = true;
                }
            }
        }

        /// <summary>
        /// Clears all selections
        /// </summary>
        public void Clear()
        {
            // Resets each of the 22 flags, after which GetAppliedFiltersCount returns 0.
            // MarkAsChecked and AdvSearchOptions.Clear both rely on this covering every flag, so a
            // new specialty must be added here too.
            Anesthesiology = false;
            Animalwelfare = false;
            Behavior = false;
            Clinicalpharmacology = false;
            Dentistry = false;
            Dermatology = false;
            Emergencyandcriticalcare = false;
            Equinemedicine = false;
            Internalmedicine = false;
            Laboratorymedicine = false;
            Microbiology = false;
            Nutrition = false;
            Ophthalmology = false;
            Pathology = false;
            Preventivemedicine = false;
            Radiology = false;
            Sportsmedicineandrehabilitation = false;
            Surgery = false;
            Theriogenology = false;
            Toxicology = false;
            Veterinarypractitioners = false;
            Zoologicalmedicine = false;
        }
    }
}
