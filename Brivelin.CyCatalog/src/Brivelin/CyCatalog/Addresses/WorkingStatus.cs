namespace Brivelin.CyCatalog.Addresses
{
	/// <summary>
	/// The working status of an address entry, stored as its number.
	/// </summary>
	public enum WorkingStatus
	{
		None
	}
}
