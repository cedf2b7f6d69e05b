// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A list of object ids.</summary>
    [Serializable]
    public class GuidCollList : List<Guid>
    {
        public GuidCollList()
        {
        }

        public GuidCollList(IEnumerable<Guid> source) : base(source)
        {
        }
    }
}
