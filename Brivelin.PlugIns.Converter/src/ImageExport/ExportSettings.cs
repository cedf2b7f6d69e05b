using System;

namespace ImageExport
{
	/// <summary>
	/// What the image export is given: where the images are, where the scenes go, and the size
	/// of the plane or box each image becomes; the converter's tab edits it in a property grid.
	/// </summary>
	internal class ExportSettings
	{
		/// <summary>
		/// The folder the images are taken from.
		/// </summary>
		public string BaseDirectory { get; set; }
		/// <summary>
		/// The folder the .cyg scenes are written to.
		/// </summary>
		public string CurrentDirectory { get; set; }
		/// <summary>
		/// Takes the images of the subfolders as well and writes their scenes into the same
		/// subfolders below CurrentDirectory.
		/// </summary>
		public bool UseSubfolder { get; set; }
		public double Width { get; set; } = 1;
		public double Height { get; set; } = 1;
		public double Depth { get; set; }
		/// <summary>
		/// The width follows from the height and the image's aspect ratio.
		/// </summary>
		public bool UseAspectRatio { get; set; } = true;
		public bool BothSided { get; set; }
	}
}
