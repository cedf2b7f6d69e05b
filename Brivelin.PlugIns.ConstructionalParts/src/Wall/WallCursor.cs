/*
 * Draws a live preview of a wall while it is being input: Draw outlines a box-shaped wall as six
 * quadrilaterals in the 2D views, and Draw3D builds a matching solid geometry node for the 3D
 * scene. Both read the WallTool's state (point count, start point, input mode, thickness, story
 * values) and, in Left or Right mode, shift the picked line sideways by half the thickness, so
 * that the picked line becomes one face of the wall instead of its axis. In parallel mode, Draw
 * also paints red reference lines across the view and projects the cursor onto the chosen
 * direction. startPosition and endPosition carry the wall end points between steps of Draw.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
   using System;
   using System.Drawing;

   using Brivelin.CyCore;
   using Brivelin.CyCore.Cursors;
   using Brivelin.CyCore.Tools;

   using Brivelin.CyMath;
   using Brivelin.CyMath.Geo3D;

   using Brivelin.CyVisu.Public;
   /// <summary>
   /// カーソル
   /// </summary>
   public class WallCursor: Cursor
   {
      /// <summary>
      /// World-space wall end points worked out by Draw; Initialize sets them to null.
      /// </summary>
      private Vector3 startPosition;
      private Vector3 endPosition;
      /// <summary>
      /// Given to the geometry node when BuildCursor3D creates one; each Initialize draws a new
      /// value.
      /// </summary>
      private Guid    cursorGuid;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public WallCursor(Tool Tool): base(Tool)
      {
         Initialize();
      }
      /// <summary>
      /// Clears the stored end points and draws a new GUID; a node already held in Cursor3D keeps
      /// its old GUID.
      /// </summary>
      public void Initialize()
      {
         this.startPosition = null;
         this.endPosition = null;
         this.cursorGuid = Guid.NewGuid();
      }
      /// <summary>
      /// Takes end points that are already offset for the input mode; the base sits at start.z and
      /// the wall reaches the story top, e.g. StoryLevel 0, StoryHeight 3000, start.z 500 gives
      /// height 2500.
      /// </summary>
      private void BuildCursor3D(WallTool tool, Vector3 start, Vector3 end)
      {
         double level = start.z;
         double height = tool.StoryLevel+tool.StoryHeight-level;
         IGeometryNode node;
         // A new node is created only when no 3D cursor exists; otherwise the existing geometry is
         // cleared and rebuilt, and anything in Cursor3D that is not an IGeometryNode stops the
         // build.
         if(Cursor3D==null)
         {
            node = SceneManager.CreateGeometryNode();
            node.GUID = cursorGuid;
         }
         else
         {
            node = Cursor3D as IGeometryNode;
            if(node==null)
               return;
            node.ClearGeometry();
         }
         // A zero-length wall removes the 3D cursor instead of leaving an empty node.
         if(start.NearEqual(end))
         {
            Cursor3D = null;
            return;
         }
         // All vertices get the same zero texture coordinate.
         var uv = new Vector2();
         var startPoint = new Vector2(start);
         var endPoint = new Vector2(end);
         // Corners lie half the thickness to each side of the line, e.g. start (0,0), end
         // (1000,0), thickness 200 gives corners (0,±100) and (1000,±100).
         var direction = endPoint.SubtractNormalized(startPoint);
         var left = direction.Perpendiculared();
         var right = direction.PerpendicularedRight();
         var startLeft = startPoint.AddedToPoint(tool.WallProps.Thickness/2,left);
         var startRight = startPoint.AddedToPoint(tool.WallProps.Thickness/2,right);
         var endLeft = endPoint.AddedToPoint(tool.WallProps.Thickness/2,left);
         var endRight = endPoint.AddedToPoint(tool.WallProps.Thickness/2,right);
         // Each face is four AddVertex calls closed by AddFace, in this order: start cap, right
         // side, end cap, left side, bottom, top.
         node.AddVertex(startRight.x,startRight.y,level,uv.x,uv.y);
         node.AddVertex(startRight.x,startRight.y,level+height,uv.x,uv.y);
         node.AddVertex(startLeft.x,startLeft.y,level+height,uv.x,uv.y);
         node.AddVertex(startLeft.x,startLeft.y,level,uv.x,uv.y);
         node.AddFace();
         node.AddVertex(endRight.x,endRight.y,level,uv.x,uv.y);
         node.AddVertex(endRight.x,endRight.y,level+height,uv.x,uv.y);
         node.AddVertex(startRight.x,startRight.y,level+height,uv.x,uv.y);
         node.AddVertex(startRight.x,startRight.y,level,uv.x,uv.y);
         node.AddFace();
         node.AddVertex(endLeft.x,endLeft.y,level,uv.x,uv.y);
         node.AddVertex(endLeft.x,endLeft.y,level+height,uv.x,uv.y);
         node.AddVertex(endRight.x,endRight.y,level+height,uv.x,uv.y);
         node.AddVertex(endRight.x,endRight.y,level,uv.x,uv.y);
         node.AddFace();
         node.AddVertex(startLeft.x,startLeft.y,level,uv.x,uv.y);
         node.AddVertex(startLeft.x,startLeft.y,level+height,uv.x,uv.y);
         node.AddVertex(endLeft.x,endLeft.y,level+height,uv.x,uv.y);
         node.AddVertex(endLeft.x,endLeft.y,level,uv.x,uv.y);
         node.AddFace();
         node.AddVertex(startRight.x,startRight.y,level,uv.x,uv.y);
         node.AddVertex(startLeft.x,startLeft.y,level,uv.x,uv.y);
         node.AddVertex(endLeft.x,endLeft.y,level,uv.x,uv.y);
         node.AddVertex(endRight.x,endRight.y,level,uv.x,uv.y);
         node.AddFace();
         node.AddVertex(startRight.x,startRight.y,level+height,uv.x,uv.y);
         node.AddVertex(endRight.x,endRight.y,level+height,uv.x,uv.y);
         node.AddVertex(endLeft.x,endLeft.y,level+height,uv.x,uv.y);
         node.AddVertex(startLeft.x,startLeft.y,level+height,uv.x,uv.y);
         node.AddFace();
         Cursor3D = node;
      }
      /// <see cref="Cursor.Draw"/>
      public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
      {
         var tool = Tool as WallTool;
         if(tool!=null)
         {
            // 平行
            if(tool.Parallel && tool.Count==0 && tool.InputDirection==null)
            {
               var data = viewMap as ViewMap2D;
               if(data==null || data.ViewForm==null)
                  return;
               // The client-area diagonal in view coordinates is used as the length, so a line
               // this long on both sides of its origin spans the visible window.
               var clientRect = data.ViewForm.ClientRectangle;
               var topLeft = data.DCtoViewManC(new Point(clientRect.Left,clientRect.Top));
               var bottomRight = data.DCtoViewManC(new Point(clientRect.Right,clientRect.Bottom));
               var length = topLeft.GetDistanceTo(bottomRight);
               if(tool.SnapInfo!=null && tool.SnapInfo.Count>0 && tool.SnapInfo[0].SnapLine!=null && viewMap==tool.StartViewMap)
               {
                  var lineOrigin = new Vector2(tool.SnapInfo[0].SnapLine.p1);
                  var lineDirection = new Vector2(tool.SnapInfo[0].SnapLine.p2).SubtractNormalized(lineOrigin);
                  var lineEnd1 = lineOrigin.AddedToPoint(length,lineDirection);
                  var lineEnd2 = lineOrigin.AddedToPoint(length,lineDirection.Inverted());
                  var dcPoint1 = data.ViewManCtoDC(lineEnd1);
                  var dcPoint2 = data.ViewManCtoDC(lineEnd2);
                  using(var xor = new Cursor.GdiXorDrawing(graphics,1,Cursor.GdiXorDrawing.RGB(255,0,0)))
                     xor.DrawLine(dcPoint1,dcPoint2);
               }
            }
            // Parallel mode may go on with no point once a distance is set; otherwise at least one
            // point is needed.
            if(tool.Parallel)
            {
               if(tool.Count<=0 && !tool.DistanceSet)
                  return;
            }
            else
            {
               if(tool.Count<=0)
                  return;
            }
            // Unlike BuildCursor3D, the outline starts at the cursor's z and always uses the full
            // StoryHeight.
            double halfThickness = tool.WallProps.Thickness/2;
            double baseLevel = point.z;
            double height = tool.StoryHeight;
            // 通位置の記録
            if(tool.StartPoint!=null)
            {
               startPosition = new Vector3(tool.StartPoint);
               endPosition = new Vector3(point);
            }
            // 平行線の書き込み
            if(tool.Parallel && tool.InputDirection!=null)
            {
               var viewMap2D = viewMap as ViewMap2D;
               if(viewMap2D==null)
                  return;
               var viewMan2D = viewMap2D.ViewMan2D;
               // With no start point yet, only the reference line and a snap mark are drawn, and
               // no wall.
               if(tool.StartPoint==null && tool.DistanceSet)
               {
                  var clientRect = viewMap2D.ViewForm.ClientRectangle;
                  var topLeft = viewMap2D.DCtoViewManC(new Point(clientRect.Left,clientRect.Top));
                  var bottomRight = viewMap2D.DCtoViewManC(new Point(clientRect.Right,clientRect.Bottom));
                  var length = topLeft.GetDistanceTo(bottomRight);
                  var lineOrigin = new Vector2(tool.SnapLine.p1);
                  var lineDirection = new Vector2(tool.SnapLine.p2).SubtractNormalized(lineOrigin);
                  var lineEnd1 = lineOrigin.AddedToPoint(length,lineDirection);
                  var lineEnd2 = lineOrigin.AddedToPoint(length,lineDirection.Inverted());
                  var dcPoint1 = viewMap2D.ViewManCtoDC(lineEnd1);
                  var dcPoint2 = viewMap2D.ViewManCtoDC(lineEnd2);
                  using(var xor = new Cursor.GdiXorDrawing(graphics,1,Cursor.GdiXorDrawing.RGB(255,0,0)))
                     xor.DrawLine(dcPoint1,dcPoint2);
                  var snapCursorPoint = new Vector2(viewMan2D.WCtoViewManC(point));
                  // The 10-unit segment only fixes the perpendicular's direction; its crossing
                  // with SnapLine is the foot of the perpendicular from the cursor.
                  var snapPerpendicularEnd = snapCursorPoint.AddedToPoint(10,tool.InputDirection.Perpendiculared());
                  var snapIntersection = Brivelin.CyMath.Geo2D.Intersection2.IntersectionTwoLines(new Brivelin.CyMath.Geo2D.Line2(snapCursorPoint,snapPerpendicularEnd),tool.SnapLine);
                  if(snapIntersection.Hit)
                  {
                     var snapPoint = viewMap2D.ViewManCtoDC(snapIntersection.IntersectionPoint);
                     DrawSnapLine(graphics,snapPoint);
                     return;
                  }
               }
               // Start and cursor are overwritten below when the projection hits.
               startPosition = new Vector3(tool.StartPoint);
               endPosition = new Vector3(point);
               var startPoint2D = new Vector2(viewMan2D.WCtoViewManC(tool.StartPoint));
               var directionEnd = startPoint2D.AddedToPoint(10,tool.InputDirection);
               var cursorPoint2D = new Vector2(viewMan2D.WCtoViewManC(point));
               var perpendicularEnd = cursorPoint2D.AddedToPoint(10,tool.InputDirection.Perpendiculared());
               // The line along InputDirection through the start is crossed with the perpendicular
               // through the cursor, e.g. start (0,0), direction (1,0), cursor (700,300) gives end
               // (700,0), which is then converted back to world coordinates.
               var intersection = Brivelin.CyMath.Geo2D.Intersection2.IntersectionTwoLines(startPoint2D,directionEnd,cursorPoint2D,perpendicularEnd);
               if(intersection.Hit)
               {
                  startPosition = viewMan2D.ViewManCtoWC(new Vector3(startPoint2D));
                  endPosition = viewMan2D.ViewManCtoWC(new Vector3(intersection.IntersectionPoint));
               }
            }
            // A zero-length wall has no direction to normalize, so nothing is drawn.
            if(startPosition.NearEqual(endPosition))
               return;
            var wallStart = new Vector2(startPosition);
            var wallEnd = new Vector2(endPosition);
            // Left shifts both ends toward PerpendicularedRight and Right toward Perpendiculared
            // by half the thickness, e.g. 100 for thickness 200; Axis keeps the picked line as the
            // centre line.
            switch(tool.Mode)
            {
            case WallTool.InputMode.Left:
               var offsetLeft = wallEnd.Subtracted(wallStart).Normalized().PerpendicularedRight();
               wallStart.AddToPoint(halfThickness,offsetLeft);
               wallEnd.AddToPoint(halfThickness,offsetLeft);
               break;
            case WallTool.InputMode.Right:
               var offsetRight = wallEnd.Subtracted(wallStart).Normalized().Perpendiculared();
               wallStart.AddToPoint(halfThickness,offsetRight);
               wallEnd.AddToPoint(halfThickness,offsetRight);
               break;
            case WallTool.InputMode.Axis:
               break;
            }
            // The offsets are written back into the stored positions, and their z values stay as
            // they were.
            startPosition.x = wallStart.x;
            startPosition.y = wallStart.y;
            endPosition.x = wallEnd.x;
            endPosition.y = wallEnd.y;
            var direction = wallEnd.SubtractNormalized(wallStart);
            var left = direction.Perpendiculared();
            var right = direction.PerpendicularedRight();
            var startLeft = wallStart.AddedToPoint(halfThickness,left);
            var startRight = wallStart.AddedToPoint(halfThickness,right);
            var endLeft = wallEnd.AddedToPoint(halfThickness,left);
            var endRight = wallEnd.AddedToPoint(halfThickness,right);
            // Lines3D is cleared on every call, so only the current outline is kept; the faces
            // follow the same order as in BuildCursor3D.
            Lines3D.Clear();
            var poly = new Poly3();
            poly.Points.Add(new Vector3(startRight.x,startRight.y,baseLevel));
            poly.Points.Add(new Vector3(startRight.x,startRight.y,baseLevel+height));
            poly.Points.Add(new Vector3(startLeft.x,startLeft.y,baseLevel+height));
            poly.Points.Add(new Vector3(startLeft.x,startLeft.y,baseLevel));
            Lines3DAddPoly(poly);
            poly = new Poly3();
            poly.Points.Add(new Vector3(endRight.x,endRight.y,baseLevel));
            poly.Points.Add(new Vector3(endRight.x,endRight.y,baseLevel+height));
            poly.Points.Add(new Vector3(startRight.x,startRight.y,baseLevel+height));
            poly.Points.Add(new Vector3(startRight.x,startRight.y,baseLevel));
            Lines3DAddPoly(poly);
            poly = new Poly3();
            poly.Points.Add(new Vector3(endLeft.x,endLeft.y,baseLevel));
            poly.Points.Add(new Vector3(endLeft.x,endLeft.y,baseLevel+height));
            poly.Points.Add(new Vector3(endRight.x,endRight.y,baseLevel+height));
            poly.Points.Add(new Vector3(endRight.x,endRight.y,baseLevel));
            Lines3DAddPoly(poly);
            poly = new Poly3();
            poly.Points.Add(new Vector3(startLeft.x,startLeft.y,baseLevel));
            poly.Points.Add(new Vector3(startLeft.x,startLeft.y,baseLevel+height));
            poly.Points.Add(new Vector3(endLeft.x,endLeft.y,baseLevel+height));
            poly.Points.Add(new Vector3(endLeft.x,endLeft.y,baseLevel));
            Lines3DAddPoly(poly);
            poly = new Poly3();
            poly.Points.Add(new Vector3(startRight.x,startRight.y,baseLevel));
            poly.Points.Add(new Vector3(startLeft.x,startLeft.y,baseLevel));
            poly.Points.Add(new Vector3(endLeft.x,endLeft.y,baseLevel));
            poly.Points.Add(new Vector3(endRight.x,endRight.y,baseLevel));
            Lines3DAddPoly(poly);
            poly = new Poly3();
            poly.Points.Add(new Vector3(startRight.x,startRight.y,baseLevel+height));
            poly.Points.Add(new Vector3(endRight.x,endRight.y,baseLevel+height));
            poly.Points.Add(new Vector3(endLeft.x,endLeft.y,baseLevel+height));
            poly.Points.Add(new Vector3(startLeft.x,startLeft.y,baseLevel+height));
            Lines3DAddPoly(poly);
            // The outline already holds absolute coordinates, and base.Draw gets a zero point.
            base.Draw(graphics,viewMap,new Vector3());
         }
      }
      /// <see cref="Cursor.Draw3D"/>
      public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
      {
         var tool = Tool as WallTool;
         // Draw3D needs at least one input point, and unlike Draw it uses the raw cursor with no
         // parallel projection.
         if(tool!=null && tool.Count>0)
         {
            var start = new Vector2(tool.StartPoint);
            var end = new Vector2(point);
            // The offsets match those in Draw; both ends take the cursor's z as their base level.
            switch(tool.Mode)
            {
            case WallTool.InputMode.Axis:
               BuildCursor3D(tool,new Vector3(start.x,start.y,point.z),new Vector3(end.x,end.y,point.z));
               break;
            case WallTool.InputMode.Left:
               var leftOffset = end.Subtracted(start).Normalized().PerpendicularedRight();
               start.AddToPoint(tool.WallProps.Thickness/2,leftOffset);
               end.AddToPoint(tool.WallProps.Thickness/2,leftOffset);
               BuildCursor3D(tool,new Vector3(start.x,start.y,point.z),new Vector3(end.x,end.y,point.z));
               break;
            case WallTool.InputMode.Right:
               var rightOffset = end.Subtracted(start).Normalized().Perpendiculared();
               start.AddToPoint(tool.WallProps.Thickness/2,rightOffset);
               end.AddToPoint(tool.WallProps.Thickness/2,rightOffset);
               BuildCursor3D(tool,new Vector3(start.x,start.y,point.z),new Vector3(end.x,end.y,point.z));
               break;
            }
            // Cursor3D is null after a zero-length wall, so no 3D drawing happens.
            if(Cursor3D!=null)
            {
               // The node's world position with its z replaced by the cursor's z is what reaches
               // base.Draw3D.
               var position = Cursor3D.GetWorldPosition();
               position.z = point.z;
               base.Draw3D(viewMap,position);
            }
         }
      }
   }
}
