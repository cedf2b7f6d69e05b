// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>A tool that places an element (window, door, hole) into a wall.</summary>
    public abstract class WallElementTool : ToolPointsBase
    {
        protected WallElementTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
            : base(doc, foil, undoText, cursor, exclusiveMode, numberOfPoints)
        {
        }

        /// <summary>The width of the element placed (the length it takes in the wall).</summary>
        public virtual double ElementWidth
        {
            get { return elementWidth; }
            set { elementWidth = value; }
        }

        private double elementWidth;

        /// <summary>The height above the story's level at which the element is placed.</summary>
        public virtual double GetInsertionLevel()
        {
            return 0.0;
        }

        /// <summary>Rebuilds the cursor from the element placed.</summary>
        protected virtual void UpdateCursor()
        {
        }

        /// <summary>Rebuilds the cursor's 3D lines from the element placed.</summary>
        protected virtual void UpdateCursor3D()
        {
        }

        public virtual dynamic CursoringObject { get; set; }

        public virtual dynamic InsertionWall { get; set; }

        public virtual dynamic ValidPosition { get; set; }

        public virtual dynamic ToggleOffset { get; set; }

        public virtual dynamic UpdateToggleOffsets(params object[] args)
        {
            return null;
        }

        /// <summary>The element shown at the cursor before it is placed.</summary>
        protected dynamic cursoringObject;

        /// <summary>The arrows that show the element's opening direction: as lines, and as a scene node.</summary>
        protected dynamic arrowEdges;

        protected dynamic arrowObject;
    }
}
