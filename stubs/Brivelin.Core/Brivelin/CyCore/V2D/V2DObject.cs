// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A 2D drawing object.
	/// </summary>
	[System.Serializable]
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

		/// <summary>Whether the object is drawn.</summary>
		public bool Visible { get; set; } = true;

		/// <summary>Whether the object is drawn only while its owner is selected.</summary>
		public bool DrawSelectedOnly { get; set; }

		/// <summary>The base object this 2D object shows.</summary>
		[field: System.NonSerialized]
		public BaseObject Owner { get; set; }

		/// <summary>Free slot of the creator (a view, where one made it).</summary>
		[field: System.NonSerialized]
		public object Tag { get; set; }

		/// <summary>A copy of the object whose points can be moved without moving this one's.</summary>
		public virtual V2DObject Clone()
		{
			return (V2DObject)MemberwiseClone();
		}

		/// <summary>Moves the object's points by the matrix; kinds without points keep this.</summary>
		public virtual void Transform(Matrix4 matrix)
		{
		}
	}
}
