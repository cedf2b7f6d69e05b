// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseChimney : AECElement
	{
		/// <summary>Which area of a chimney is measured.</summary>
		public enum AreaType
		{
			Outside,
			Inside,
			CrossSection,
			LateralSurface
		}

		public virtual double Width { get; set; }

		public virtual double Depth { get; set; }

		public virtual double Height { get; set; }

		/// <summary>The cross section (Outside, Inside, CrossSection) or the upright sides (LateralSurface).</summary>
		public virtual Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] parameters)
		{
			bool lateral = parameters.Length > 0 && parameters[0] is AreaType && (AreaType)parameters[0] == AreaType.LateralSurface;
			return new Brivelin.CyCore.Quantities.AreaResult(lateral ? BoxFaces.Sides(Width, Depth, Height) : BoxFaces.CrossSection(Width, Depth));
		}

		/// <summary>The chimney's properties objects.</summary>
		public virtual List<BaseProperties> Properties { get; set; } = new List<BaseProperties>();
	}
}
