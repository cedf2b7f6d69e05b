// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyAEC.Model;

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

        /// <summary>The properties the element placed is built with: the cursor element's (its options window edits them).</summary>
        public override Brivelin.CyCore.Collections.BasePropertiesCollList Properties
        {
            get { return cursoringObject == null ? base.Properties : cursoringObject.Properties; }
        }

        /// <summary>The element shown at the cursor before it is placed.</summary>
        public virtual BaseOpening CursoringObject
        {
            get { return cursoringObject; }
        }

        /// <summary>The wall under the last point taken, or null.</summary>
        public virtual BaseWall InsertionWall { get; set; }

        /// <summary>Whether the element may be placed at the last point taken: there is a wall under it.</summary>
        public virtual bool ValidPosition { get; set; }

        /// <summary>Takes the wall under the point (in plan) as the wall the element goes into.</summary>
        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            BEnvironment environment = AECManager.GetEnvironment(document);
            InsertionWall = environment == null ? null : environment.GetObjectAtPos(ObjectSearchScope.eAll, foil, typeof(BaseWall), new Brivelin.CyMath.Vector2(point)) as BaseWall;
            ValidPosition = InsertionWall != null;
            return base.TransferPoint(point);
        }

        /// <summary>Takes the offsets the cursor may be held at from the element; they come from its geometry, which the stand-in's elements lack, so there are none.</summary>
        protected void UpdateToggleOffsets()
        {
            toggleOffsets.Clear();
        }

        /// <summary>The element shown at the cursor before it is placed.</summary>
        protected BaseOpening cursoringObject;

        /// <summary>The arrows that show the element's opening direction: as lines, and as a scene node (the stand-in draws none).</summary>
        protected Brivelin.CyMath.Collections.Poly3ExList arrowEdges;

        protected Brivelin.CyVisu.Public.ISceneNode arrowObject;
    }
}
