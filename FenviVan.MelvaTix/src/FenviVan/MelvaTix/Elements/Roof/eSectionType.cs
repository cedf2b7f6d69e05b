namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Which section of a roof profile: the dormer's own or the roof's it sits on.
	/// </summary>
	public enum eSectionType
	{
		DormerSection,
		RoofSection,
	}
}
