namespace Brivelin.CyCatalog
{
	/// <summary>
	/// An entry of the catalogue's file list: a symbol file or a folder.
	/// </summary>
	public class CatalogListViewItem
	{
		public CatalogListViewItem(string fileName, bool isDir)
		{
			this.FileName = fileName;
			this.IsDir = isDir;
		}

		public string FileName { get; private set; }

		public bool IsDir { get; private set; }
	}
}
