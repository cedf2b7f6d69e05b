// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class DormerBaseProperties : AECProperties
	{
		public DormerBaseProperties()
		{
			Materials = new Brivelin.CyAEC.Materials.AECMaterialList();
		}

		public DormerBaseProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
			Materials = new Brivelin.CyAEC.Materials.AECMaterialList();
		}

		/// <summary>A copy of the source with copies of its materials (a material named on the copy is not renamed on the source).</summary>
		public DormerBaseProperties(DormerBaseProperties source) : base(source)
		{
			Materials = new Brivelin.CyAEC.Materials.AECMaterialList();
			Materials.AddRange(source.Materials.ConvertAll(material => material == null ? null : new Brivelin.CyAEC.Materials.AECMaterial(material)));
		}

		/// <summary>The sections a new dormer of this shape is built from (none once it is built).</summary>
		public virtual RoofSectionList TemplateRoofSections { get; set; } = new RoofSectionList();

		public virtual RoofSection ParentSection { get; set; }

		/// <summary>The dormer's front, left and right sections.</summary>
		public virtual RoofSection SecFront { get; set; }

		public virtual RoofSection SecLeft { get; set; }

		public virtual RoofSection SecRight { get; set; }

		/// <summary>
		/// The dormer's own sections are made from the template sections: those are its sections' data from then on
		/// (<see cref="RoofSections"/>), and the templates are dropped, so that they are not made twice.
		/// </summary>
		public virtual void Clear()
		{
			if (TemplateRoofSections != null && TemplateRoofSections.Count > 0)
				RoofSections = TemplateRoofSections;
			TemplateRoofSections = new RoofSectionList();
		}

		public virtual RoofSectionList RoofSections { get; set; }

		/// <summary>Takes the defaults of the configuration category handed in; the stand-in's configuration holds no dormer defaults, so the values stay.</summary>
		public virtual void ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs args)
		{
		}

		/// <summary>Gives the dormer the twelve materials that its roof's parts take by index (as a roof's) where it has fewer.</summary>
		public virtual void CreateDefaultMaterials()
		{
			if (Materials == null)
				Materials = new Brivelin.CyAEC.Materials.AECMaterialList();
			while (Materials.Count < 12)
				Materials.Add(new Brivelin.CyAEC.Materials.AECMaterial());
		}

		/// <summary>The dormer's shape.</summary>
		public virtual eDormerTypes Typ { get; set; }

		/// <summary>Where the dormer sits, in the reference frame of its parent section (x along the reference edge).</summary>
		public virtual Brivelin.CyMath.Vector2 LocalPosition { get; set; } = new Brivelin.CyMath.Vector2();

		/// <summary>The dormer's width along the reference edge.</summary>
		public virtual double Width { get; set; } = 2.0;
	}
}
