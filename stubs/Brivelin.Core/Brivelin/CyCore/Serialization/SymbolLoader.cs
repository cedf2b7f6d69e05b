// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Serialization
{
	/// <summary>
	/// Loads symbol files (.cyy, chunk files). Decoding the drawing chunk into 2D objects is the
	/// engine's part: the stand-in reads the file and hands back a symbol without drawing objects.
	/// </summary>
	public class SymbolLoader : IGraphics2DLoader
	{
		public string[] Extensions
		{
			get { return new string[] { ".cyy" }; }
		}

		public string Description
		{
			get { return "Symbol"; }
		}

		public object Load(string fileName)
		{
			return this.LoadSymbol(fileName);
		}

		V2DObjectList IGraphics2DLoader.Load(string fileName)
		{
			PersistentSymbol symbol = this.LoadSymbol(fileName);
			return symbol == null ? null : symbol.V2DObjects;
		}

		/// <summary>
		/// The symbol stored in a scene node's chunks. Decoding a symbol chunk is the engine's part: the stand-in
		/// reads none (null), and its callers draw the node's outline instead.
		/// </summary>
		public static PersistentSymbol ReadSymbolChunkFromSceneNode(Brivelin.CyVisu.Public.ISceneNode node)
		{
			return null;
		}

		/// <summary>
		/// The symbol of the file, or null when the file is not a chunk file.

		/// </summary>
		public PersistentSymbol LoadSymbol(string fileName)
		{
			BrivelinFile file = new BrivelinFile();
			if (!file.Read(fileName))
				return null;
			return new PersistentSymbol(new V2DObjectList());
		}
	}
}
