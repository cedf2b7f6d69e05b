// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>A tool that picks a wall (or walls of a type, of the story, ...) with the mouse.</summary>
    public abstract class ChooseWallTool : ToolChooseObject
    {
        protected ChooseWallTool(Document doc, BFoil foil, string undoText, ChooseType chooseType)
            : base(doc, foil, undoText)
        {
            TheChooseType = chooseType;
        }

        public ChooseType TheChooseType { get; set; }

        /// <summary>Builds the cursor's 3D lines (the picked wall's outline).</summary>
        protected virtual void CreateCursorLines3D(IViewMapGeo viewMap)
        {
        }

        /// <summary>Called when the object under the cursor changed.</summary>
        protected virtual void OnCurrentObjectChanged()
        {
        }

        public virtual dynamic CurrentWall { get; set; }
    }
}
