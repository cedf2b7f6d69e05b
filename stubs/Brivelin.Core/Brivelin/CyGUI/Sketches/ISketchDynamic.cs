// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// The sketch that primitives are drawn in.
	/// </summary>
	public interface ISketchDynamic
	{
		/// <summary>The first primitive; its transformation is the sketch's reference scale.</summary>
		SketchPrimitive BaseSketch { get; }

		Size VirtualSize { get; }

		/// <summary>Factor from world units to the units shown in dimensions.</summary>
		double UnitFactor { get; }

		string UnitName { get; }

		int DecimalPlaces { get; }
	}
}
