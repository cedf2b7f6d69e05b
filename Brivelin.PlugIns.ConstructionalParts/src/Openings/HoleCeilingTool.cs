/*
 * Places holes into ceilings. All setup happens in the constructor: it looks up base hole
 * properties (adding floor-type defaults when the list is empty), makes ceilings visible in the
 * active view, creates a floor-type template hole and sets a HoleCursor showing the hole's opening
 * solid. UpdateCursor draws the hole outlines turned about the X axis, or disables the cursor when
 * there is no ceiling. TransferPoint clones the template, moves it to the current point, inserts
 * it, attaches it to the ceiling and carries the opening to the floor above, with view managers
 * disabled meanwhile.
 */
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    public class HoleCeilingTool : CeilingElementTool
    {
        #region 生成者
        public HoleCeilingTool(Document doc, BFoil foil,
            string undoText, CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, 1)
        {
            // Base properties for BaseHole are looked up with argument 1; an empty list gets one
            // floor-type default entry.
            BasePropertiesCollList props = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseHole), 1);
            if (props.Count == 0) props.Add(new BaseHoleProperties(HoleType.floor));
            Brivelin.CyCore.Tools.Tool.EnsureVisibiliy(Brivelin.CyCore.Application.ActiveView, typeof(BaseCeiling));
            cursoringObject = new BaseHole(doc, null, null, null, Vector3.unitZ, props, HoleType.floor, true);
            HoleCursor cur = new HoleCursor(this);
            // 独自のカーソル形式を定義します
            cur.Cursor3D = ((BaseHole)cursoringObject).OpeningSolid.VisualizationObject(null);
            this.cursor = cur;
            // Called at once so the cursor state matches whether a ceiling is already found.
            UpdateCursor();
        }
        #endregion
        protected override void UpdateCursor()
        {
            HoleCursor cursor3D = cursor as HoleCursor;
            if (cursor3D == null) return;
            if (insertionCeiling == null)
            {
                //すべてのカーソルをクリア
                cursor3D.Lines3DClear();
                cursor3D.TypeOfCursor = CursorStandard.CursorType.disable;
                return;
            }
            BaseHole hole = cursoringObject as BaseHole;
            if (hole == null) return;
            Poly3ExList hatches = hole.GetOpeningPolys();
            // The outlines are turned about the X axis by RefNormalRotationXY, unlike DoorTool,
            // which turns about Z.
            if (hatches != null) hatches.Rotate(Vector3.zeroVector, Vector3.unitX, hole.RefNormalRotationXY);
            cursor3D.TypeOfCursor = CursorStandard.CursorType.standard;
            cursor3D.Lines3DClear();
            if (hatches != null)
            {
                cursor3D.Lines3DAddPolys(hatches);
            }
        }
        protected override void UpdateCursor3D()
        {
            // カーソルには開口ソリッドの可視化オブジェクトを使用します
            BaseOpening opening = cursoringObject as BaseOpening;
            // Only the opening solid is shown; nothing is attached to it, and if the object is not
            // a BaseOpening the 3D cursor is left unchanged.
            if (opening != null) cursor.Cursor3D = opening.OpeningSolid.VisualizationObject(null);
        }
        #region 点の変更(イメージの更新など)
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // Views are refreshed on every click, before the check for a ceiling.
            UpdateAllViews(ViewUpdateReason.active);
            if (insertionCeiling == null) return Tool.Result.success;

            bool enabled = document.DisableAllViewMans(ViewManEnableToggleFlags.enableCursor);
            try
            {
                OnChangingPosition(false);
                BaseHole hole = cursoringObject.Clone() as BaseHole;
                if (hole == null) return Tool.Result.failed;
                // 手動で配置された要素は挿入の親がありません
                hole.SetInsertionParent(null);
                // The ceiling is out of the view managers while the hole is inserted and attached,
                // and is inserted again afterwards.
                document.ViewManRemove(insertionCeiling, false);
                hole.Transformation.Reset();
                hole.Transformation.Move(currentPoint);
                document.Insert(hole, foil, undoText);
                insertionCeiling.AddChildElement(hole, false);
                document.ViewManInsert(insertionCeiling, false);
                // Called after the hole is attached to the ceiling.
                hole.AddOpeningToFloorAbove();
            }
            catch (Exception e)// 例外を捕まえる、ログを保存
            {
                // A failure is only logged; the method still returns success below.
                Logging.Log(this, e);
            }
            finally
            {
                if (enabled) document.EnableAllViewMans(true);
            }
            return Tool.Result.success;
        }
        #endregion
    }
}
