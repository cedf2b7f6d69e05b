using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;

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

		public RoofDraggMainProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
