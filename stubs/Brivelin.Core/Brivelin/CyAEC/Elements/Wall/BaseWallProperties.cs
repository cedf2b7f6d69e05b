// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyGUI.Base;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>The properties of a wall of one type: thickness, height and the type.</summary>
	public class BaseWallProperties : AECProperties
	{
		public BaseWallProperties()
		{
		}

		/// <summary>The properties of a wall of a type (the sub type is the WallType).</summary>
		public BaseWallProperties(Type objectType, int wallType, bool readDefaults) : base(objectType, wallType)
		{
			WallType = (WallType)wallType;
		}

		public virtual WallType WallType { get; set; }

		public virtual double Thickness { get; set; } = 0.24;

		public virtual double Height { get; set; } = 2.5;

		/// <summary>With AutoHeight set, a wall takes the height of its story.</summary>
		public virtual bool AutoHeight { get; set; } = true;

		/// <summary>Gives the wall one material when it has none.</summary>
		public virtual void CreateDefaultMaterials()
		{
			if (Materials.Count == 0)
				Materials.Add(new AECMaterial());
		}

		/// <summary>Reads the stored defaults (the stand-in keeps the values it has).</summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			return false;
		}

		public virtual dynamic WallFaceLineProps { get; set; }
	}
}
