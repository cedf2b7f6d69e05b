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
