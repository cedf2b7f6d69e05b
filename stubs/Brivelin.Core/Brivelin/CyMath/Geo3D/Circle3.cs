// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>A circle in space: centre, radius and the normal of its plane.</summary>
    [Serializable]
    public class Circle3 : ICloneable
    {
        public object Clone()
        {
            return new Circle3(new Vector3(Center), Radius, Normal == null ? null : new Vector3(Normal));
        }

        public void CopyValuesFrom(Circle3 source)
        {
            Center = new Vector3(source.Center);
            Radius = source.Radius;
            Normal = source.Normal == null ? null : new Vector3(source.Normal);
        }

        public void Translate(Vector3 v)
        {
            Center = new Vector3(Center.x + v.x, Center.y + v.y, Center.z + v.z);
        }

        /// <summary>The circle as a closed polygon of 36 points in the plane normal to z.</summary>
        public Poly3 Discretize()
        {
            Poly3 poly = new Poly3();
            for (int i = 0; i < 36; i++)
            {
                double angle = 2 * Math.PI * i / 36;
                poly.Points.Add(new Vector3(Center.x + Radius * Math.Cos(angle), Center.y + Radius * Math.Sin(angle), Center.z));
            }
            poly.Closed = true;
            return poly;
        }

        public Circle3(Vector3 center, double radius, Vector3 normal)
        {
            Center = center;
            Radius = radius;
            Normal = normal;
        }

        public Vector3 Center { get; set; }
        public double Radius { get; set; }
        public Vector3 Normal { get; set; }

        /// <summary>Whether the circle has a radius; WARN or <paramref name="showMessage"/> warns the user otherwise.</summary>
        public virtual bool UserValidation(UserValidationFlags flags, bool showMessage)
        {
            bool valid = Radius > Util.Epsilon;
            if (!valid && (showMessage || (flags & UserValidationFlags.WARN) != 0))
            {
                System.Windows.Forms.MessageBox.Show("The circle is too small.", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            return valid;
        }

        /// <summary>How <see cref="UserValidation"/> reports.</summary>
        [Flags]
        public enum UserValidationFlags
        {
            WARN = 1
        }
    }
}
