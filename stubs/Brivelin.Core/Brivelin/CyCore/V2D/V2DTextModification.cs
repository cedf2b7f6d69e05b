// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A change of the characters StartIndex to EndIndex (inclusive) of a text.</summary>
    [Serializable]
    public class V2DTextModification
    {
        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public double Scale { get; set; } = 1.0;

        public V2DTextModificationType ModificationType { get; set; }
    }
}
