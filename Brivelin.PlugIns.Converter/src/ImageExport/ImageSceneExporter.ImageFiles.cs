using System;
using System.Collections;
using System.IO;

namespace ImageExport
{
	internal partial class ImageSceneExporter
	{
		private static readonly string[] imageExtensions = { ".bmp", ".jpg", ".jpeg", ".png", ".gif", ".tif", ".tiff" };

		/// <summary>
		/// The image files of the base directory, and of its subfolders when UseSubfolder is set,
		/// in name order.
		/// </summary>
		private static ArrayList GetImageFilenames(ExportSettings settings)
		{
			ArrayList arrFilenames = new ArrayList();
			SearchOption option = settings.UseSubfolder ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			foreach (string file in Directory.GetFiles(settings.BaseDirectory, "*.*", option))
			{
				if (Array.IndexOf(imageExtensions, Path.GetExtension(file).ToLower()) >= 0)
					arrFilenames.Add(file);
			}
			arrFilenames.Sort(StringComparer.OrdinalIgnoreCase);
			return arrFilenames;
		}
	}
}
