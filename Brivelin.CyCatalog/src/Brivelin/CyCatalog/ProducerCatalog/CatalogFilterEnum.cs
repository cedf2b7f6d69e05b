namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// How a product filter searches: by text in the product names or by a category.
	/// </summary>
	public enum CatalogFilterEnum
	{
		Textphrase,
		Category
	}
}
