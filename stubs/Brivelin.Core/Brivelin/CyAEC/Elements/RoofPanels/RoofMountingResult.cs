// Stand-in for the program's missing core framework.
using System;
using System.Linq;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// What a plant's mounting was laid out to: the axes of its rails across (H) and up (V) the roof
	/// with their total lengths, and the positions of the anchors and clamps.
	/// </summary>
	[Serializable]
	public class RoofMountingResult
	{
		public Line3List ProfileAxesH { get; private set; } = new Line3List();

		public Line3List ProfileAxesV { get; private set; } = new Line3List();

		public Vector3List AnchorPositions { get; private set; } = new Vector3List();

		public Vector3List EndClampPositions { get; private set; } = new Vector3List();

		public Vector3List MidClampPositions { get; private set; } = new Vector3List();

		public Vector3List RailClampPositions { get; private set; } = new Vector3List();

		/// <summary>The summed lengths of the rails across and up the roof.</summary>
		public double TotalProfileLengthH
		{
			get { return ProfileAxesH.Sum(line => line.Length); }
		}

		public double TotalProfileLengthV
		{
			get { return ProfileAxesV.Sum(line => line.Length); }
		}

		/// <summary>Sets the rail clamps: one where a vertical rail crosses a horizontal one (in the plant's plane), at the upper rail's height.</summary>
		public void ComputeRailClampPositions(BaseSolarPlantProperties plantProps, BaseSolarPanelProperties panelProps)
		{
			RailClampPositions.Clear();
			foreach (Brivelin.CyMath.Geo3D.Line3 horizontal in ProfileAxesH)
				foreach (Brivelin.CyMath.Geo3D.Line3 vertical in ProfileAxesV)
				{
					var hit = new Brivelin.CyMath.Geo2D.Line2(horizontal).Intersection(new Brivelin.CyMath.Geo2D.Line2(vertical));
					if (hit.IsIntersecting && hit.LambdaA >= 0.0 && hit.LambdaA <= 1.0 && hit.LambdaB >= 0.0 && hit.LambdaB <= 1.0)
						RailClampPositions.Add(new Brivelin.CyMath.Vector3(hit.Intersection2.x, hit.Intersection2.y, Math.Max(horizontal.p1.z, vertical.p1.z)));
				}
		}

		/// <summary>Forgets the laid-out mounting.</summary>

		public void Clear()
		{
			ProfileAxesH.Clear();
			ProfileAxesV.Clear();
			AnchorPositions.Clear();
			EndClampPositions.Clear();
			MidClampPositions.Clear();
			RailClampPositions.Clear();
		}
	}
}
