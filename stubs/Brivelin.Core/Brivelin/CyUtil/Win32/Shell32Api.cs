// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace Brivelin.CyUtil.Win32
{
	/// <summary>
	/// The shell's icon extraction. On Windows it asks the shell; elsewhere the system's icon
	/// library (shell32.dll) is not there, and each of its icon numbers gives the framework's
	/// generic application icon in the size asked for; other files hold no icons.
	/// </summary>
	public static class Shell32Api
	{
		/// <summary>The icon numbers of the shell's library that the stand-in serves (0 to 299).</summary>
		private const int ShellLibraryIconCount = 300;

		[DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "ExtractIconEx")]
		private static extern int ExtractIconExNative(string file, int index, IntPtr[] largeIcons, IntPtr[] smallIcons, int count);

		public static int ExtractIconEx(string file, int index, IntPtr[] largeIcons, IntPtr[] smallIcons, int count)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return ExtractIconExNative(file, index, largeIcons, smallIcons, count);
			if (!string.Equals(Path.GetFileName(file), "shell32.dll", StringComparison.OrdinalIgnoreCase))
				return 0;
			if (index < 0)
				return ShellLibraryIconCount;
			for (int i = 0; i < count; i++)
			{
				if (largeIcons != null)
					largeIcons[i] = new Icon(SystemIcons.Application, 32, 32).Handle;
				if (smallIcons != null)
					smallIcons[i] = new Icon(SystemIcons.Application, 16, 16).Handle;
			}
			return count;
		}
	}
}
