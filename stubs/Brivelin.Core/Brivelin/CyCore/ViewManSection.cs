// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore
{
    /// <summary>A section view manager: a 2D view of the model cut by a plane (cutting needs the CAD engine).</summary>
    [System.Serializable]
    public class ViewManSection : ViewMan2D
    {
        public ViewManSection(Document document) : base(document)
        {
        }

        /// <summary>Inserts the section of the mesh through the view's plane; cutting a mesh needs the CAD engine, so nothing is inserted.</summary>
        public void InsertMeshObject(BaseObject baseObject, Brivelin.CyVisu.Public.ISceneNode mesh, Brivelin.CyGUI.Drawing.LineProperties lineProps, Brivelin.CyCore.Hatchures.HatchFillProperties fillProps, V2D.V2DObjectBehaviorFlags flags)
        {
        }

        public LineProperties ClipLineProps { get; set; }
        public HatchFillProperties ClipDefaultFillProps { get; set; }
    }
}
