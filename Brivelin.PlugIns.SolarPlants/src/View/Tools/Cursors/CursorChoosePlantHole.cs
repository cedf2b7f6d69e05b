/*
 * Draws the cursor of the plant-hole removal tool: in 2D the edges of the polygon the tool holds
 * for the current view map, in 3D the tool's cursor solid at its stored position.
 */
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyVisu; 
using Brivelin.CyVisu.Essentials;
using Brivelin.CyVisu.MathHelpers;
using Brivelin.PlugIns.SolarPlants.Plants;

namespace Brivelin.PlugIns.SolarPlants.View.Tools.Cursors {
    public class CursorChoosePlantHole : Cursor {

        public CursorChoosePlantHole(Tool tool) : base(tool) {
            this.lineColor = System.Drawing.Color.Green;
            this.lineWidth = 2;
            CreateDefaultCursor3D();
        }

        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point) {
            ToolRemovePlantHole choosePlantHoleTool = tool as ToolRemovePlantHole;
            // The lines are rebuilt only when the tool has an entry for this view map; otherwise
            // the previous lines stay in lines3D.
            if (choosePlantHoleTool != null && choosePlantHoleTool.ViewMapPolys.ContainsKey(viewMap)) {
                Lines3DClear();
                var poly = choosePlantHoleTool.ViewMapPolys[viewMap];
                if (poly != null)
                {
                    lines3D.AddRange(poly.GetEdges());
                }
            }
            // Passes zeroVector rather than the pointer position.
            base.Draw(graphics, viewMap, Vector3.zeroVector);
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point) {
            ClearCursor3D();

            ToolRemovePlantHole choosePlantHoleTool = tool as ToolRemovePlantHole;
            if (choosePlantHoleTool != null && choosePlantHoleTool.CursorSolid != null) {
                DrawSolid3D(choosePlantHoleTool.CursorSolid, null);
            }
            // Places the 3D cursor at the tool's CursorSolidPos rather than at point; without the
            // tool it uses the origin.
            base.Draw3D(viewMap, (choosePlantHoleTool != null) ? choosePlantHoleTool.CursorSolidPos : Vector3.zeroVector);
        }
    }
}
