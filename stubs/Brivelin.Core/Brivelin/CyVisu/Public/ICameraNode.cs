// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A camera: eye, target, up, projection.</summary>
	public interface ICameraNode : ISceneNode
	{
		Vector3 Position { get; set; }
		Vector3 Target { get; set; }
		Vector3 Up { get; set; }
		Vector3 Direction { get; }
		bool Ortho { get; set; }
		/// <summary>The vertical field of view in radians.</summary>
		double FieldOfView { get; set; }
	}
}
