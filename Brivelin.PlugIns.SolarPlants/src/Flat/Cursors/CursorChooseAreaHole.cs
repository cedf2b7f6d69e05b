using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu;
using Brivelin.PlugIns.SolarPlants.Flat.Tools;

namespace Brivelin.PlugIns.SolarPlants.Flat.Cursors
{
    /// <summary>
    /// Cursor zum Wählen der Fläche/Loch
    /// </summary>
    public class CursorChooseAreaHole : Cursor
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tool">Tool, was diesen Cursor benutzt</param>
        public CursorChooseAreaHole(Tool tool) : base(tool)
        {
            lineColor = Color.Green;
            lineWidth = 2;
        }

        /// <summary>
        /// Zeichnet diesen Cursor und gegebenenfalls die Selektionslinie.
        /// </summary>
        /// <param name="graphics">Framebuffer.</param>
        /// <param name="viewMap">Viewmap, in welches der Cursor zeichnet.</param>
        /// <param name="point">Weltkoordinate, der dargestellt werden soll.</param>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            IChooseAreaHoleTool areaHoleTool = this.tool as IChooseAreaHoleTool;
            // Only views that have a polygon registered by the tool show the highlight. The base
            // still draws the last lines.
            if (areaHoleTool != null && areaHoleTool.ViewMapPolys.ContainsKey(viewMap)) {
                Lines3DClear();
                Poly3 pol = areaHoleTool.ViewMapPolys[viewMap];
                if (pol != null) {
                    lines3D.AddRange(pol.GetEdges());
                }
            }
            base.Draw(graphics, viewMap, Vector3.zeroVector);
        }
    }
}
