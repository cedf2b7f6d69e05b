/*
 * Draws the 3D cursor for holes placed by either a wall tool or a ceiling tool. Draw3D draws only
 * in a ViewMap3D, and only when the owning tool currently has an insertion wall or ceiling. It
 * resets the transforms of the visualization object and its first two children, turns the parent
 * by the hole's RefNormalRotationZ and moves it to the point plus the tool's toggle offset before
 * adding it to the view.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Views;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    /// <summary>
    /// Starts as a disabled cursor; the owning tool switches its type once an insertion target is
    /// found.
    /// </summary>
    public class HoleCursor : CyCore.Cursors.CursorStandard
    {
        /// <param name="Tool">カーソルを所有するツールへのポインタ</param>
        public HoleCursor(Tool Tool)
            : base(Tool, CursorType.disable)
        {
        }
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            if (visuObject == null) return;
            ISceneNode polyhedron = null, mtMergin = null;
            // The first two children, when present, also have their transforms reset, so only the
            // parent's rotation and move place the whole object.
            if (visuObject.ChildCount > 0) polyhedron = visuObject.GetChild(0);
            if (visuObject.ChildCount > 1) mtMergin = visuObject.GetChild(1);

            // 遮蔽を取得するには、ハイドアウトの壁または挿入された天井を作成する必要があるため、 私はこの状況をcursormanager update3d()で透明にしません
            // 透明セットが後で処理されるので、ここでそれを行います
            CyAEC.Elements.Ceiling.CeilingElementTool ceilingTool =
                tool as CyAEC.Elements.Ceiling.CeilingElementTool;
            CyAEC.Elements.Wall.WallElementTool wallTool =
                tool as CyAEC.Elements.Wall.WallElementTool;
            ViewMap3D v = viewMap as ViewMap3D;
            BaseHole hole = null;
            //inserting in a wall
            if (wallTool != null && wallTool.CursoringObject != null) hole = wallTool.CursoringObject as BaseHole;
            //inserting in a ceiling
            if (ceilingTool != null && ceilingTool.CursoringObject != null) hole = ceilingTool.CursoringObject as BaseHole;
            if (v != null)
            {
                if ((wallTool != null && wallTool.InsertionWall != null) || (ceilingTool != null && ceilingTool.InsertionCeiling != null))
                {
                    visuObject.TransformControl.Reset();
                    if (polyhedron != null) polyhedron.TransformControl.Reset();
                    if (mtMergin != null) mtMergin.TransformControl.Reset();
                    // The rotation is always about Z, here also for holes placed in a ceiling.
                    if (hole != null) visuObject.TransformControl.RotateZ(hole.RefNormalRotationZ);
                    visuObject.TransformControl.MoveTo(point + tool.ToggleOffset);
                    v.AddVisuObject(visuObject);
                }
            }
        }

    }
}
