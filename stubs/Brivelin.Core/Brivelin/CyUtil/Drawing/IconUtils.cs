// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyUtil.Drawing
{
	/// <summary>
	/// Icons of files and file types. There is no shell to ask on this system, so every file type
	/// gets the generic document icon in the size asked for.
	/// </summary>
	public static class IconUtils
	{
		public enum IconSize
		{
			Large,
			Small
		}

		public static Icon GetFileIcon(string extension, IconSize size)
		{
			return new Icon(SystemIcons.WinLogo, size == IconSize.Small ? new Size(16, 16) : new Size(32, 32));
		}

		public static Icon GetFileExtensionIcon(string extension, IconSize size)
		{
			return GetFileIcon(extension, size);
		}

		public static Bitmap IconToAlphaBitmap(Icon icon)
		{
			return icon.ToBitmap();
		}
	}
}
