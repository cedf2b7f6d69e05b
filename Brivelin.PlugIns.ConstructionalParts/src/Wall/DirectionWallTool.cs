// ReSharper disable once CheckNamespace

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    using Brivelin.CyAEC.Elements.Wall;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;

    public class DirectionWallTool : ChooseWallTool
    {
        public DirectionWallTool(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, ChooseType.WallType)
        {
            exclusivityMode = ExclusiveMode.None;
        }

        /// <summary>
        /// Flips the chosen wall by mirroring it in place about the midpoint of its center line
        /// along its own Direction; with no wall chosen the input succeeds without any change.
        /// </summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (CurrentWall == null)
            {
                return Result.Successful;
            }

            // While the undo manager still has an open entry the tool answers Wait instead of
            // starting a second change.
            if (document.DocUndoManager.CurrentEntry != null)
            {
                return Result.Wait;
            }

            // View updates are suspended during the mirror; the finally block re-enables them only
            // when this call was the one that disabled them, and refreshes all views even if the
            // mirror throws.
            var disableViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.User3DView);
            try
            {
                CurrentWall.TransparentVisualization = false;
                document.MirrorObject(CurrentWall, CurrentWall.CenterLine.p1.MidPoint(CurrentWall.CenterLine.p2), CurrentWall.Direction, true);
            }
            finally
            {
                if (disableViewMans)
                {
                    document.EnableAllViewMans();
                }

                UpdateAllViews();
            }

            return Result.Successful;
        }

        /// <summary>
        /// Draws an arrow along the chosen wall's center line, a shaft plus a triangular head near
        /// p2, on top of the base cursor lines; with no wall chosen all cursor lines are cleared.
        /// </summary>
        protected override void CreateCursorLines3D(IViewMapGeo viewMap)
        {
            base.CreateCursorLines3D(viewMap);

            if (CurrentWall == null)
            {
                Cursor.Lines3DClear();
            }
            else
            {
                var wallP1 = new Vector3(CurrentWall.CenterLine.p1);
                var wallP2 = new Vector3(CurrentWall.CenterLine.p2);

                // Center lines shorter than 1 get the two 0.5 shifts with swapped signs, so a
                // short line is not cut by a full unit in total; longer lines get the other
                // shifts, e.g. a 4-unit line whose Direction runs from p1 to p2 gives a 3-unit
                // shaft.
                if (wallP1.GetDistanceTo(wallP2) < 1)
                {
                    wallP1 = wallP1 + (0.5 * CurrentWall.Direction.Inverted());
                    wallP2 = wallP2 + (0.5 * CurrentWall.Direction);
                }
                else
                {
                    wallP1 = wallP1 + (0.5 * CurrentWall.Direction);
                    wallP2 = wallP2 + (0.5 * CurrentWall.Direction.Inverted());
                }

                var dir = new Line3(wallP1, wallP2);
                Cursor.Lines3DAddLine(dir);

                // The head's base point sits 0.2 back from the shaft tip against Direction; its
                // corners are the feet of the perpendiculars from that point onto top-view edges
                // 0-1 and 3-2 at z 0, so the head spans the wall's width, and TopViewEdges must
                // hold at least four points.
                var distP2 = new Vector3(wallP2);
                distP2 = distP2 + (0.2 * CurrentWall.Direction.Inverted());
                var line3d1 = new Line3(CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, 0, CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, 0);
                var line3d2 = new Line3(CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, 0, CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, 0);
                var p1 = line3d1.PerpendicularPoint(distP2);
                var p2 = line3d2.PerpendicularPoint(distP2);

                Cursor.Lines3DAddLine(new Line3(wallP2, p1));
                Cursor.Lines3DAddLine(new Line3(wallP2, p2));
                Cursor.Lines3DAddLine(new Line3(p1, p2));
            }
        }
    }
}
