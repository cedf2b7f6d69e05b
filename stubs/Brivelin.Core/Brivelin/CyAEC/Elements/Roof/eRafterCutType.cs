// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>How a rafter's end is cut.</summary>
	public enum eRafterCutType
	{
		None,
		Plumb,
		/// <summary>The vertical (plumb) cut, as the roof library names it.</summary>
		eCT_VertCuted = Plumb,
		Birdsmouth,
		Vee,
		RightAngled,
		Angled,
		/// <summary>The angled cut, as the start wizard names it.</summary>
		Angle = Angled,
		/// <summary>The cut the roof chooses itself.</summary>
		Automatic,
	}
}
