// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Guides
{
    /// <summary>A 3D guide (construction line) of the document, on a reference plane.</summary>
    [Serializable]
    public class BGuide3D : BaseObject
    {
        public Brivelin.CyMath.Vector3 P1 { get; set; }

        public Brivelin.CyMath.Vector3 P2 { get; set; }

        /// <summary>The plane the guide was drawn on.</summary>
        public Brivelin.CyMath.PlanePN ReferencePlane { get; set; }
    }
}
