using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class BaseRoofSection : AECRoofElement
	{
		protected BaseRoofSection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public virtual RoofSectionProperties SectionProperties { get; set; }

		/// <summary>Constructs the section's creases (their frames, surfaces and rafter axes).</summary>
		public override void ConstructSolidGeometry()
		{
			foreach (BaseRoofCrease crease in FindChildren(typeof(BaseRoofCrease), false))
				crease.ConstructSolidGeometry();
		}

		public BaseRoofSection()
		{
		}

		public BaseRoofSection(Document document, RoofSection section)
			: base(document)
		{
			SectionProperties = new RoofSectionProperties { Data = (Section)section };
		}

		/// <summary>
		/// Takes the shape of the section's edited data (as the roof's properties hand it: a copy whose creases refer to
		/// this section's crease elements) into the crease elements: pitch, overhang, projection, height, verge,
		/// double roof, rafter template and eaves board. False for data of no section.
		/// </summary>
		public virtual bool ChangeSectionShapeStructure(Section section)
		{
			if (section == null || section.RoofCreases == null)
				return false;
			BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), false);
			foreach (Crease copy in Enumerable.OfType<Crease>((IEnumerable<RoofCrease>)section.RoofCreases))
			{
				BaseRoofCrease crease = creases.GetByKey(copy.BaseObjectReference) as BaseRoofCrease;
				if (crease != null && crease.CreaseProperties.Data != copy)
				{
					crease.CreaseProperties.Data.CopyValuesFrom(copy);
					crease.CreaseProperties.Data.Rafter = (RafterProperties)copy.Rafter.Clone();
					crease.CreaseProperties.Data.EavesBoard.CopyValues(copy.EavesBoard);
				}
			}
			return true;
		}

		/// <summary>
		/// Fills the section data handed in (a copy of this section's where none is) from this section: its type and, where
		/// the section has crease elements, their data in their order.
		/// </summary>
		public virtual void CreateAndFillSectionData(ref Section sectionData)
		{
			Section own = SectionProperties.Data;
			if (sectionData == null)
				sectionData = new Section(own);
			sectionData.Type = own.Type;
			List<RoofCrease> creases = FindChildren(typeof(BaseRoofCrease), false).Cast<BaseRoofCrease>().Select(c => (RoofCrease)c.CreaseProperties.Data).ToList();
			if (creases.Count > 0)
				sectionData.RoofCreases = creases;
		}

		/// <summary>Adds a crease element for the crease data to the section; the data refers to it by its guid.</summary>
		public virtual void AddNewCrease(Crease cr)
		{
			BaseRoofCrease crease = new BaseRoofCrease(Document, cr);
			cr.BaseObjectReference = crease.ObjectGuid;
			AddChildElement(crease, false);
		}

		/// <summary>
		/// Gives the roof engine's section a crease for each of the section's crease elements (without any, for each crease of
		/// its data: the default one the roof's SetSectionParents gives it), linked both ways.
		/// </summary>
		public virtual void CopyValuesTo(CyRoofSection cySec)
		{
			List<Crease> creases = FindChildren(typeof(BaseRoofCrease), false).Cast<BaseRoofCrease>().Select(c => (Crease)c.CreaseProperties.Data).ToList();
			if (creases.Count == 0 && SectionProperties.Data.RoofCreases != null)
				creases = Enumerable.ToList(Enumerable.OfType<Crease>(SectionProperties.Data.RoofCreases));
			foreach (Crease data in creases)
			{
				CyRoofCrease cyCrease = new CyRoofCrease { Pitch = data.Pitch, Overhang = data.Overhang, IsVerge = data.IsVerge, CreaseDataReference = data };
				data.CreaseReference = cyCrease;
				data.ParentRoofElement = Parent as Brivelin.CyAEC.Elements.AECElement;
				cySec.AddCrease(cyCrease);
			}
		}

		/// <summary>The outlines of the openings (chimneys) through the section, in the roof's frame.</summary>
		public virtual Poly3List HoleSurfaces { get; set; } = new Poly3List();

		public BaseRoofSection(Document document, RoofSection rSection, RoofShapeProperties shapeProps)
			: this(document, new RoofSectionProperties(typeof(BaseRoofSection), rSection.ReferenceEdge, 0, shapeProps.DefaultSection))
		{
		}

		public virtual BaseRoofSection OpposideSection { get; set; }

		public BaseRoofSection(Document document, RoofSectionProperties prop)
			: base(document)
		{
			SectionProperties = prop;
		}

		/// <summary>A copy of the section, with copies of its children, on a copy of its reference edge.</summary>
		public BaseRoofSection(BaseRoofSection source)
			: base(source)
		{
			SectionProperties = new RoofSectionProperties(typeof(BaseRoofSection), source.SectionProperties.Data.ReferenceEdge, 0, source.SectionProperties.Data);
			OpposideSection = source.OpposideSection;
		}

		public override object Clone()
		{
			return new BaseRoofSection(this);
		}
	}
}
