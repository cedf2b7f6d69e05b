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
    }
}
