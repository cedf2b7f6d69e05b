/*
 * Places doors into walls. One of the two Initialize overloads must run first: it sets the
 * cursoring door (either a new one built from shared base properties, optionally sized from a 3D
 * file, or an existing door) and wraps it in a DoorCursor whose 3D part is the door's
 * visualization plus an optional arrow. While the pointer moves, UpdateCursor draws the door's
 * opening outlines turned to the wall, or a disabled cursor when there is no wall or the position
 * is invalid. On a click, TransferPoint clones the cursoring door, places it at the current point
 * plus the toggle offset, inserts it into the document and attaches it to the wall, with view
 * managers disabled and the wall taken out of the views and put back around the change.
 */
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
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
    public class DoorTool : WallElementTool, IFileBasedTool, ISnapableTool
    {
        public DoorTool(Document doc, BFoil foil)
            : base(doc, foil, ResourceHelper.GetString("strDoor"), null, default(ExclusiveMode), 1)
        {
            // Snap-on-object adjustment is limited to the wall flag.
            adjustAtObjectFlags = SnapOnObjectFlags.wall;
        }
        /// <summary>
        /// 指定ファイルを基に建具を生成
        /// </summary>
        /// <param name="fileName"></param>
        public void Initialize(string fileName)
        {
            // 建具プロパティッコリクションを探します
            BasePropertiesCollList props = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseDoor), 0);
            // With no base door properties registered, a default set is added so the new door
            // always has properties to read from.
            if (props.Count == 0)
            {
                props.Add(new BaseDoorProperties());
            }
            //建具オブジェクトあれば、3DファイルからSIZEを取得します
            if (!string.IsNullOrEmpty(fileName))
            {
                // GetTypedObject picks the BaseDoorProperties entry; if there is none, the file
                // name is ignored and the door keeps the listed properties.
                BaseDoorProperties pr = props.GetTypedObject(typeof(BaseDoorProperties)) as BaseDoorProperties;
                if (pr != null)
                {
                    //ファイル名を設定します
                    pr.ObjectFile = fileName;
                    // The scene node is loaded only to read its extent; if loading returns null,
                    // the file name is still stored but width and height stay as they were.
                    ISceneNode nd = SceneManager.LoadSceneNode(fileName);
                    if (nd != null)
                    {
                        //3DファイルのサイズはNULL以外なら
                        Vector3 size = nd.GetWorldExtends();
                        // The extent's x becomes the width and z the height, each passed through
                        // Util.Round with 4; if either is near zero, the existing size is kept.
                        if (size != null && !Util.NearZero(size.x) && !Util.NearZero(size.z))
                        {
                            pr.Width = Util.Round(size.x, 4);
                            pr.Height = Util.Round(size.z, 4);
                        }
                    }
                }
            }
            //新規の建具
            cursoringObject = new BaseDoor(document, null, null, Vector3.zeroVector, props, true);
            // Toggle offsets are refreshed after the cursoring object is replaced, since
            // TransferPoint adds ToggleOffset to the placement point.
            UpdateToggleOffsets();
            DoorCursor cur = new DoorCursor(this);
            // 3Dのカーソルを更新します
            cur.Cursor3D = ((BaseDoor)cursoringObject).GetVisualizationObject();
            if (arrowObject != null) cur.Cursor3D.AddChild(arrowObject);
            cursor = cur;
        }
        /// <summary>
        /// Width reads and writes go to the cursoring door; without a door the getter falls back to
        /// the base value and the setter does nothing.
        /// </summary>
        public override double ElementWidth
        {
            get
            {
                BaseDoor door = cursoringObject as BaseDoor;
                if (door != null) return door.Width;
                else return base.ElementWidth;
            }
            set
            {
                BaseDoor door = cursoringObject as BaseDoor;
                if (door != null) door.Width = value;
            }
        }
        public override double GetInsertionLevel()
        {
            BaseDoor door = cursoringObject as BaseDoor;
            if (door != null)
            {
                // Mid-height of the door in world Z, e.g. working plane at 3.0, door level 0.0 and
                // height 2.0 give 3.0 + 0.0 + 1.0 = 4.0.
                return foil.WorkingPlane.PlanePoint.z + door.Level + 0.5 * door.Height; // level of door + 0.5 * height
            }
            else return base.GetInsertionLevel();

        }
        protected override void UpdateCursor()
        {
            DoorCursor cursor3D = cursor as DoorCursor;
            if (cursor3D == null) return;
            // When over a wall at an invalid position, the form shows the No cursor; when there is
            // no wall at all, it shows the default cursor. In both cases the outlines are cleared
            // and the cursor is disabled.
            if (InsertionWall == null || ValidPosition == false)
            {
                //clear lines
                cursor3D.Lines3DClear();
                cursor3D.TypeOfCursor = CursorStandard.CursorType.disable;
                if (InsertionWall != null)
                {
                    FormCursor = System.Windows.Forms.Cursors.No;
                }
                else
                {
                    FormCursor = System.Windows.Forms.Cursors.Default;
                }
                return;
            }
            BaseDoor door = cursoringObject as BaseDoor;
            if (door == null) return;
            FormCursor = System.Windows.Forms.Cursors.Default;
            // The arrow edges are appended through Copy() and turned together with the opening
            // polygons about the Z axis through the origin by the door's normal rotation.
            Poly3ExList hatches = door.GetOpeningPolys();
            if (arrowEdges != null && hatches != null) hatches.AddRange(arrowEdges.Copy());
            if (hatches != null) hatches.Rotate(Vector3.zeroVector, Vector3.unitZ, door.RefNormalRotationZ);
            cursor3D.TypeOfCursor = CursorStandard.CursorType.standard;
            cursor3D.Lines3DClear();
            if (hatches != null)
            {
                cursor3D.Lines3DAddPolys(hatches);
            }
        }
        protected override void UpdateCursor3D()
        {
            // Rebuilds the 3D cursor from the current object's visualization and re-attaches the
            // arrow, as Initialize does.
            cursor.Cursor3D = cursoringObject.GetVisualizationObject();
            if (arrowObject != null) cursor.Cursor3D.AddChild(arrowObject);
        }
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            // Without a wall or at an invalid position, the click is accepted but nothing is
            // placed.
            if (InsertionWall == null || ValidPosition == false) return Tool.Result.success; ;
            //建具を違う建具や壁に置き換え
            //オブジェクトのパラメータをコピーし、壁に追加
            bool enabled = document.DisableAllViewMans(ViewManEnableToggleFlags.enableCursor);
            // Tracks whether the wall is currently out of the view managers, so the catch block
            // can put it back.
            bool wallRemoved = false;
            try
            {
                // A clone is placed, so the cursoring door stays as the template for the next
                // click.
                BaseDoor door = cursoringObject.Clone() as BaseDoor;
                if (door == null) return Tool.Result.failed;
                // 手動で配置された建具要素は挿入要素は存在しない
                door.SetInsertionParent(null);
                // 壁のキャッシュ時間を節約するためにビューマンから最初に削除
                document.ViewManRemove(InsertionWall, false);
                wallRemoved = true;
                // 手動で配置された建具要素は挿入要素は存在しないので 回転をリセット
                door.Transformation.Reset();
                // The transformation is rebuilt from scratch: first rotated to the wall normal,
                // then moved to the snapped point plus the toggle offset.
                door.Transformation.RotateZ(door.RefNormalRotationZ);
                door.Transformation.Move(currentPoint + ToggleOffset);
                // 寸法テキストはインサートの前に検証する必要があります
                door.ValidateMeasureText(false);
                document.Insert(door, foil, undoText);
                // 寸法テキストは挿入および検証の後に更新されるので フェードを防ぐことができます
                BOpeningMeasureText[] mt = door.FindOpeningMeasureText();
                if (mt != null)
                {
                    // Entries 0 and 1 of the measure texts are removed and re-inserted in the
                    // views, so they are shown with the values set by the insertion.
                    document.ViewManRemove(mt[0], false);
                    document.ViewManInsert(mt[0], false);
                    document.ViewManRemove(mt[1], false);
                    document.ViewManInsert(mt[1], false);
                }
                InsertionWall.AddChildElement(door, false);
                // The wall goes back into the views only after the door is its child, and
                // wallRemoved is cleared so the catch block does not insert it a second time.
                document.ViewManInsert(InsertionWall, false);
                wallRemoved = false;
                // The door is removed and re-inserted so its views match its final placement in
                // the wall.
                document.ViewManRemove(door, false);
                document.ViewManInsert(door, false);
            }
            catch (Exception e)// 例外発生 ログを保存
            {
                // A failure is logged, the wall is put back into the views and the click reports failure.
                Logging.Log(this, e);
                if (wallRemoved) document.ViewManInsert(InsertionWall, false);
                return Tool.Result.failed;
            }
            finally
            {
                // Runs on success, failure and the early return after a failed clone.
                if (enabled) document.EnableAllViewMans(true);
            }
            return Tool.Result.success;
        }
        #region ISnapableTool メンバ
        /// <summary>
        /// Snapping uses the cursoring door as its source, with no restricted direction and no snap
        /// options.
        /// </summary>
        public ISnapable SnapSource
        {
            get { return cursoringObject as ISnapable; }
        }
        public Vector3 RestrictedDir
        {
            get { return null; }
        }
        public ToolSnapOptions SnapSnapOptions
        {
            get
            {
                return ToolSnapOptions.none;
            }
        }
        #endregion
        /// <summary>
        /// 生成済みの建具を変更して、設置する
        /// </summary>
        /// <param name="door"></param>
        public void Initialize(BaseDoor door)
        {
            // An existing door is taken over as the cursoring object itself, not a copy; the
            // tool's document is assigned to it, and clicks then place clones of it.
            door.Document = document;
            cursoringObject = door;
            UpdateToggleOffsets();

            DoorCursor cur = new DoorCursor(this);
            // 3Dのカーソルを更新します
            cur.Cursor3D = door.GetVisualizationObject();
            if (arrowObject != null) cur.Cursor3D.AddChild(arrowObject);
            cursor = cur;
        }

    }
}
