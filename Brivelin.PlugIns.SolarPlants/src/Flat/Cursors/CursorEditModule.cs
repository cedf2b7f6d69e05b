using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.SolarPlants.Flat.Cursors
{
    /// <summary>
    /// Cursor für die Bearbeitung einzelner Module.
    /// </summary>
    public class CursorEditModule : Cursor
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tool">Tool, was diesen Cursor benutzt</param>
        public CursorEditModule(Tool tool) : base(tool)
        {
            lineColor = Color.IndianRed;
            lineWidth = 2;
        }

        /// <summary>
        /// Virtuelle Zeichenmethode
        /// </summary>
        /// <param name="graphics">Gerät</param>
        /// <param name="viewMap">ViewMap</param>
        /// <param name="point">Cursorposition</param>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // Only the stored lines are drawn; the cursor point is ignored.
            base.Draw(graphics, viewMap, Vector3.zeroVector);
        }
    }
}
