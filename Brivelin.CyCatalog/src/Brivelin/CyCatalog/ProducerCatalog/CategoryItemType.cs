namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// The level of a category of the category file.
	/// </summary>
	public enum CategoryItemType
	{
		TopLevel,
		Sublevel
	}
}
