// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// A primitive in a sketch with the tag it was added with.
	/// </summary>
	public class SketchItem
	{
		public SketchItem(SketchPrimitive primitive, object tag)
		{
			Primitive = primitive;
			Tag = tag;
		}

		public SketchPrimitive Primitive { get; private set; }

		public object Tag { get; set; }

		/// <summary>The index of the object the item shows among those of its tag.</summary>
		public int Index { get; set; } = -1;

		public virtual System.Windows.Forms.Control Control { get; set; }

		public virtual int ControlSelectedIndex { get; set; }
	}
}
