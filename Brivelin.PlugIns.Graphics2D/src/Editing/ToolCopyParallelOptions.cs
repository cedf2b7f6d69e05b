namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// The options of the parallel copy: how many copies, at which distance, and how much farther
	/// each next copy lies.
	/// </summary>
	public class ToolCopyParallelOptions
	{
		public int NumberOfCopies { get; set; } = 1;

		public double Distance { get; set; } = 0.2;

		public double IncreaseDistance { get; set; }
	}
}
