/*
 * A community member profile as JSON. It carries the email and names, school and graduation,
 * location, education level and title, avatar and last login, and identifiers. It also carries
 * several recipient and rep flags, badges, connection and invitation state, and a computed
 * FullName. Most keys are camelCase, but the recipient and rep flags use snake_case, which the
 * property names copy. SchoolId, Graduation, LastLogin, Optpublic and Guid are nullable, so the
 * payload may send null for them.
 */
using System;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.BusinessLogic.Models.Enums;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Community.Output
{
    [ExcludeFromCoverage]
    public class User : BaseModel
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "school")]
        public string School { get; set; }

        [JsonProperty(PropertyName = "schoolId")]
        public int? SchoolId { get; set; }

        [JsonProperty(PropertyName = "graduation")]
        public int? Graduation { get; set; }

        [JsonProperty(PropertyName = "zip")]
        public string Zip { get; set; }

        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        [JsonProperty(PropertyName = "educationalLevel")]
        public string EducationalLevel { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "avatar")]
        public string AvatarUrl { get; set; }

        [JsonProperty(PropertyName = "lastLogin")]
        public DateTime? LastLogin { get; set; }

        /// <summary>
        /// UserId is an int and Guid is a separate nullable Guid; the class treats them as
        /// independent values and does not link them.
        /// </summary>
        [JsonProperty(PropertyName = "userId")]
        public int UserId { get; set; }

        /// <summary>
        /// Optpublic is a nullable bool, so it has three states: true, false, or null when the key
        /// carries null.
        /// </summary>
        [JsonProperty(PropertyName = "optpublic")]
        public bool? Optpublic { get; set; }

        [JsonProperty(PropertyName = "is_aavmc_recipient")]
        public bool Is_aavmc_recipient { get; set; }

        [JsonProperty(PropertyName = "is_aabp_recipient")]
        public bool Is_aabp_recipient { get; set; }

        [JsonProperty(PropertyName = "is_aaep_recipient")]
        public bool Is_aaep_recipient { get; set; }

        [JsonProperty(PropertyName = "is_bovineequine_recipient")]
        public bool Is_bovineequine_recipient { get; set; }

        [JsonProperty(PropertyName = "is_rep")]
        public bool Is_rep { get; set; }

        [JsonProperty(PropertyName = "badges")]
        public string[] Badges { get; set; }

        [JsonProperty(PropertyName = "guid")]
        public Guid? Guid { get; set; }

        [JsonProperty(PropertyName = "isConnected")]
        public bool IsConnected { get; set; }

        [JsonProperty(PropertyName = "isInvitationInitiator")]
        public bool IsInvitationInitiator { get; set; }

        [JsonProperty(PropertyName = "invitationStatus")]
        public InvitationStatus InvitationStatus { get; set; }

        [JsonProperty(PropertyName = "isUserActionsEnabled")]
        public bool IsUserActionsEnabled { get; set; }

        [JsonProperty(PropertyName = "primaryInterest")]
        public string PrimaryInterest { get; set; }

        [JsonProperty(PropertyName = "optCommunity")]
        public bool OptCommunity { get; set; }

        /// <summary>
        /// FullName is computed on each read by joining the names with one space. If FirstName is
        /// null and LastName is "B", the result is " B". It has no JsonProperty attribute and no
        /// setter, so Json.NET writes it under the key FullName but cannot set it when reading.
        /// </summary>
        public string FullName => FirstName + " " + LastName;
    }
}
