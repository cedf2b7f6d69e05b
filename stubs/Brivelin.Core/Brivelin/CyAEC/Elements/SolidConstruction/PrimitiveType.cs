// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>The kind of solid an element's construction tree starts from (the sub-type of its properties).</summary>
	public enum PrimitiveType
	{
		Unknown,
		Box,
		Sphere,
		Torus,
		Cone,
		Cylinder,
		Wedge,
		Pyramid,
		Extrusion,
		Rotation,
		Sweep,
		Plane,
		Solid
	}
}
