// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>What a document file holds: the document's model objects and its foils.</summary>
    [Serializable]
    public class DocumentData
    {
        public Guid DocumentGuid;
        public IBaseObject[] Objects;
        public IBaseObject[] Foils;
        public Dictionary<string, string> Properties = new Dictionary<string, string>();
        /// <summary>The document's view managers; of each view: its id and those of its view manager, view foil and active foil (files written before hold none).</summary>
        [System.Runtime.Serialization.OptionalField]
        public ViewMan[] ViewMans;
        [System.Runtime.Serialization.OptionalField]
        public List<Guid[]> Views;
    }
}
