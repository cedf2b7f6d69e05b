using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class DormerShapeProperties : DormerBaseProperties
	{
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

		public DormerShapeProperties(object dormerProperties, bool boolean)
		{
		}
	}
}
