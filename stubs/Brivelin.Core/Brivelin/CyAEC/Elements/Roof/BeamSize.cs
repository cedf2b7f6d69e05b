// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The cross-section of a roof's beams (hip and valley rafters, valley boards).</summary>
	public class BeamSize
	{
		public virtual double Width { get; set; }

		public virtual double Height { get; set; }

		public virtual void CopyValuesFrom(BeamSize source)
		{
			if (source == null)
				return;
			Width = source.Width;
			Height = source.Height;
		}
	}
}
