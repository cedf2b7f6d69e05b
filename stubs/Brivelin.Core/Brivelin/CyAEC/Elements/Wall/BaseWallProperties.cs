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
		}

		public double Height { get; set; } = 2.5;

		/// <summary>The thickness new walls are drawn with (their layers' width, one layer of 0.24 by default).</summary>
		public double Thickness { get; set; } = 0.24;

		/// <summary>The materials new walls start with: the stand-in's walls carry none.</summary>
		public void CreateDefaultMaterials()
		{
		}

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
				BearingDepth = source.BearingDepth;
			}
		}
	}
}
