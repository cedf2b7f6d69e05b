namespace FenviVan.MelvaTix.BeamTools
{
	/// <summary>Where a beam is placed in height against its reference line.</summary>
	public enum ePlacePosHeightTyp
	{
		top,
		center,
		bottom
	}
}
