// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>A field of a plant's module grid while its mounting is laid: the rail axes through it and its neighbours.</summary>
	public class PlantGridField
	{
		public PlantGridField(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X { get; private set; }

		public int Y { get; private set; }

		/// <summary>The rail axes laid through the field, from the bottom (or left) up.</summary>
		public Line3List Axes { get; } = new Line3List();

		/// <summary>The axes laid only to carry a neighbour (the field itself holds no module).</summary>
		public Line3List VirtualAxes { get; } = new Line3List();

		/// <summary>The last axis, or null.</summary>
		public Line3 LastAxis
		{
			get { return Axes.Count == 0 ? null : Axes[Axes.Count - 1]; }
		}

		/// <summary>Whether the field carries no module of its own (empty, or its mounting is invalid).</summary>
		public bool IsVirtual { get; set; }

		/// <summary>The neighbour fields before this one across (x - 1) and up (y - 1), or null.</summary>
		public PlantGridField LastFieldX { get; set; }

		public PlantGridField LastFieldY { get; set; }

		/// <summary>Adds a rail axis (marked virtual when it only carries a neighbour).</summary>
		public void AddAxis(Line3 axis, bool isVirtual)
		{
			Axes.Add(axis);
			if (isVirtual)
				VirtualAxes.Add(axis);
		}
	}
}
