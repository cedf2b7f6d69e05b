/*
 * Draws a line through the cursor, parallel to the tool's input direction and spanning the view,
 * and records in tool.DistanceToRefLine the perpendicular distance from the tool's start point to
 * that line. Drawing happens only in the view the tool started in.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
   using System.Drawing;

   using Brivelin.CyCore;
   using Brivelin.CyCore.Cursors;
   using Brivelin.CyCore.Tools;

   using Brivelin.CyMath;
   using Brivelin.CyMath.Geo2D;
   /// <summary>
   /// 基準線カーソル
   /// </summary>
   public class WallGuideLineCursor: Cursor
   {
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public WallGuideLineCursor(Tool tool): base(tool)
      {
      }
      private void DrawGuideLine(Graphics graphics, IViewMapGeo viewMap, Vector3 point, WallTool tool)
      {
         // Here the view map itself must match, while Draw compares only the ViewMan.
         if(viewMap!=tool.StartViewMap)
            return;
         var data = viewMap as ViewMap2D;
         if(data==null)
            return;
         var viewMan2D = data.ViewMan2D;
         using(var xor = new GdiXorDrawing(graphics))
         {
            var vform = viewMap.View as System.Windows.Forms.Form;
            if(vform!=null)
            {
               // ViewManの線分を求める。
               var dcrect = vform.ClientRectangle;
               var p1 = new Vector2(data.DCtoViewManC(new Point(dcrect.Left,dcrect.Top)));
               var p2 = new Vector2(data.DCtoViewManC(new Point(dcrect.Right,dcrect.Bottom)));
               var length = p1.GetDistanceTo(p2);
               var basePoint = new Vector2(viewMan2D.WCtoViewManC(point));
               // The line runs the view diagonal's length both ways from the cursor, so it crosses
               // the whole window.
               var lineStart = basePoint.AddedToPoint(length,tool.InputDirection.Inverted());
               var lineEnd = basePoint.AddedToPoint(length,tool.InputDirection);
               // 垂直線は次の通り
               var startPoint = new Vector2(viewMan2D.WCtoViewManC(tool.StartPoint));
               // The perpendicular from the start point meets the guide line at its foot, e.g.
               // start (0,0), direction (1,0), cursor (500,300) gives a distance of 300.
               var perpendicularEnd = startPoint.AddedToPoint(10,tool.InputDirection.Perpendiculared());
               var intersection = Intersection2.IntersectionTwoLines(lineStart,lineEnd,startPoint,perpendicularEnd);
               if(intersection.Hit)
                  tool.DistanceToRefLine = startPoint.GetDistanceTo(intersection.IntersectionPoint);
               var p3 = data.ViewManCtoDC(lineStart);
               var p4 = data.ViewManCtoDC(lineEnd);
               xor.DrawLine(p3,p4);
            }
         }
      }
      /// <see cref="Cursor.Draw"/>
      public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
      {
         // The base cursor is drawn first, then the guide line on top of it.
         base.Draw(graphics,viewMap,point);
         var tool = Tool as WallTool;
         if(tool!=null)
         {
            if(viewMap.ViewMan!=tool.StartViewMap.ViewMan)
               return;
            DrawGuideLine(graphics,viewMap,point,tool);
         }
      }
   }
}
