// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.V2D
{
    /// <summary>The changes of spans of a text.</summary>
    [Serializable]
    public class V2DTextModifier
    {
        public List<V2DTextModification> Modifications { get; } = new List<V2DTextModification>();
    }
}
