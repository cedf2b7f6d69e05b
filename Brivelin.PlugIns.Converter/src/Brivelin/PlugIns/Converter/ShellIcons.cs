/*
 * Loads a fixed set of icons from shell32.dll in the system directory and keeps a small and a
 * large bitmap of each. The constructor walks Shell32Icons in value order, passes each value as
 * the icon index to IconFromFile, and stores the results at consecutive positions. GetIcon reads
 * those positions back by size. IconsCount and IconFromFile wrap ExtractIconEx and also work on
 * other files.
 */
using System;
using System.IO;
using System.Drawing;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Drawing;
using Brivelin.CyUtil.Win32;

namespace Brivelin.PlugIns.Converter
{
	public class ShellIcons
	{


		private Image[] myLiteImages=new Image[Enum.GetValues(typeof(Shell32Icons)).Length];
		private Image[] myDarkImages=new Image[Enum.GetValues(typeof(Shell32Icons)).Length];

		public ShellIcons()
		{
			string path=Path.Combine(Environment.SystemDirectory,"shell32.dll");
			if(IconsCount(path)>0)
			{
				int index=0;
				foreach(Shell32Icons icon in Enum.GetValues(typeof(Shell32Icons)))
				{
					myDarkImages[index] = (Image)IconUtils.IconToAlphaBitmap(IconFromFile(path,IconUtils.IconSize.Small,(int)icon)).Clone();
					myLiteImages[index++] = (Image)IconUtils.IconToAlphaBitmap(IconFromFile(path,IconUtils.IconSize.Large,(int)icon)).Clone();
				}
			}
			else
			{
				// If shell32.dll yields no icons, the constructor logs a fatal entry and throws,
				// so no instance exists with unfilled arrays.
				Logging.Log(this,"ShellIcons()","IconsCount is 0",LoggingType.Fatal);
				throw new Exception("Could not access Shell32.dll!");
			}
		}

		public enum DefaultShellIcons
		{
			Unknown=0,
			Executable=1,
			ClosedFolder=2,
			OpenedFolder=3,
			Floppy=4,
			Harddisk=5,
			NASOn=6,
			NASOff=7,
			Cdrom=8,
			Ramdisk=9,
			Computer=10,
			Desktop=11,
			UnknownDevice=12,
			ObjectPath=13,
			ObjectUserPath=14
		}

		/// <summary>
		/// index is a position in the arrays, not an enum value; for example, position 3 holds
		/// OpenFolder, whose value is 4. Small icons come from the dark array and every other size
		/// from the lite array.
		/// </summary>
		internal Image GetIcon(int index,IconUtils.IconSize size)
		{
			if(size == IconUtils.IconSize.Small)
				return myDarkImages[index];

			return myLiteImages[index];
		}

		
		public static int IconsCount(string fileName)
		{			
			// ExtractIconEx with index -1 and no output buffers returns the number of icons in the
			// file.
			return Shell32Api.ExtractIconEx(fileName,-1,null,null,0);
		}

		
		internal enum Shell32Icons
		{			
			Unsigned=0,
			Executable=2,
			Folder=3,
			OpenFolder=4,
			Floppy_144=6,
			Disk=8,
			Network=9,
			NoNetwork=10,
			CD=11,
			RamDisk=12,
			Workplace=	15,
			Desktop=34,
			UnknownDevice=53
		}

		public static Icon IconFromFile(string fileName, IconUtils.IconSize size, int index)
		{
			int count = IconsCount(fileName);
			// An index beyond the count, or a file without icons, falls back to the icon
			// associated with the file's extension.
			if (count < index || count == 0) 
			{
				return IconUtils.GetFileExtensionIcon(Path.GetExtension(fileName),size);
			}

			IntPtr[] iconHandlePtr=new IntPtr[1];
			
			// Only the buffer for the requested size is passed, so at most one handle lands in
			// iconHandlePtr[0].
			if (size == IconUtils.IconSize.Small)
				Shell32Api.ExtractIconEx(fileName,index,null,iconHandlePtr,1);
			else
				Shell32Api.ExtractIconEx(fileName,index,iconHandlePtr,null,1);

			try 
			{
				// If no handle was extracted, the exception from Icon.FromHandle is caught and
				// null is returned.
				return Icon.FromHandle(iconHandlePtr[0]);
			} 
			catch 
			{
				return null;
			}
		}


	}
}
