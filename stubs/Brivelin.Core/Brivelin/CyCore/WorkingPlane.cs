// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>The plane a foil or view draws in; named, at a height.</summary>
    [Serializable]
    public class WorkingPlane
    {
        public WorkingPlane(string name)
        {
            Name = name;
        }

        /// <summary>A plane through the point with the normal.</summary>
        public WorkingPlane(string name, Brivelin.CyMath.Vector3 planePoint, Brivelin.CyMath.Vector3 normal) : this(name)
        {
            Height = planePoint.z;
            Normal = normal;
        }

        public WorkingPlane(WorkingPlane source)
        {
            Name = source.Name;
            Height = source.Height;
        }

        public string Name { get; set; }

        public double Height { get; set; }

        public Brivelin.CyMath.Vector3 Normal { get; set; } = new Brivelin.CyMath.Vector3(0, 0, 1);

        /// <summary>A point of the plane (above the origin, at its height).</summary>
        public Brivelin.CyMath.Vector3 PlanePoint
        {
            get { return new Brivelin.CyMath.Vector3(0, 0, Height); }
        }
    }
}
