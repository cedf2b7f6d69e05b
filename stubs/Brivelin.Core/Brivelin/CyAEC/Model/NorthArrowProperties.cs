// Stand-in for the program's missing core framework (namespace Brivelin.CyCore, where the callers find it; the file stays beside the model types).
using System;
using Brivelin.CyCore;

namespace Brivelin.CyCore
{
    /// <summary>The properties of a north arrow.</summary>
    [Serializable]
    public class NorthArrowProperties : BaseProperties
    {
        public NorthArrowProperties() : base(typeof(BNorthArrow))
        {
        }

        /// <summary>The rotation in radians.</summary>
        public double Rotation { get; set; }

        /// <summary>The arrow's position in the plan.</summary>
        public virtual Brivelin.CyMath.Vector2 Position { get; set; } = new Brivelin.CyMath.Vector2();
    }
}
