using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// Imports a roof and its walls from an XML roof file. No menu entry starts the import, and
	/// the file's layout is not known here, so no file is read and nothing is created.
	/// </summary>
	public class XMLRoofImport
	{
		private readonly Document document;
		private readonly BFoil foil;

		public XMLRoofImport(Document document, BFoil foil)
		{
			this.document = document;
			this.foil = foil;
		}

		/// <summary>The walls read from the file.</summary>
		public List<BaseWall> WallList { get; } = new List<BaseWall>();

		/// <summary>The roof (shape or merge group) read from the file, or null.</summary>
		public object RoofObject { get; private set; }

		/// <summary>Asks for the file and creates its objects; false when nothing was read. Its only caller, RoofConstruction.MenuEntry_XML_Import, is registered as no menu entry, so nothing reaches it: it reads nothing.</summary>
		public bool OpenAndCreate()
		{
			return false;
		}
	}
}
