// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.V2D
{
    /// <summary>How a span of a text is changed.</summary>
    public enum V2DTextModificationType
    {
        Character,
        Superscript,
        Subscript
    }
}
