/*
 * Holds the display strings for the community area, one string property per label, in groups split
 * by blank lines. The properties carry no JSON attributes, so each serialized key is the property
 * name exactly as written, casing included. Renaming a property therefore changes the key it maps
 * to.
 */
namespace CymeVel.BusinessLogic.Models.API.Translation
{
    public class CommunityTranslation
    {
        /// <summary>
        /// The properties up to this point are written without spaces around get and set; that is
        /// layout only and binds the same as the rest.
        /// </summary>
        public string profile {get;set;}
        public string myProfile {get;set;}
        public string toConnectWithOthers {get;set;}
        public string connectionToUserNotAllowed {get;set;}
        public string connect {get;set;}
        public string disconnect {get;set;}
        public string invitation {get;set;}
        public string invitationSent {get;set;}
        public string vvConnections {get;set;}
        public string mutualConnections {get;set;}
        /// <summary>
        /// From here on, get and set are spaced; the change in style has no effect on binding.
        /// </summary>
        public string cancelInvitation { get; set; }
        public string basicInfo { get; set; }
        public string additionalInfo { get; set; }
        public string connections { get; set; }
        public string mutual { get; set; }
        public string cymevel { get; set; }
        public string loadMore { get; set; }
        public string events { get; set; }
        public string featured { get; set; }
        public string otherEvents { get; set; }
        public string searchYourCommunityByNameInterestsCollege { get; set; }
        public string findNewMembers { get; set; }
        public string advancedSearch { get; set; }
        public string clearAllFilters { get; set; }
        public string editFilters { get; set; }
        public string invitations { get; set; }
        public string sent { get; set; }
        public string received { get; set; }
        public string myCommunity { get; set; }
        public string startBuildingYourCommunityToday { get; set; }
        public string expandYourCommunity { get; set; }
        public string applyFilters { get; set; }
        public string toRefineYourSearchResults { get; set; }
        public string newMembers { get; set; }
        public string obdarelStudentReps { get; set; }
        public string collegeOrUniversity { get; set; }
        public string nameOfInstitution { get; set; }
        /// <summary>
        /// graduationYear and educationalLevel share their names with JSON keys in the profile
        /// BasicInfo models, but here each holds label text, not a year or level value.
        /// </summary>
        public string graduationYear { get; set; }
        public string educationalLevel { get; set; }
        public string scholarshipExternshipRecipients { get; set; }
        public string interestPractice { get; set; }
        public string affiliation { get; set; }
        public string selectYourGraduationYear { get; set; }
        public string selectYourEducationalLevel { get; set; }
        public string selectTheDesiredProgram { get; set; }
        public string selectInterest { get; set; }
        public string areaOfExperiseSpecialty { get; set; }
        public string selectExpertise { get; set; }
        public string chooseTheDesiredAffiliation { get; set; }
        public string selectOrganizationAffiliation { get; set; }

        /// <summary>
        /// This second group holds the inbox, message search, suggested friends and primary
        /// interest strings; primaryInterest is a label, not the user's chosen interest.
        /// </summary>
        public string myInbox { get; set; }
        public string suggestedFriends { get; set; }
        public string primaryInterest { get; set; }
        public string searchWithinMessages { get; set; }
        public string searchResults { get; set; }
        public string typeANameToStartConversation { get; set; }
        public string writeYourNewMessage { get; set; }

        /// <summary>
        /// The last group is a two-string pair: updateYourProfile and the matching
        /// updateYourProfileContent string.
        /// </summary>
        public string updateYourProfile { get; set; }
        public string updateYourProfileContent { get; set; }
    }
}
