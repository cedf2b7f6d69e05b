/*
 * Cursor for SplitWallTool that marks where the hovered wall would be cut, at the foot of the
 * perpendicular from the pointer to the wall's centre line. In 2D views it XOR-draws a line across
 * the wall that reaches CursorLineLength to each side. In 3D it builds a vertical rectangle of the
 * same width and of the wall's height at that point. Neither draws anything while the tool has no
 * current wall.
 */
using System;
using System.Drawing;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Segments;
using Brivelin.CyAEC.Elements.Structure.Columns;
using Brivelin.CyAEC.Interfaces;
using Brivelin.CyCore;
using Brivelin.CyCore.Controls;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class SplitWallCursor : CursorChooseObject
    {
        /// <summary>
        /// Fixed for the cursor's lifetime and given to the 3D node when that node is first
        /// created.
        /// </summary>
        readonly Guid cursorGUID;

        public SplitWallCursor(Tool Tool) : base(Tool)
        {
            cursorGUID = Guid.NewGuid();
        }

        /// <summary>
        /// Reuses the Cursor3D node after clearing its geometry, or creates one when there is none;
        /// if Cursor3D is some other kind of object, it returns without drawing. The rectangle
        /// reaches CursorLineLength to each side of the wall and rises from elevation z by the
        /// wall's height. With a thickness of 0.2 the tool sets CursorLineLength to 0.6, so the
        /// rectangle is 1.2 wide.
        /// </summary>
        private void CreateCursorGeometry(SplitWallTool owner,Vector3 position)
        {
            var elev = position.z;
            var wall_height = owner.CurrentWall.Props.Height;

            IGeometryNode geo_node;

            if ( Cursor3D == null )
            {
                geo_node = SceneManager.CreateGeometryNode();
                geo_node.GUID = cursorGUID;
            }
            else
            {
                geo_node = Cursor3D as IGeometryNode;
                if ( geo_node == null )
                    return;
                geo_node.ClearGeometry();
            }
            var split_loc_vec = new Vector2(position);
            var walldir_2d_vec = new Vector2(owner.CurrentWall.Direction).Perpendiculared();
            var walldir_2d_vec_right = new Vector2(owner.CurrentWall.Direction).PerpendicularedRight();
            var tmp1_2d_vec = split_loc_vec.AddedToPoint(owner.CursorLineLength,walldir_2d_vec);
            var tmp2_2d_vec = split_loc_vec.AddedToPoint(owner.CursorLineLength,walldir_2d_vec_right);
            var normal_2d_vec = new Vector2();

            geo_node.AddVertex(tmp1_2d_vec.x,tmp1_2d_vec.y,elev,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddVertex(tmp2_2d_vec.x,tmp2_2d_vec.y,elev,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddVertex(tmp2_2d_vec.x,tmp2_2d_vec.y,elev + wall_height,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddVertex(tmp1_2d_vec.x,tmp1_2d_vec.y,elev + wall_height,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddFace();

            // The second face repeats the same four corners in reverse order, giving the rectangle
            // both windings.
            geo_node.AddVertex(tmp2_2d_vec.x,tmp2_2d_vec.y,elev,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddVertex(tmp1_2d_vec.x,tmp1_2d_vec.y,elev,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddVertex(tmp1_2d_vec.x,tmp1_2d_vec.y,elev + wall_height,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddVertex(tmp2_2d_vec.x,tmp2_2d_vec.y,elev + wall_height,normal_2d_vec.x,normal_2d_vec.y);
            geo_node.AddFace();

            Cursor3D = geo_node;
        }
       
        public override void Draw(Graphics graphics,IViewMapGeo viewMap,Vector3 point)
        {
            base.Draw(graphics,viewMap,new Vector3());
            var split_tool = Tool as SplitWallTool;
            if ( split_tool != null && split_tool.CurrentWall != null )
            {
                // Draws only on 2D view maps that have a view manager.
                var viewMapCast = viewMap as ViewMap2D;
                if ( viewMapCast == null )
                    return;
                var viewMan2D = viewMapCast.ViewMan2D;
                if ( viewMan2D == null )
                    return;
                Vector3 position = split_tool.CurrentWall.CenterLine.PerpendicularPoint(point);
                // The offset to each side is applied in view-manager coordinates, and both ends
                // are then converted back to world and on to device coordinates.
                Vector2 positionVm = new Vector2(viewMan2D.WCtoViewManC(position));
                Vector2 vkPerpendicular = new Vector2(split_tool.CurrentWall.Direction).Perpendiculared();
                Vector2 vm = positionVm.AddedToPoint(split_tool.CursorLineLength, vkPerpendicular);
                Vector2 vm2 = positionVm.AddedToPoint(split_tool.CursorLineLength, vkPerpendicular.Inverted());
                Vector3 wcm = viewMan2D.ViewManCtoWC(new Vector3(vm));
                Vector3 wcm2 = viewMan2D.ViewManCtoWC(new Vector3(vm2));
                Point p = viewMap.WCtoDC(wcm);
                Point p2 = viewMap.WCtoDC(wcm2);

                // Drawing goes through the XOR helper, which is disposed right after the line.
                using (Cursor.GdiXorDrawing grafic = new Cursor.GdiXorDrawing(graphics))
                {
                    grafic.DrawLine(p, p2);
                }
            }
        }

        public override void Draw3D(IViewMapGeo viewMap,Vector3 point)
        {
            var split_tool = Tool as SplitWallTool;
            if ( split_tool != null && split_tool.CurrentWall != null )
            {
                var split_loc = split_tool.CurrentWall.CenterLine.PerpendicularPoint(point);
                CreateCursorGeometry(split_tool,split_loc);
                // The cursor is moved to the split point before the base draw; nothing is drawn
                // when no cursor object exists.
                if ( Cursor3D != null )
                {
                    Pos3D.CopyValuesFrom(split_loc);
                    base.Draw3D(viewMap,point);
                }
            }
        }
    }
}
