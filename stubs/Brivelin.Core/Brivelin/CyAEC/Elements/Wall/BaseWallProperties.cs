// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Wall
{
	[Serializable]
	public class BaseWallProperties : AECProperties, ICyDialogDefaultsProvider
	{
		public BaseWallProperties()
		{
		}

		/// <summary>The properties of walls of the type; the flag says whether they are default properties.</summary>
		public BaseWallProperties(Type type, int subType, bool isDefault)
			: base(type, subType)
		{
			WallType = (WallType)subType;
		}

		public virtual WallType WallType { get; set; }

		public virtual double Thickness { get; set; } = 0.24;

		/// <summary>With AutoHeight set, a wall takes the height of its story.</summary>
		public virtual bool AutoHeight { get; set; } = true;

		/// <summary>Gives the wall one material when it has none.</summary>
		public virtual void CreateDefaultMaterials()
		{
			if (Materials.Count == 0)
				Materials.Add(new Brivelin.CyAEC.Materials.AECMaterial());
		}

		public double Height { get; set; } = 2.5;


		/// <summary>How deep the ceiling above bears on the wall.</summary>
		public double BearingDepth { get; set; }

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;
			Height = category.GetValue("Height", Height);
			BearingDepth = category.GetValue("BearingDepth", BearingDepth);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;
			category.SetValue("Height", Height);
			category.SetValue("BearingDepth", BearingDepth);
			return true;
		}

		/// <summary>A copy of the source; without a source (a dormer not built yet) the defaults.</summary>
		public BaseWallProperties(BaseWallProperties source) : base(source ?? new BaseWallProperties())
		{
			if (source != null)
			{
				Height = source.Height;
				Thickness = source.Thickness;
				AutoHeight = source.AutoHeight;
				WallType = source.WallType;
				BearingDepth = source.BearingDepth;
				Length = source.Length;
				WallFaceLineProps.Clear();
				foreach (Brivelin.CyGUI.Drawing.LineProperties lineProps in source.WallFaceLineProps)
					WallFaceLineProps.Add(new Brivelin.CyGUI.Drawing.LineProperties(lineProps));
			}
		}

		/// <summary>How the wall's faces are drawn in the plan: the outside face, then the inside face.</summary>
		public virtual List<Brivelin.CyGUI.Drawing.LineProperties> WallFaceLineProps { get; } = new List<Brivelin.CyGUI.Drawing.LineProperties> { new Brivelin.CyGUI.Drawing.LineProperties(), new Brivelin.CyGUI.Drawing.LineProperties() };

		/// <summary>The name of a wall type (a <see cref="WallType"/> by its number).</summary>
		public static string GetTypeDescription(int wallType)
		{
			return Enum.IsDefined(typeof(WallType), wallType) ? ((WallType)wallType).ToString() : wallType.ToString();
		}

		/// <summary>The length of a wall with these properties.</summary>
		public virtual double Length { get; set; }
	}
}
