// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Layer
{
	public class BaseLayoutProperties : AECProperties
	{
		public virtual dynamic BaseObjectSubType { get; set; }

		public BaseLayoutProperties()
		{
		}

		public BaseLayoutProperties(System.Type baseObjectType, int subType, bool createDefaultMaterials) : base(baseObjectType, subType)
		{
		}

		/// <summary>Reads the user's defaults from the configuration; the stand-in keeps the built-in values.</summary>
		public virtual bool ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
		{
			return false;
		}
	}
}
