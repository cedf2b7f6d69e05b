// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A list of object GUIDs.</summary>
    public class GuidCollList : List<Guid>
    {
    }
}
