/*
 * A user shape with fewer fields than User: avatar, badges, education level, names, graduation
 * year, int id, connection flag, last login and university. Unlike User, the graduation year is a
 * non-nullable int and the university key starts with a capital letter.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Community.Output
{
    [ExcludeFromCoverage]
    public class UserOld : BaseModel
    {
        [JsonProperty(PropertyName = "avatar")]
        public string AvatarUrl { get; set; }

        [JsonProperty(PropertyName = "badges")]
        public IList<string> Badges { get; set; }

        [JsonProperty(PropertyName = "educationalLevel")]
        public string EducationalLevel { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// An absent key leaves 0 here, while an explicit JSON null fails deserialization because
        /// int cannot hold null.
        /// </summary>
        [JsonProperty(PropertyName = "graduationYear")]
        public int GraduationYear { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "connected")]
        public bool IsConnected { get; set; }

        [JsonProperty(PropertyName = "lastLogin")]
        public DateTime? LastLogin { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// When reading, Json.NET falls back to case-insensitive key matching, so "university" also
        /// binds here; when writing, it uses this exact casing.
        /// </summary>
        [JsonProperty(PropertyName = "University")]
        public string University { get; set; }
    }
}
