// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Collections
{
    /// <summary>A list of nodes of the building model (buildings, stories).</summary>
    public class AECModelNodeList : List<IAECModelNode>
    {
        public AECModelNodeList()
        {
        }

        public AECModelNodeList(int capacity) : base(capacity)
        {
        }
    }
}
