namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// What trimming an object at a line does: nothing, cut a piece off, lengthen it, or both.
	/// </summary>
	public enum TrimResultState
	{
		NoIntersection,
		NothingToDo,
		Clipping,
		Extension,
		ClipAndExtend
	}
}
