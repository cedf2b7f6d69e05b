using System;
using System.Drawing;
using System.IO;

namespace FenviVan.MelvaTix
{
	/// <summary>
	/// Static helper over the resources of this assembly: the strings of Resources/Strings.resx and
	/// the images embedded from Resources/Images.
	/// </summary>
	public sealed class ResourceHelper
	{
		private static readonly System.Resources.ResourceManager stringResources;

		static ResourceHelper()
		{
			stringResources = new System.Resources.ResourceManager("FenviVan.MelvaTix.Resources.Strings",
				typeof (ResourceHelper).Assembly);
		}

		public static string GetString(string name)
		{
			return stringResources.GetString(name);
		}

		/// <summary>
		/// Loads the embedded image of the given file name as a bitmap of size x size pixels; the
		/// caller owns it.
		/// </summary>
		public static Bitmap LoadBitmap(string name, int size)
		{
			using (Stream stream = typeof (ResourceHelper).Assembly.GetManifestResourceStream("FenviVan.MelvaTix.Resources.Images." + name))
			{
				if (stream == null)
					throw new ArgumentException("No image resource named " + name, "name");
				using (Image image = Image.FromStream(stream))
				{
					return new Bitmap(image, size, size);
				}
			}
		}
	}
}
