// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A list of GUIDs (references to objects by their GUID).</summary>
    [Serializable]
    public class GuidCollList : List<Guid>
    {
    }
}
