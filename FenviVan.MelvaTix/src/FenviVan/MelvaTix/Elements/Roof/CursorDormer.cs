using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>The cursor of the dormer tools: the faces of the dormer to be placed.</summary>
	public class CursorDormer : CursorStandard
	{
		public CursorDormer(Tool tool) : base(tool, CursorType.Standard)
		{
		}

		/// <summary>Takes the tool's current dormer faces as the cursor's lines.</summary>
		public void UpdateCursor()
		{
			Lines3DClear();
			DormerToolBase dormerTool = tool as DormerToolBase;
			if (dormerTool != null && dormerTool.CursorFaces != null)
				Lines3DAddPolys(dormerTool.CursorFaces);
		}
	}
}
