// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>The 2D objects of a base object.</summary>
    public class V2DObjectCollList : V2DObjectList
    {
        public V2DObjectCollList()
        {
        }

        public V2DObjectCollList(IEnumerable<V2DObject> source)
        {
            AddRange(source);
        }

    }
}
