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
            // A tool of its own (not a chooser stacked on another tool); it picks walls.
            exclusivityMode = ExclusiveMode.None;
            detectionArgs.IncludeTypes.Add(typeof(BaseWall));
            cursor = new Brivelin.CyCore.Cursors.CursorChooseObject(this);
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

        /// <summary>The wall under the cursor, or null.</summary>
        public virtual BaseWall CurrentWall { get; set; }

        /// <summary>The cursor moved: the wall under it becomes the current wall; the cursor's lines are built anew.</summary>
        public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnMouseMove(sender, e, viewMap);
            if (CurrentWall != currentObject)
            {
                CurrentWall = currentObject as BaseWall;
                OnCurrentObjectChanged();
            }
            if (cursor != null)
                CreateCursorLines3D(viewMap);
            return result;
        }

        /// <summary>The choose step: the wall under the point (or none) is the current wall; Finished.</summary>
        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            base.TransferPoint(point);
            CurrentWall = currentObject as BaseWall;
            return Result.Finished;
        }
    }
}
