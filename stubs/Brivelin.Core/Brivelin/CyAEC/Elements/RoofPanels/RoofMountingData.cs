// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// The data of a plant's mounting system: its rails (profiles) across and up the roof with
	/// their files, widths and offsets, how far the anchors (roof hooks) may be apart and how far
	/// the rails may reach past them, and the clamps' files and offsets.
	/// </summary>
	[Serializable]
	public class RoofMountingData
	{
		public RoofMountingData(string identifier)
		{
			Identifier = identifier;
		}

		/// <summary>The mounting system the data come from.</summary>
		public string Identifier { get; set; }

		/// <summary>The rail profiles across (H) and up (V) the roof (null: none).</summary>
		public string ProfileH { get; set; }

		public string ProfileV { get; set; }

		public string ProfileFileH { get; set; }

		public string ProfileFileV { get; set; }

		public double ProfileWidthH { get; set; }

		public double ProfileWidthV { get; set; }

		public Vector3 ProfileOffsetH { get; set; } = new Vector3();

		public Vector3 ProfileOffsetV { get; set; } = new Vector3();

		public bool IsProfileHorizontalBottom { get; set; }

		public bool IsProfileHorizontalTop { get; set; }

		public bool IsProfileVerticalBottom { get; set; }

		public bool IsProfileVerticalTop { get; set; }

		public bool IsProfileTopAligned { get; set; }

		/// <summary>The largest distance between two anchors across and up the roof.</summary>
		public double MaxAnchorDistanceHori { get; set; }

		public double MaxAnchorDistanceVert { get; set; }

		/// <summary>How far a rail may reach past its last anchor, at least and at most.</summary>
		public double MinExtensionHori { get; set; }

		public double MaxExtensionHori { get; set; }

		public double MinExtensionVert { get; set; }

		public double MaxExtensionVert { get; set; }

		public double DistanceRatioHori { get; set; }

		public double DistanceRatioVert { get; set; }

		/// <summary>The height of an anchor above the roof surface.</summary>
		public double AnchorHeight { get; set; }

		public Vector3 RoofHookOffset { get; set; } = new Vector3();

		public string RoofHookFile { get; set; }

		/// <summary>Whether the data name a rail profile (across or up the roof): only then is a mounting laid.</summary>
		public bool HasMountingConstruction
		{
			get { return !string.IsNullOrEmpty(ProfileFileH) || !string.IsNullOrEmpty(ProfileFileV); }
		}

		public double MountingConstructionDepth { get; set; }

		public Vector3 EndClampOffset { get; set; } = new Vector3();

		public Vector3 MidClampOffset { get; set; } = new Vector3();

		public string EndClampFile { get; set; }

		public string MidClampFile { get; set; }

		/// <summary>Raised when the data have been changed, so that the plant lays its mounting again.</summary>
		[field: NonSerialized]
		public event EventHandler SystemUpdated;

		/// <summary>Tells the plant that the data have changed.</summary>
		public void UpdateSystem()
		{
			if (SystemUpdated != null)
				SystemUpdated(this, EventArgs.Empty);
		}
	}
}
