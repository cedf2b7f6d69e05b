/*
 * Gives the support tool a snapping cursor whose hull is the bounding box of the preview support's
 * 2D outline, moved to the cursor point.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts
{
	namespace Support
	{
	    /// <summary>
	    /// A cursor for snapping.
	    /// </summary>
	    class SupportCursor: CyCore.Cursors.CursorStandard, CyCore.Cursors.ISnapableCursor
	    {
	        public SupportCursor(CyCore.Tools.Tool tool, CyCore.Cursors.CursorStandard.CursorType cursorType)
	            : base(tool, cursorType)
	        {
	        }
	
	        public IGeo3D GetCursorHull(CyMath.Vector3 point, ViewMapGeo viewMap)
	        {
	            SupportToolOnePoint tool = Tool as SupportToolOnePoint;
	
	            // A hull exists only for a SupportToolOnePoint in a 2D view; any other tool or
	            // view returns null.
	            if (tool == null ||
	                !(viewMap is CyCore.ViewMap2D))
	                return null;
	
	            BBox2 bbox = new Poly2((tool.CursoringSupport as BaseObject).GetPoly2D(viewMap.ViewMan as CyCore.ViewMan2D)).GetBBox();
	            // The preview support is built at the zero vector, so shifting its box by the
	            // point puts the hull under the cursor.
	            bbox.Translate(new Vector2 (point));
	
	            return new Poly3(bbox.CreatePolygon());
	        }
		}
	}

}
