using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class DormerShapeProperties : DormerBaseProperties
	{
		// The properties keep no data derived from their sections (the dormer's own buffers are the roof engine's): nothing to drop.
		public virtual void ClearBuffer()
		{
		}

		public DormerShapeProperties()
		{
		}

		/// <summary>Properties of dormers of the given shape (their object sub type).</summary>
		public DormerShapeProperties(eDormerTypes typ) : base(typeof(BaseDormerShape), (int)typ)
		{
			Typ = typ;
		}

		public DormerShapeProperties(DormerShapeProperties source) : base(source)
		{
			Typ = source.Typ;
			LocalPosition = source.LocalPosition;
			Width = source.Width;
			IsCursoring = source.IsCursoring;
			RoofSections = source.RoofSections;
		}

		/// <summary>Whether the properties belong to a dormer shown as the cursor of a tool.</summary>
		public bool IsCursoring { get; set; }

		/// <summary>The shape properties converted from a dormer's properties: its shape, place, width and sections.</summary>
		public DormerShapeProperties(DormerBaseProperties dormerProperties, bool isCursoring) : base(dormerProperties)
		{
			Typ = dormerProperties.Typ;
			LocalPosition = dormerProperties.LocalPosition;
			Width = dormerProperties.Width;
			RoofSections = dormerProperties.RoofSections;
			IsCursoring = isCursoring;
		}
	}
}
