// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>A camera looking from its position at its target.</summary>
	[Serializable]
	public class CameraNode : SceneNode, ICameraNode
	{
		public CameraNode()
		{
			Position = new Vector3(0, -10, 5);
			Target = new Vector3();
			Up = Vector3.unitZ;
			FieldOfView = Math.PI / 4;
		}

		public Vector3 Position { get; set; }
		public Vector3 Target { get; set; }
		public Vector3 Up { get; set; }
		public Vector3 Direction { get { return (Target - Position).Normalized(); } }
		public bool Ortho { get; set; }
		public double FieldOfView { get; set; }
	}
}
