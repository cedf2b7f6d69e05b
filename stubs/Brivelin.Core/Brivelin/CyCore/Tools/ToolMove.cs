// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
	/// <summary>The tool that moves the selected objects by a translation.</summary>
	public class ToolMove : Tool
	{
		public ToolMove(Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText)
		{
		}

		/// <summary>How far the objects are moved.</summary>
		public virtual Vector3 Translation { get; set; }
	}
}
