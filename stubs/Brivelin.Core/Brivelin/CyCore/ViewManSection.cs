// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore
{
    /// <summary>A section view manager: a 2D view of the model cut by a plane (cutting needs the CAD engine).</summary>
    public class ViewManSection : ViewMan2D
    {
        public ViewManSection(Document document) : base(document)
        {
        }

        public LineProperties ClipLineProps { get; set; }
        public HatchFillProperties ClipDefaultFillProps { get; set; }
    }
}
