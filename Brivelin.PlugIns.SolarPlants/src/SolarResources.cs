/*
 * Loads the map image for a locale from a resources file in the application data folder. It scans
 * the file's entries for a key built from "map" and the upper-cased locale. Any failure is logged
 * and gives null, and the reader is closed whichever way the method exits.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Resources;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.SolarPlants
{
    public sealed class SolarResources
    {
        public static Image ReadMap(string locale)
        {
			IResourceReader resourceReader = null;
            try
			{
				resourceReader = new ResourceReader(MapFilePath);
				// For locale "de" the key is "mapDE"; the comparison below is case-sensitive.
				string mapKey = string.Format("map{0}", locale.ToUpper());
				IDictionaryEnumerator enumerator = resourceReader.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (string.Compare((string)enumerator.Key, mapKey) == 0)
					{
						return (Image)enumerator.Value;
					}
				}
				// A locale with no matching entry yields null rather than an exception.
				return null;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex);
				return null;
			}
			finally
			{
				if (resourceReader != null)
				{
					resourceReader.Close();
					resourceReader.Dispose();
				}
			}
        }

		private static string MapFilePath
		{
			get
			{
				string path = Path.Combine(GlobalConfig.AppDataPath, "SolarMaps.resources");
				if (!File.Exists(path))
				{
					// A null path makes the ResourceReader constructor throw, which ReadMap's
					// catch turns into a logged null result.
					return null;
				}
				return path;
			}
		}
	}
}
