// Stand-in for the program's missing core framework.
using System;
using System.IO;

namespace Brivelin.CyUtil.Win32
{
	/// <summary>The kernel's drive functions, answered from the framework's drive information.</summary>
	public static class Kernel32Api
	{
		/// <summary>The kinds of drive, valued as the system gives them.</summary>
		public enum DriveType
		{
			Unknown = 0,
			NoRootDirectory = 1,
			Removable = 2,
			Fixed = 3,
			Remote = 4,
			Cdrom = 5,
			Ram = 6
		}

		/// <summary>The kind of the drive whose root is <paramref name="rootPath"/>; NoRootDirectory when there is none.</summary>
		public static DriveType GetDriveType(string rootPath)
		{
			try
			{
				DriveInfo drive = new DriveInfo(rootPath);
				if (!drive.RootDirectory.Exists)
					return DriveType.NoRootDirectory;
				return (DriveType)(int)drive.DriveType;
			}
			catch (ArgumentException)
			{
				return DriveType.NoRootDirectory;
			}
		}
	}
}
