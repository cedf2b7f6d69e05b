// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
    /// <summary>A vertex: a point in space.</summary>
    [Serializable]
    public class Vertex3
    {
        public Vertex3(Vector3 position)
        {
            Position = position;
        }

        public Vector3 Position { get; set; }
    }
}
