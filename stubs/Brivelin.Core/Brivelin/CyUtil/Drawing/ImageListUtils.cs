// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyUtil.Drawing
{
	public static class ImageListUtils
	{
		/// <summary>Adds the icon to the image list; returns its index.</summary>
		public static int AddIcon(Icon icon, ImageList imageList)
		{
			imageList.Images.Add(icon);
			return imageList.Images.Count - 1;
		}
	}
}
