namespace Brivelin.CyCatalog.Addresses
{
	/// <summary>
	/// Whether an address filter checks the postal code range.
	/// </summary>
	public enum PostalCodeSearchOptions
	{
		None,
		Range
	}
}
