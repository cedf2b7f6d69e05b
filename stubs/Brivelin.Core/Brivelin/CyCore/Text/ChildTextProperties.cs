// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Text
{
    /// <summary>How a text that belongs to another object follows it: placed by its object, its text made by its object.</summary>
    [Serializable]
    public class ChildTextProperties
    {
        /// <summary>Whether the object places the text (else it stays where it was put).</summary>
        public bool AutoPlace { get; set; } = true;

        /// <summary>Whether the object makes the text's content (else it keeps what was typed).</summary>
        public bool AutoText { get; set; } = true;
    }
}
