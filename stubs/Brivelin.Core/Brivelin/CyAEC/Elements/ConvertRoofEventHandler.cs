// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
	/// <summary>Handles the conversion of a loaded document's roofs of an older kind (the document handed as object).</summary>
	public delegate void ConvertRoofEventHandler(object document);
}
