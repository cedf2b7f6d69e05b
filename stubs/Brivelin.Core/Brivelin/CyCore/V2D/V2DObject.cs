// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A 2D drawing object.
	/// </summary>
	public abstract class V2DObject
	{
		/// <summary>How the object's lines are drawn.</summary>
		public Brivelin.CyGUI.Drawing.LineProperties LineProps { get; set; }

		/// <summary>How the object's area is filled, or null.</summary>
		public Brivelin.CyCore.Hatchures.HatchFillProperties FillProps { get; set; }

		/// <summary>
		/// The bounding box of the object; null for an object without extent.
		/// </summary>
		public virtual V2DBoundingBox GetBoundingBox()
		{
			return null;
		}
	}
}
