namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// Which postal code bounds a producer filter applies.
	/// </summary>
	public enum ProducerCatalogFilterEnum
	{
		None,
		LowerPostalCode,
		UpperPostalCode,
		PostalCodeRange
	}
}
