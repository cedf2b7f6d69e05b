using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyVisu.Collections;
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil.Configuration;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class RoofShapeProperties : RoofStyleBaseProperties
	{
		/// <summary>The properties of roof shapes (BaseRoofShape).</summary>
		public RoofShapeProperties() : base(typeof(BaseRoofShape), 0)
		{
			// The default crease is the default section's.
			DefaultCrease.ParentSection = DefaultSection;
		}

		public virtual bool IsHallConstruction { get; set; }

		public override AECMaterialList Materials { get; set; } = new AECMaterialList();

		public virtual bool IsFreeTimberWork { get; set; }

		/// <summary>Reads the roof's defaults (hall construction, free timber work) from the configuration.</summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;
			IsHallConstruction = category.GetValue("IsHallConstruction", IsHallConstruction);
			IsFreeTimberWork = category.GetValue("IsFreeTimberWork", IsFreeTimberWork);
			return true;
		}

		public virtual BaseRoofShape TheRoofBuffer { get; set; }

		/// <summary>Gives the roof the twelve materials its parts take by index (timber, cladding, ceiling …) where it has fewer.</summary>
		public virtual void CreateDefaultMaterials()
		{
			if (Materials == null)
				Materials = new AECMaterialList();
			while (Materials.Count < 12)
				Materials.Add(new AECMaterial());
		}

		public override RoofCrease DefaultCrease { get; set; } = new Crease();

		public override List<RoofSection> RoofSections { get; set; } = new List<RoofSection>();

		public virtual Section DefaultSection { get; set; } = new Section();

		public virtual double TrussWith { get; set; }

		public virtual double TrussHeight { get; set; }

		public virtual double TrussPitchTopEdge { get; set; }

		public virtual double TrussE { get; set; }

		public virtual double TrussE1 { get; set; }

		/// <summary>
		/// Takes the data of the sections of the roof the properties belong to (Parent), in the roof's order: a copy
		/// of each section's data referring to its section, with a copy of each of its crease elements' data
		/// (hall purlins, battens, eaves board and rafter template included) referring to its crease.
		/// </summary>
		public virtual void InitSectionData()
		{
			RoofSections.Clear();
			BaseRoofShape roof = Parent as BaseRoofShape;
			if (roof == null)
				return;
			foreach (BaseRoofSection section in roof.FindChildren(typeof(BaseRoofSection), false))
			{
				Section data = new Section((Section)section.SectionProperties.Data);
				data.BaseObjectReference = section.ObjectGuid;
				data.RoofCreases.Clear();
				foreach (BaseRoofCrease crease in section.FindChildren(typeof(BaseRoofCrease), false))
				{
					Crease copy = new Crease(data);
					copy.CopyValuesFrom(crease.CreaseProperties.Data);
					copy.HallPurlins.CopyValues(crease.CreaseProperties.Data.HallPurlins);
					copy.Battens.CopyValues(crease.CreaseProperties.Data.Battens);
					copy.EavesBoard.CopyValues(crease.CreaseProperties.Data.EavesBoard);
					copy.Rafter = (RafterProperties)crease.CreaseProperties.Data.Rafter.Clone();
					copy.BaseObjectReference = crease.ObjectGuid;
					data.RoofCreases.Add(copy);
				}
				RoofSections.Add(data);
			}
		}

		/// <summary>A copy with lists of sections of its own (each roof's InitSectionData fills its own), and its own default section and crease.</summary>
		public override object Clone()
		{
			RoofShapeProperties copy = (RoofShapeProperties)base.Clone();
			copy.RoofSections = new List<RoofSection>(RoofSections);
			copy.DefaultSection = new Section(DefaultSection);
			Crease crease = DefaultCrease as Crease;
			if (crease != null)
			{
				Crease own = new Crease();
				own.ParentSection = crease.ParentSection;
				own.CopyValuesFrom(crease);
				own.Rafter = (RafterProperties)crease.Rafter.Clone();
				own.EavesBoard.CopyValues(crease.EavesBoard);
				own.Battens.CopyValues(crease.Battens);
				copy.DefaultCrease = own;
			}
			return copy;
		}

		public virtual int IsMergeGroupElement { get; set; }

		public virtual bool IsDialogActive { get; set; }

		/// <summary>Drops the buffered copy of the roof (TheRoofBuffer) once its edit is applied.</summary>
		public virtual void ClearBuffer()
		{
			TheRoofBuffer = null;
		}

		public override Brivelin.CyMath.Collections.Transform3DList TextureTransformList { get; set; } = new TextureTransformList();
	}
}
