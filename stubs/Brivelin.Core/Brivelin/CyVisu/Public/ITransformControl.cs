// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>Changes a node's local transform (the core's is App.Scene.NodeTransformControl).</summary>
	public interface ITransformControl
	{
		ISceneNode Target { get; set; }
		Transform3D GetTransform();
		void SetTransform(Transform3D trans);
		void SetTransform(Matrix4 trans);
		void MoveBy(double dx, double dy, double dz);
		void MoveBy2(double dx, double dy, double dz);
		void MoveBy(Vector3 delta);
		void MoveBy(double dx, double dy);
		void MoveBy(Vector2 delta);
		void MoveTo(double x, double y);
		void MoveTo(Vector2 pos);
		void MoveTo(double x, double y, double z);
		void MoveTo2(double x, double y, double z);
		void MoveTo(Vector3 pos);
		void ResetTranslate();
		Vector3 ExtractTranslate();
		void ScaleBy(double sx, double sy, double sz);
		void ScaleBy(Vector3 sv);
		void ScaleBy(double sx, double sy);
		void ScaleBy(Vector2 sv);
		void PreScaleBy(double sx, double sy, double sz);
		void PreScaleBy(Vector3 sv);
		void PreScaleBy(double sx, double sy);
		void PreScaleBy(Vector2 sv);
		void ResetScale();
		void RotateX(double angle);
		void RotateY(double angle);
		void RotateZ(double angle);
		void Rotate(double angle);
		void Rotate(double rx, double ry, double rz);
		void Rotate(Vector3 rot);
		void Rotate(Vector3 center, Vector3 axis, double angle);
		void ResetRotation();
		void Mirror(Vector3 center, Vector3 axis);
		void Mirror(Plane plane);
		void Reset();
	}
}
