using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Properties of a roof verge overhang (BaseRoofDragg): how far it reaches beyond the verge.
	/// </summary>
	[Serializable]
	public class RoofDraggMainProperties : AECProperties
	{
		public RoofDraggMainProperties() : base(typeof(BaseRoofDragg), 0)
		{
		}

		/// <summary>
		/// How far the overhang reaches beyond the verge.
		/// </summary>
		public double CircaOverhang { get; set; }

		/// <summary>Where the overhang starts and ends on the eaves (P1, P2) and how far out it reaches beside P1 (P3).</summary>
		public Vector3 P1 { get; set; }

		public Vector3 P2 { get; set; }

		public Vector3 P3 { get; set; }

		public RoofDraggMainProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
