/*
 * A corrugated sheet element; SheetBaseElement does all the work. This type only fixes the
 * properties type and keeps a protected constructor for deserialization.
 */
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class CorrugatedSheetElement : SheetBaseElement
	{
		protected CorrugatedSheetElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Document, placement matrix, length and cross-section polygon go unchanged to the base.
		/// </summary>
		public CorrugatedSheetElement(Document doc, Matrix34 matrix, double length, CorrugatedProperties corrugatedProperties, Poly2 crossSectionPoly)
			: base(doc, matrix, length, corrugatedProperties, crossSectionPoly)
		{
		}
	}
}
