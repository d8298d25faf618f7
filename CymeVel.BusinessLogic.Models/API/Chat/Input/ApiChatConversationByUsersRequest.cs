/*
 * Request body that names a group of users by Guid under the key users. The list is never
 * initialised here, so it stays null until assigned.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Chat.Input
{
    [ExcludeFromCoverage]
    public class ApiChatConversationByUsersRequest : BaseModel
    {
        [JsonProperty(PropertyName = "users")]
        public List<Guid> Users { get; set; }
    }
}
