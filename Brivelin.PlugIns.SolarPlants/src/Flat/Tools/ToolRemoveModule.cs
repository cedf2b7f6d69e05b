using System;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.Flat.Cursors;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    /// <summary>
    /// Tool that switches a single grid field of a solar area between ignored and not ignored.
    /// </summary>
    public class ToolRemoveModule : ToolOnePoint
	{
		private BaseSolarArea primedArea;
		private GridIndex primedFieldIndex;

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolRemoveModule"/> class.
		/// </summary>
		/// <param name="doc">The doc.</param>
		public ToolRemoveModule(Document doc, BFoil foil)
			: base(doc, foil, string.Empty, null, ExclusiveMode.LastNodeExclusive)
		{
			restrictToWorkingPlane = false;

			cursor = new CursorEditModule(this);
		}

		/// <summary>
		/// Before this will be called the cursor will be replaced with the cursor fo the new viewport. 
		/// In this case the grid field under the cursor will be shown.
		/// </summary>
		/// <param name="viewMap">The view map.</param>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			base.ModifyCursorOnReplace(viewMap);

			// Only the first updated view map recomputes the primed field, so the hit test runs
			// once per cursor update rather than once per view.
			if ((viewMap != this.document.FirstUpdatViewMap))
			{
				return;
			}

			SetTmpGridFields();
		}

		/// <summary>
		/// Sets the new statusbartext
		/// </summary>
		public override void SetStatusbarText()
		{
			Application.StatusbarText = Resources.Strings.strStatusToolChoosePanel;
		}

		/// <summary>
		/// Handles the given point. This point may be 3D or 2D. It depends on the working plane and
		/// is not necessarily correct. 
		/// </summary>
		/// <param name="point">The point to handle.</param>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// A click with no area or no valid field under the cursor changes nothing.
			if (primedArea == null || !primedFieldIndex.IsValid)
			{
				return Result.Nothing;
			}

			bool reActivate = primedArea.InitializeUpdate();
			try
			{
			    // Each click toggles IgnoreField, so clicking the same field twice restores it.
			    primedArea.Props.Grid.Fields[primedFieldIndex.Index0, primedFieldIndex.Index1].IgnoreField =
			        !primedArea.Props.Grid.Fields[primedFieldIndex.Index0, primedFieldIndex.Index1].IgnoreField;
			    primedArea.Rebuild(false);
			}
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
			finally
			{
				primedArea.FinalizeUpdate(reActivate);
			}

			return Result.Nothing;
		}
		
		/// <summary>
		/// Sets the reference field for the given hit object.
		/// </summary>
		private void SetTmpGridFields()
		{
			CursorEditModule cem = cursor as CursorEditModule;
			if (cem == null)
			{
				return;
			}

			IViewMapGeo viewMap = currentViewMap as IViewMapGeo;

			if (viewMap == null)
			{
				return;
			}
			
			cem.Lines3DClear();

			// The previous selection is cleared first, so an early return or exception leaves
			// nothing primed and the click does nothing.
			primedArea = null;
			primedFieldIndex.Invalidate();
			try
			{
				primedArea = viewMap.ObjectUnderCursor(currentPoint, SolarPlants.FlatDetectionArgs) as BaseSolarArea;

				if (primedArea == null)
				{
					return;
				}
				
				//Get grid from area
				Grid grid = primedArea.Props.Grid;
				
				//Get grid index (real modul field) from distance 
				primedFieldIndex = grid.GetGridFieldIndex(currentPoint);

				// Fields that are neither ignored nor marked to place a module stay primed but get
				// no outline.
				if (!grid.Fields[primedFieldIndex.Index0, primedFieldIndex.Index1].IgnoreField && !grid.Fields[primedFieldIndex.Index0, primedFieldIndex.Index1].PlaceModule)
				{
					return;
				}

				Poly3 poly = new Poly3(grid.GetGridFieldPoly(primedFieldIndex));
				// The field polygon is in grid-local coordinates and must be moved to world
				// coordinates before drawing.
				poly.Transform(grid.LocalToWorldTransformation);

				//Show visual
				cem.Lines3DAddPoly(poly);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
	}
}
