using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyVisu.Collections;
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;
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
		/// (hall purlins, battens, eaves board and rafter template included) referring to its crease. With keepOwn, where
		/// the properties hold data for each section (a copy's, or after the roof's sections were replaced), each section's
		/// data is a copy of their own (what only they hold kept) on its section's edge.
		/// </summary>
		public virtual void InitSectionData(bool keepOwn = false)
		{
			List<RoofSection> own = new List<RoofSection>(RoofSections);
			RoofSections.Clear();
			BaseRoofShape roof = Parent as BaseRoofShape;
			if (roof == null)
				return;
			BaseObjectCollList sections = roof.FindChildren(typeof(BaseRoofSection), false);
			keepOwn &= own.Count == sections.Count;
			foreach (BaseRoofSection section in sections)
			{
				Section data = new Section(keepOwn ? (Section)own[RoofSections.Count] : (Section)section.SectionProperties.Data);
				data.ReferenceEdge = section.SectionProperties.Data.ReferenceEdge;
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
			// Kept as well: the opposite section (the copy of their own), ridge cut, jamb and sill and wall (copies).
			for (int i = 0; keepOwn && i < own.Count; i++)
			{
				int opposite = own.IndexOf(own[i].OppositeSection);
				RoofSections[i].OppositeSection = opposite < 0 ? null : RoofSections[opposite];
				RoofSections[i].RafterRidgeCutProjection = own[i].RafterRidgeCutProjection;
				JampSillProperties jampSill = own[i].JampSillProps;
				RoofSections[i].JampSillProps = jampSill == null ? null : new JampSillProperties { JambWallDistance = jampSill.JambWallDistance, EavesHeightTopCladding = jampSill.EavesHeightTopCladding };
				WallInfo wall = own[i].WallInfo;
				RoofSections[i].WallInfo = wall == null ? null : new WallInfo { Create = wall.Create, WallGuid = wall.WallGuid };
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
