// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	/// <summary>A rectangular profile (width x height) swept along a path; the path is in the node's coordinates.</summary>
	[Serializable]
	public class CsgNodeSweep : CsgNodeSolid
	{
		private Poly3 path = new Poly3();
		private List<Plane> planes = new List<Plane>();

		public CsgNodeSweep(double width, double height) : base("Sweep", width, width, height) { }

		public Poly3 Path
		{
			get { return path; }
		}

		/// <summary>The plane the path was drawn in, one per path point.</summary>
		public List<Plane> Planes
		{
			get { return planes; }
		}

		/// <summary>Drops repeated points of the path.</summary>
		public void ValidatePath()
		{
			path.RemoveUnnecessaryPoints();
		}

		public override BBox3 GetBounds(Matrix4 nodeTransformation)
		{
			BBox3 box = new BBox3();
			foreach (Vector3 point in path.Points)
			{
				box.Add(nodeTransformation.MultPoint(point));
			}
			return box;
		}

		protected override void BuildCentered(Solid solid)
		{
			if (path.PointCount < 2)
			{
				return;
			}
			double w = 0.5 * SolidWidth, h = 0.5 * SolidHeight;
			Poly3 profile = new Poly3(new[] { new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(w, h, 0), new Vector3(-w, h, 0) });
			solid.Sweep(profile, path, 0, 0, 0, 0);
		}

		public override object Clone()
		{
			CsgNodeSweep clone = (CsgNodeSweep)base.Clone();
			clone.path = new Poly3(path);
			clone.planes = new List<Plane>(planes);
			return clone;
		}
	}
}
