// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyMath;
namespace Brivelin.CyCore
{
    /// <summary>The view map of a plan view.</summary>
    public class ViewMap2D : ViewMapGeo
    {
        public ViewMap2D(IView view, ViewMan2D viewMan) : base(view, viewMan, viewMan.PendingViewForm)
        {
        }

        /// <summary>A device point in the view manager's plane coordinates.</summary>
        public Vector2 DCtoViewManC(Point devicePoint)
        {
            return new Vector2(((ViewMan2D)ViewMan).WCtoViewManC(DCtoWC(devicePoint)));
        }

        /// <summary>A point of the view manager's plane as a device point.</summary>
        public Point ViewManCtoDC(Vector2 point)
        {
            return WCtoDC(((ViewMan2D)ViewMan).ViewManCtoWC(point));
        }
    }
}
