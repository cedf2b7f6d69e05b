using System;

namespace ImageExport
{
	/// <summary>
	/// What the image export is given: where the images are, where the scenes go, and the size
	/// of the plane or box each image becomes.
	/// </summary>
	internal class ExportSettings
	{
		/// <summary>
		/// The folder the images are taken from.
		/// </summary>
		public string BaseDirectory;
		/// <summary>
		/// The folder the .cyg scenes are written to.
		/// </summary>
		public string CurrentDirectory;
		/// <summary>
		/// Takes the images of the subfolders as well and writes their scenes into the same
		/// subfolders below CurrentDirectory.
		/// </summary>
		public bool UseSubfolder;
		public double Width = 1;
		public double Height = 1;
		public double Depth;
		/// <summary>
		/// The width follows from the height and the image's aspect ratio.
		/// </summary>
		public bool UseAspectRatio = true;
		public bool BothSided;
	}
}
