// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Holds the tool's points in a plane: a point is moved onto it along the plane's normal.</summary>
    public class ToolConstraintPlane : ToolConstraint
    {
        private readonly Plane plane;

        public ToolConstraintPlane(Plane plane)
        {
            this.plane = plane;
        }

        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            Matrix4 toPlane = plane.CreateInverseMatrix();
            Vector3 local = toPlane.MultPoint(point);
            local.z = 0.0;
            point = toPlane.Inverse().MultPoint(local);
            return true;
        }
    }
}
