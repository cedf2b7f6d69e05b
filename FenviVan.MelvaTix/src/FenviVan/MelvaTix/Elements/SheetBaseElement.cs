using System;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace FenviVan.MelvaTix.Elements
{
	/// <summary>A sheet of metal cladding: a beam-like element of one length whose cross section is a profile polygon.</summary>
	[Serializable]
	public class SheetBaseElement : BaseNcBeam
	{
		protected SheetBaseElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public SheetBaseElement(Document doc, Matrix34 matrix, double length, BaseNcBeamProperties properties, Poly2 crossSection)
			: base(doc, matrix, length, properties)
		{
			CrossSection = crossSection;
		}

		/// <summary>The profile's cross section, in the sheet's own x/y.</summary>
		public Poly2 CrossSection { get; private set; }
	}
}
