// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Stair
{
    /// <summary>The handrail of one side of a stair.</summary>
    [Serializable]
    public class StairHandrail
    {
        /// <summary>Whether the stair has a handrail on this side.</summary>
        public bool CreateHandrail { get; set; }
    }
}
