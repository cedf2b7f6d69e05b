// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
    /// <summary>A list of pixel lines.</summary>
    public class LinePixList : List<LinePix>
    {
    }
}
