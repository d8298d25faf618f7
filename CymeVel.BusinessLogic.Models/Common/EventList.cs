using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Community.Output;

namespace CymeVel.BusinessLogic.Models.Common
{
    /// <summary>
    /// The class is itself the list of events. Items are added to the instance, and Events returns
    /// this same instance rather than a separate copy.
    /// </summary>
    public class EventList : List<CommunityEvent>
    {
        /// <summary>
        /// The event list heading
        /// </summary>
        public string Heading { get; set; }

        /// <summary>
        /// The events
        /// </summary>
        public List<CommunityEvent> Events => this;

        /// <summary>
        /// Wether these events are featured
        /// </summary>
        public bool Featured { get; set; }
    }
}
