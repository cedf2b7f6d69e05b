using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using System.Collections.Generic;
using Brivelin.CyMath.Geo3D;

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
			TemplateRoofSections = ShapeSections();
		}

		public DormerShapeProperties(DormerShapeProperties source) : base(source)
		{
			Typ = source.Typ;
			LocalPosition = source.LocalPosition;
			Width = source.Width;
			IsCursoring = source.IsCursoring;
			RoofSections = source.RoofSections;
			if (source.TemplateRoofSections != null && source.TemplateRoofSections.Count > 0)
				TemplateRoofSections = ShapeSections();
			// A built dormer's copy (pasted, or moved: built anew where it goes) is built from copies of its sections.
			else if (source.RoofSections != null)
			{
				RoofSections = new RoofSectionList();
				foreach (IxreTia.Section section in source.RoofSections)
					RoofSections.Add(new IxreTia.Section(section));
				TemplateRoofSections = RoofSections;
			}
		}

		/// <summary>
		/// The sections a new dormer is built from: its front (along its width), left and right side, on the edges of
		/// its frame that the dormer puts in place (SetSectionCoordinates), each with a crease of the default pitch.
		/// </summary>
		private static RoofSectionList ShapeSections()
		{
			var sections = new RoofSectionList();
			foreach (Line3 edge in new[] { new Line3(0.0, 0.0, 0.0, 1.0, 0.0, 0.0), new Line3(0.0, 1.0, 0.0, 0.0, 0.0, 0.0), new Line3(1.0, 0.0, 0.0, 1.0, 1.0, 0.0) })
			{
				var section = new IxreTia.Section { ReferenceEdge = edge };
				section.CalcCreases();
				sections.Add(section);
			}
			return sections;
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
