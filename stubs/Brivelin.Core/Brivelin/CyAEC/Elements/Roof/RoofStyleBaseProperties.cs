// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyVisu.Collections;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	public class RoofStyleBaseProperties : AECProperties
	{
		public RoofStyleBaseProperties()
		{
		}

		public RoofStyleBaseProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
		}

		public class RoofSurfaceFlags
		{
			public static dynamic eExcludeDormers { get; set; }

			public static dynamic eCalcOffset { get; set; }

			public static dynamic eExcludeDormerElements { get; set; }

			public static dynamic eAbsoluteZ { get; set; }
		}

		public virtual dynamic DefaultCrease { get; set; }

		public override AECMaterialList Materials { get; set; } = new AECMaterialList();

		public virtual dynamic DefaultRafterDivideType { get; set; }

		public virtual dynamic DefaultVergeProps { get; set; }

		public virtual dynamic CladdingProps { get; set; } = new RoofCladdingProperties();

		public virtual dynamic RoofSections { get; set; }

		public virtual dynamic SizeHipValleyRafter { get; set; } = new BeamSize();

		public virtual dynamic SizeValleyBoard { get; set; } = new BeamSize();

		public override Brivelin.CyMath.Collections.Transform3DList TextureTransformList { get; set; } = new TextureTransformList();
	}
}
