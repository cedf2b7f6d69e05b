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

        public WorkingPlane(WorkingPlane source)
        {
            Name = source.Name;
            Height = source.Height;
        }

        public string Name { get; set; }

        public double Height { get; set; }

        /// <summary>A point of the plane: above the origin at the plane's height.</summary>
        public Brivelin.CyMath.Vector3 PlanePoint
        {
            get { return new Brivelin.CyMath.Vector3(0.0, 0.0, Height); }
        }
    }
}
