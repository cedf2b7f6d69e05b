using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo3D;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>An opening cut through a roof (a hole in its surfaces): its outline in plan, a child of the roof it cuts.</summary>
	[Serializable]
	public class RoofOpening : AECElement
	{
		private Poly3 outline = new Poly3();

		public RoofOpening()
		{
		}

		public RoofOpening(Document doc) : base(doc)
		{
		}

		public RoofOpening(Document doc, Poly3 outline) : base(doc)
		{
			this.outline = new Poly3(outline);
			this.outline.Closed = true;
		}

		public RoofOpening(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The opening's outline in plan.
		/// </summary>
		public Poly3 Outline
		{
			get { return outline; }
		}
	}
}
