// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>A camera position: where it is and where it looks.</summary>
    [Serializable]
    public class BViewPoint
    {
        public Vector3 Position { get; set; }

        public Vector3 Target { get; set; }
    }
}
