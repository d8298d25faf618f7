namespace CymeVel.BusinessLogic.Models.Common
{
    /// <summary>
    /// Represents a simple expandable card object
    /// </summary>
    public class SimpleExpandCard
    {
        /// <summary>
        /// Simple expand card header
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Simple expand card expanded header
        /// </summary>
        public string HeaderExpanded { get; set; }

        /// <summary>
        /// Simple expand card content
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Simple expand card content header
        /// </summary>
        public string ContentHeader { get; set; }
    }
}
