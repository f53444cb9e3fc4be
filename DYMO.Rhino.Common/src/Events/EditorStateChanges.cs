using System.Collections.Generic;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Events
{
    /// <summary>
    /// Contains Editor state and list of Editor state properties that have changed
    /// </summary>
    public class EditorStateChanges
    {
        /// <summary>
        /// Both properties start as null until assigned.
        /// </summary>
        public EditorStateChanges()
        {
        }

        /// <summary>
        /// The full new state
        /// </summary>
        public EditorState EditorState { get; set; }

        /// <summary>
        /// The set of properties that have changed
        /// </summary>
        public List<string> ChangedProperties { get; set; }
        
    }
}
