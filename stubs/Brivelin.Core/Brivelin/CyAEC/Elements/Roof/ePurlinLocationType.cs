// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>How a purlin's place under the rafters is given.</summary>
	public enum ePurlinLocationType
	{
		/// <summary>By its ground distance and support height.</summary>
		GroundDistance,
		/// <summary>By the plumb distance of the rafter above it.</summary>
		PlumbDistance,
	}
}
