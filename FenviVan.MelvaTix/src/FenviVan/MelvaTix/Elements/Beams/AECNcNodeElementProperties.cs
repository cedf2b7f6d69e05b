using FenviVan.MelvaTix.Elements.Roof;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct;
using Brivelin.CyAEC.Elements;
using System;
using Brivelin.CyCore;
using Brivelin.CyUtil.Configuration;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class AECNcNodeElementProperties : AECProperties
	{
		public virtual double Width { get; set; }

		public virtual double Height { get; set; }

		public override Brivelin.CyAEC.Materials.AECMaterialList Materials { get; set; } = new Brivelin.CyAEC.Materials.AECMaterialList();

		public virtual int ManuelStatus { get; set; }

		private Brivelin.CyAEC.Materials.AECMaterial material;

		/// <summary>The element's material: the one set, else the first of the properties' Materials.</summary>
		public virtual Brivelin.CyAEC.Materials.AECMaterial Material
		{
			get { return material ?? (Materials.Count > 0 ? Materials[0] as Brivelin.CyAEC.Materials.AECMaterial : null); }
			set { material = value; }
		}

		public virtual eAxisPosture AxisPosture { get; set; }

		public AECNcNodeElementProperties()
		{
		}

		/// <summary>Properties for elements of the type, with the node their elements are named and built from.</summary>
		public AECNcNodeElementProperties(Type baseObjectType, int int32, bool createDefaultMaterials)
			: base(baseObjectType, int32)
		{
			Bough = new NcBough(null);
			if (createDefaultMaterials)
				Materials.Add(new Brivelin.CyAEC.Materials.AECMaterial());
		}

		/// <summary>A copy of the section, material and posture of <paramref name="source"/>, on its node.</summary>
		public AECNcNodeElementProperties(BaseNcBeamProperties source)
			: this(source, source.Bough as NcNode)
		{
		}

		/// <summary>A copy of the section, material and posture of <paramref name="source"/>, on the node <paramref name="ncNode"/>.</summary>
		public AECNcNodeElementProperties(BaseNcBeamProperties source, NcNode ncNode)
		{
			Width = source.Width;
			Height = source.Height;
			Material = source.Material;
			AxisPosture = source.AxisPosture;
			ManuelStatus = source.ManuelStatus;
			TextureTransform = source.TextureTransform;
			Bough = ncNode;
		}

		public virtual NcNode Bough { get; set; }

		/// <summary>Copies the section, material, posture and manual state (the node stays the destination's own).</summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			AECNcNodeElementProperties target = destination as AECNcNodeElementProperties;
			if (target == null || target == this)
				return;
			target.Width = Width;
			target.Height = Height;
			target.Material = Material;
			target.AxisPosture = AxisPosture;
			target.ManuelStatus = ManuelStatus;
			target.TextureTransform = TextureTransform;
		}

		public virtual Transform3D TextureTransform { get; set; }

		public AECNcNodeElementProperties(SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>Reads the section (width, height) from the defaults' category; false without one.</summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;
			Width = category.GetValue("Width", Width);
			Height = category.GetValue("Height", Height);
			return true;
		}

		/// <summary>Writes the section (width, height) into the defaults' category and keeps it; false without one.</summary>
		public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;
			category.SetValue("Width", Width);
			category.SetValue("Height", Height);
			return category.Configuration != null && category.Configuration.PersistChanges();
		}
	}
}
