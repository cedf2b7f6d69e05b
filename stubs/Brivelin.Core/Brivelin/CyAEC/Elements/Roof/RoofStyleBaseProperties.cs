// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyVisu.Collections;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	[Serializable]
	public class RoofStyleBaseProperties : AECProperties
	{
		public RoofStyleBaseProperties()
		{
		}

		public RoofStyleBaseProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
		}

		/// <summary>Which surfaces a roof hands out and how (bit flags).</summary>
		[Flags]
		public enum RoofSurfaceFlags
		{
			eNone = 0,
			eExcludeDormers = 1,
			eCalcOffset = 2,
			eExcludeDormerElements = 4,
			eAbsoluteZ = 8
		}

		public virtual RoofCrease DefaultCrease { get; set; }

		public override AECMaterialList Materials { get; set; } = new AECMaterialList();

		/// <summary>How the rafters are divided over a crease (null: none chosen, they are laid over the whole surface).</summary>
		public virtual ePlacementType? DefaultRafterDivideType { get; set; }

		public virtual RoofVergeProperties DefaultVergeProps { get; set; } = new RoofVergeProperties();

		public virtual RoofCladdingProperties CladdingProps { get; set; } = new RoofCladdingProperties();

		public virtual List<RoofSection> RoofSections { get; set; }

		public virtual Brivelin.CyMath.Vector2 SizeHipValleyRafter { get; set; } = new Brivelin.CyMath.Vector2();

		public virtual Brivelin.CyMath.Vector2 SizeValleyBoard { get; set; } = new Brivelin.CyMath.Vector2();

		public override Brivelin.CyMath.Collections.Transform3DList TextureTransformList { get; set; } = new TextureTransformList();
	}
}
