// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The base of the mounting systems that lay a plant's rails over the rafters.</summary>
	public abstract class BaseRafterMountingSystems
	{
		protected BaseRafterMountingSystems()
		{
		}

		/// <summary>How the rails are laid.</summary>
		protected abstract MountingSystemType SystemType { get; }

		/// <summary>Lays the mounting over the mounting area.</summary>
		public virtual void ComputeMountingResult(Poly2 currentMountingArea)
		{
		}

		/// <summary>Sets the plant's bounds.</summary>
		protected virtual void ComputePlantBounds()
		{
		}

		/// <summary>Keeps the overhang of the profiles past their anchors.</summary>
		protected virtual void SetOverhangInfo(bool lowerLayer, List<double> anchorPositions, double firstPos, double lastPos, double offset)
		{
		}
	}
}
