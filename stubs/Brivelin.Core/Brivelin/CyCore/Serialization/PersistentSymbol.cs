// Stand-in for the program's missing core framework.
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Serialization
{
	/// <summary>
	/// A symbol as stored in a symbol file: its 2D drawing objects.
	/// </summary>
	public class PersistentSymbol
	{
		public PersistentSymbol(V2DObjectList v2DObjects)
		{
			this.V2DObjects = v2DObjects;
		}

		public V2DObjectList V2DObjects { get; private set; }

		/// <summary>The placement of the drawing objects in the symbol, or null.</summary>
		public Brivelin.CyMath.Matrix4 Transformation { get; set; }

		/// <summary>Whether the symbol is stretched to the extents of the object it shows.</summary>
		public bool ScaleToObject { get; set; }

	}
}
