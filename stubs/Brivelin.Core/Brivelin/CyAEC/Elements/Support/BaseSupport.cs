// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Support
{
    /// <summary>A support (column) standing in a story.</summary>
    public class BaseSupport : AECElement
    {
    }
}
