/*
 * Draws a polygon with the base polygon tool and inserts a ceiling on the tool's foil from it. The
 * constructor looks up the registered BaseCeiling properties, adding defaults when none exist, and
 * lowers the working plane to storey height minus ceiling thickness. A non-aborted Finish, a key
 * press that makes the base return Finish, and a finishing point each build the ceiling, clear the
 * polygon and return Consumed, so another ceiling can be drawn right away.
 */
using System;
using System.Windows.Forms;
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
using AxisType = Brivelin.CyMath.AxisType;
using Brivelin.CyUtil;
using Application = Brivelin.CyCore.Application;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.ConstructionalParts.Ceiling
{
	/// <summary>
	/// Summary description for CeilingToolPolygon.
	/// </summary>
	public class CeilingToolPolygon : ToolPolygon
	{
        #region Fields (1) 

        /// <summary>
        /// Property list passed to every new BaseCeiling and exposed through Properties.
        /// </summary>
        private readonly BasePropertiesCollList m_propsList;

        #endregion Fields 

        #region Constructors (1) 

        public CeilingToolPolygon(Document doc, BFoil foil, String undoText, Cursor cursor,
            Tool.ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polygon)
        {
            m_propsList = Application.BaseProps.FindBasePropertiesList(typeof(BaseCeiling), ID.Common);
            // When nothing is registered, a warning is logged and default ceiling and layout
            // properties are added.
            if (m_propsList.Count == 0)
            {
                Logging.Log(this, "CeilingToolPolygon", "No base properties registered!",
                    LoggingType.Warning);
                m_propsList.Add(new BaseCeilingProperties(true));
                m_propsList.Add(new BaseLayoutProperties(typeof(BaseCeiling), ID.Common, true));
            }

            // Visual materials are instantiated for every property entry before drawing starts.
            foreach (var baseProperties in m_propsList)
            {
                ((AECProperties)baseProperties).Materials.InstantiateVisuMaterials(true);
            }
            var story = AECManager.GetStoryFromFoil(document, this.foil);
            var props = m_propsList.GetTypedObject(typeof(BaseCeilingProperties)) as BaseCeilingProperties;
            if (story != null && props != null)
            {
                // Set only when both a story and ceiling properties are found; e.g. height 2.8 and
                // thickness 0.2 give an offset of 2.6.
                workingPlaneOffset = story.Height - props.Thickness;
            }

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

        #region Methods (4) 

	    // Public Methods (2) 

        public override Tool.Result Finish(bool aborted)
        {
            Result result = base.Finish(aborted);
            // Any Finish that is not aborted builds a ceiling from the current points.
            if (!aborted)
            {

                CreateCeilingOnFoil();
                Poly.Points.Clear();
                return Result.Consumed;
            }
            return result;
        }

	    public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);
            // Covers keys that make the base polygon tool finish.
            if (result == Result.Finish)
            {
                CreateCeilingOnFoil();
                Poly.Points.Clear();
                return Result.Consumed;
            }
            return result;
        }

        // Protected Methods (1) 

        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);
            if (result == Result.Finish)
            {
                // Duplicate points are removed only on this path, before the ceiling is built.
                Poly.RemoveDuplicates();
                CreateCeilingOnFoil();
                Poly.Points.Clear();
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
	            // The drawn polygon is converted with AxisType.XiAx and closed.
	            var poly = new Poly2(Poly, AxisType.XiAx);
	            poly.Closed = true;
	            var ce = new BaseCeiling(document, foil, poly, null, m_propsList);
	            document.Insert(ce, foil, undoText);
	        }
	        catch (Exception eX)
	        {
                Logging.Log(this, eX);
	        }
	        finally
	        {
	            // Views are re-enabled only if this call disabled them.
	            if (b)
	            {
	                document.EnableAllViewMans(true);
	            }
	        }
	    }

	    #endregion Methods 
	}
}
