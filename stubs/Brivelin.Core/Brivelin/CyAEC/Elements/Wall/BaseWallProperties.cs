// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyGUI.Base;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Wall
{
	public class BaseWallProperties : AECProperties
	{
		public BaseWallProperties()
		{
		}

		public BaseWallProperties(Type baseObjectType, int subType, bool createDefaultMaterials) : base(baseObjectType, subType)
		{
		}

		/// <summary>The wall's thickness.</summary>
		public virtual double Thickness { get; set; } = 0.24;

		/// <summary>Reads the user's defaults from the configuration; the stand-in keeps the built-in values.</summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			return false;
		}

		/// <summary>The materials a new wall starts with (none in the stand-in).</summary>
		public virtual void CreateDefaultMaterials()
		{
		}
	}
}
