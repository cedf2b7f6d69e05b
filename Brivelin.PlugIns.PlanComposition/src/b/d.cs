namespace b
{
	/// <summary>
	/// A view map type the plan child foil tests for; the first commit names it only by this
	/// hidden name, which is kept as it is.
	/// </summary>
	internal class d
	{
	}
}
