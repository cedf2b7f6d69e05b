// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A button that holds a transformation which its owner edits.</summary>
	public class TransformSelector : Button
	{
		private Transform3D transformation = new Transform3D();

		/// <summary>Raised by <see cref="InvokeTransformationChange"/>.</summary>
		public event EventHandler TransformationChanged;

		public Transform3D Transformation
		{
			get { return transformation; }
		}

		/// <summary>A copy of the transformation's matrix; setting it copies the values in.</summary>
		public Matrix4 TransformationMatrix
		{
			get { return new Matrix4(transformation.Matrix); }
			set { transformation.Matrix = new Matrix4(value); }
		}

		/// <summary>Whether the button has a drop-down part.</summary>
		public bool SplitButton { get; set; }

		/// <summary>Tells the listeners that the transformation changed.</summary>
		public void InvokeTransformationChange()
		{
			TransformationChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
