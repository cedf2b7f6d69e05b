// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A 2D drawing object.
	/// </summary>
	public abstract class V2DObject
	{
		/// <summary>
		/// The bounding box of the object; null for an object without extent.
		/// </summary>
		public virtual V2DBoundingBox GetBoundingBox()
		{
			return null;
		}
	}
}
