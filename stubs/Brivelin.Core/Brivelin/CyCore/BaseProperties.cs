// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>Base of an object's properties, as the property dialogs show them.</summary>
    [Serializable]
    public class BaseProperties
    {
        public string ObjectName { get; set; }

        /// <summary>What the properties belong to (a document, a building ...).</summary>
        [NonSerialized] private object parent;

        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
