/*
 * Lets the user drag a two-point bounding-box rectangle, with object snapping, and inserts a
 * ceiling on the tool's foil from it. Setup matches the polygon ceiling tool: it loads or creates
 * BaseCeiling properties, instantiates materials and lowers the working plane by the ceiling
 * thickness. When the base reports Finish, the two corners become a closed four-point polygon, the
 * ceiling is inserted and the points are reset for the next rectangle.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Ceiling
{
	public class CeilingToolRectangle : ToolRectangle
	{
        #region Fields (1) 

        private readonly BasePropertiesCollList m_propsList;

        #endregion Fields 
	    #region Constructors (1) 

        public CeilingToolRectangle(Document doc, BFoil foil, String undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode)
            : base (doc, foil, undoText, cursor, exclusiveMode, 2, RectType.BoundingBox)
        {
            // Picked points snap onto existing objects, with IgnoreBefore also set.
            adjustAtObjectFlags = SnapOnObjectFlags.Enabled | SnapOnObjectFlags.IgnoreBefore;
            m_propsList = Application.BaseProps.FindBasePropertiesList(typeof(BaseCeiling), ID.Common);
            // When nothing is registered, a warning is logged and default ceiling and layout
            // properties are added.
            if (m_propsList.Count == 0)
            {
                Logging.Log(this, "CeilingToolRectangle", "No base properties registered!",
                    LoggingType.Warning);
                m_propsList.Add(new BaseCeilingProperties(true));
                m_propsList.Add(new BaseLayoutProperties(typeof(BaseCeiling), ID.Common, true));
            }

            // Visual materials are instantiated for every property entry.
            foreach (var baseProperties in m_propsList)
            {
                ((AECProperties)baseProperties).Materials.InstantiateVisuMaterials(true);
            }
            var story = AECManager.GetStoryFromFoil(document, this.foil);
            var props = m_propsList.GetTypedObject(typeof(BaseCeilingProperties)) as BaseCeilingProperties;
            if (story != null && props != null)
            {
                // As in the polygon tool, the plane sits one ceiling thickness below the storey height.
                workingPlaneOffset = story.Height - props.Thickness;
            }

            // A default cursor is created only when none was passed in.
            if (cursor == null)
                CreateDefaultCursor(true);

            if (cursor == null)
                CreateDefaultCursor(true);
        }
        #endregion Constructors

        #region Properties (1) 

        public override BasePropertiesCollList Properties
        {
            get { return m_propsList; }
        }

        #endregion Properties 

        #region Methods (2) 

        // Protected Methods (1) 

        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);
            if (result == Result.Finish)
            {
                // Points and Count are both reset so the next rectangle starts from an empty
                // state.
                CreateCeilingOnFoil();
                Points.Clear();
                Count = 0;
                return Result.Consumed;
            }
            return result;
        }


	    // Private Methods (1) 

	    private void CreateCeilingOnFoil()
	    {
	        var b = document.DisableAllViewMans(ViewManEnableToggleFlags.OnlySecondEvent);
	        try
	        {
	            var poly = new Poly2();
	            poly.Closed = true;
	            // The two corners span an axis-aligned rectangle; e.g. (0,0) and (4,3) give (0,0),
	            // (4,0), (4,3), (0,3).
	            poly.Points.Add(new Vector2(Points[0]));
	            poly.Points.Add(new Vector2(Points[1].x, Points[0].y));
	            poly.Points.Add(new Vector2(Points[1]));
	            poly.Points.Add(new Vector2(Points[0].x, Points[1].y));
	            var ce = new BaseCeiling(document, foil, poly, null, m_propsList);
	            document.Insert(ce, foil, undoText);
	        }
	        catch (Exception eX)
	        {
                Logging.Log(this, eX);
	        }
	        finally
	        {
	            if (b)
	            {
	                document.EnableAllViewMans(true);
	            }
	        }
	    }

	    #endregion Methods 
	}
}
