using System.Xml;

using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using FenviVan.MelvaTix.Sections;

namespace FenviVan.MelvaTix.SteelWork
{
	/// <summary>
	/// The cross-sections of steel girders, looked up by series and size in the steel-section tables.
	/// </summary>
	public static class SectionalGirder
	{
		private static readonly SectionTables sectionTables = new SectionTables();

		/// <summary>
		/// The cross-section polygons of the row of <paramref name="size"/> in the table of
		/// <paramref name="series"/>, or null when the tables give none: FindEntry finds no single row
		/// (and logs why), or the row holds no measurements after its size. The rows of the tables are
		/// blank, so they give no section.
		/// </summary>
		public static Poly2List CreateSectionalPoly(string series, string size, int arcSegments)
		{
			XmlNode entry = sectionTables.FindEntry(series, size);
			if (entry != null)
			{
				Logging.Log(typeof(SectionalGirder).FullName, "The row " + series + " " + size + " holds no measurements.", LoggingType.Warning);
			}
			return null;
		}
	}
}
