namespace Brivelin.CyCatalog.ChunkData
{
	/// <summary>
	/// What the chunk edit dialog does with a page's chunk; the order is the order of the
	/// operation combo box.
	/// </summary>
	public enum ChunkDataOperationType
	{
		None,
		Add,
		Replace,
		AddReplace,
		Remove
	}
}
