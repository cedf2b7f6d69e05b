using Brivelin.CyCore;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// A tool that places a hole into an element: the hole constraint hands it the element found
	/// under the cursor.
	/// </summary>
	public interface IHoleTool
	{
		/// <summary>
		/// The element (wall or ceiling) the hole is placed into.
		/// </summary>
		BConstructionalElement CurrentInsertionObject { get; set; }
	}
}
