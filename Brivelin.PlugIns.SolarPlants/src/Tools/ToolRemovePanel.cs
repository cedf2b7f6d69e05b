using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Utilities;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants.Resources;
using CyCursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.SolarPlants.Tools
{
	/// <summary>
	/// Tool that toggles single panels of the solar plants in the document.
	/// </summary>
	public class ToolRemovePanel : ToolOnePoint
	{
		#region private member attributes

		/// <summary>
		/// Panel outlines of every plant, keyed by the plant's object Guid, filled once when the
		/// tool is built so hovering does not have to walk all plants again.
		/// </summary>
		Dictionary<Guid, Poly3List> panels= null;
		/// <summary>
		/// Per-view cache of the hovered panel outline; an entry with a null value still counts as
		/// present, so that view is not computed again until CurrentPoly changes.
		/// </summary>
		readonly IDictionary<IViewMapGeo, Poly3> viewMapPolys = new Dictionary<IViewMapGeo, Poly3>();
		Poly3 currentPoly = null;
		Solid cursorSolid;
		/// <summary>
		/// Half thickness of the cursor box: the box reaches this far below and this far above the
		/// panel plane, so it is twice this value thick.
		/// </summary>
		const double cursorSolidHeight = 0.15;

		#endregion

		#region constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="doc">Document it belongs to.</param>
		/// <param name="foil">Foil it belongs to.</param>
		public ToolRemovePanel(Document doc, BFoil foil)
			: base(doc, foil, null, null, 0)
		{
			// Clicks are not projected onto the working plane, because the hovered panel can lie
			// on any sloped roof face.
			restrictToWorkingPlane = false;
			CollectAllPanels();
			currentPoly= null;
			// The panel constraint is pushed before the cursor is created, since choosing a panel
			// depends on it.
			ToolConstraintStack.Push(new ToolConstraintPanel());
			cursor= new CursorChoosePanel(this);
		}

		#endregion

		#region internal properties

		internal Poly3 CurrentPoly
		{
			get => currentPoly;
			set {
				// Only a real change clears the view cache and rebuilds the cursor solid, so
				// setting the same outline again on every mouse move costs nothing.
				if (currentPoly != value) {
					currentPoly = value;
					viewMapPolys.Clear();
					UpdateCursorSolid();
				}
			}
		}

		internal Dictionary<Guid, Poly3List> Panels => panels;

		internal BaseSolarPlant CurrentPlant => FindCurrentPlant();

		internal Solid CursorSolid => cursorSolid;
		/// <summary>
		/// Returns center point of the cursorSolid at solid's lower height.
		/// </summary>
		internal Vector3 CursorSolidPos {
			
			get {
				if(currentPoly != null && cursorSolid != null) {

					Vector3 result = currentPoly.GetCenter();
					IBounds bounds = cursorSolid.GetBounds();
					// The x and y come from the panel center, but z is the lowest z of the box, so
					// on a sloped panel this point can sit below the center.
					result.z = bounds.BoxMin.z;
					return result;
				}
				// Without a hovered panel or solid, the origin is returned instead of null.
				return Vector3.zeroVector;
			}
		}

		internal IDictionary<IViewMapGeo, Poly3> ViewMapPolys => viewMapPolys;
		#endregion

		#region public methods
		/// <summary>
		/// See <see cref="Tool.ModifyCursorOnReplace"/>.
		/// </summary>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// A view is only computed once for each hovered panel, because CurrentPoly clears the
			// whole cache when it changes.
			if (!viewMapPolys.ContainsKey(viewMap)) {
				UpdateViewMapPolys(viewMap);
			}
		}

		/// <summary>
		/// See <see cref="Tool.SetStatusbarText"/>.
		/// </summary>
		public override void SetStatusbarText()
		{
			CyCore.Application.StatusbarText= Resources.Strings.strStatusToolChoosePanel;
		}
		#endregion

		#region tool run methods
		/// <summary>
		/// This is called after the mouse has been clicked at Z position 0
		/// </summary>
		/// <param name="point">Point in 3D (World Coordinates) that represents the click.</param>
		/// <returns>A result that tells the tool what to do next.</returns>
		protected override Result TransferPoint(Vector3 point)
		{
			// The base call runs first even when nothing is hovered, so the base tool sees every
			// click.
			base.TransferPoint(point);
			if (currentPoly != null) {
				BaseSolarPlant plant= FindCurrentPlant();
				// Only a plant that actually switched a panel at this center is rebuilt; otherwise
				// the click counts as NotHit.
				if (plant != null && plant.TogglePanelState(currentPoly.GetCenter())) {
					// FinalizeUpdate runs even when UpdateSolarPlant throws, so an update that was
					// opened is always closed, and the weights are refreshed either way.
					bool success= plant.InitializeUpdate();
					try {
						plant.UpdateSolarPlant(false, false, true, false);
					} finally {
						plant.FinalizeUpdate(success);
						SolarPlants.UpdatePartsList(plant);
					}
					// After one toggle the click is finished. The panel cache is not collected
					// again here, so a toggle does not rebuild it.
					return Result.Done;
				}
			}
			return Result.NotHit;
		}
		#endregion

		#region internal methods
		/// <summary>
		/// Collects all panels of all BaseSolarPlant instances in the document.
		/// Thus, we don't have to iterate over all BaseSolarPlant instances, each
		/// time the mouse hovers over another point!
		/// </summary>
		void CollectAllPanels()
		{
			if (panels == null) {
				panels= new Dictionary<Guid, Poly3List>();
			} else {
				panels.Clear();
			}

			if (document == null) {
				return;
			}
			// Only plants placed directly in a foil are collected. Add throws if one Guid shows up
			// twice.
			foreach (IBaseObject obj in document.DocumentGroup.BaseObjectList) {
				BFoil foil= obj as BFoil;
				if(foil != null) {
					foreach (IBaseObject foilObject in foil.BaseObjectList) {
						BaseSolarPlant plant= foilObject as BaseSolarPlant;
						if(plant != null) {
							panels.Add(plant.ObjectGuid, plant.GetPanelPolys(false));
						}
					}
				}
			}
		}

		/// <summary>
		/// Updates (maybe) the view map polys.
		/// </summary>
		/// <param name="viewMap">View map in question.</param>
		void UpdateViewMapPolys(IViewMapGeo viewMap)
		{
			ViewMap2D viewMap2D= viewMap as ViewMap2D;
			ViewMan2D viewMan2D= viewMap.ViewMan as ViewMan2D;
			bool is2DViewMap= viewMap2D != null && viewMan2D != null;

			if (currentPoly != null && is2DViewMap) {
				// The same world-space outline is kept for every 2D view; 3D views and the case
				// with no hover get null.
				viewMapPolys.Add(viewMap, currentPoly);	// current is in worldspace so there is no need to transform it
			} else {
				viewMapPolys.Add(viewMap, null);
			}
		}

		/// <summary>
		/// Finds the plant of which this is a part.
		/// </summary>
		/// <returns>The founded plant or null.</returns>
		BaseSolarPlant FindCurrentPlant()
		{
			if (currentPoly == null) {
				return null;
			}

			Guid plantGuid= Guid.Empty;
			foreach (KeyValuePair<Guid, Poly3List> pair in panels) {
				// The lookup compares outlines by IndexOf, so it only finds a plant when
				// CurrentPoly comes from this cached Panels list.
				if (pair.Value.IndexOf(currentPoly) >= 0) {
					plantGuid= pair.Key;
					break;
				}
			}

			BaseSolarPlant result= null;
			// Guid.Empty means no list holds the outline, and then the document is not searched.
			if (plantGuid != Guid.Empty) {
				result= document.FindBaseObjectByGuid(plantGuid) as BaseSolarPlant;
			}
			return result;
		}

		/// <summary>
		/// Creates the cursor solid from the current poly and a little bit of its depth.
		/// </summary>
		void UpdateCursorSolid()
		{
			// The old solid is disposed first, so an invalid or missing outline leaves no stale
			// cursor behind.
			if (cursorSolid != null) {
				cursorSolid.Dispose();
				cursorSolid= null;
			}

			if (currentPoly == null || !currentPoly.IsValid) {
				return;
			}

			Poly3 bottom= new Poly3(currentPoly);
			// The plane's inverse matrix maps the panel into a local frame with z along the
			// normal, so moving in z pushes it off the surface.
			Matrix4 toSurface= bottom.GetPolygonPlane().CreateInverseMatrix();	// Use this to transform lower polygon on surface and higher polygon downside.
			bottom.Transform(toSurface);

			Poly3 upper= new Poly3(bottom);
			// Both copies start from the flat local outline; one moves down and one moves up by
			// cursorSolidHeight, giving a box 0.3 thick centred on the panel.
			bottom.Translate(0, 0, -cursorSolidHeight);
			upper.Translate(0, 0, cursorSolidHeight);
			// Both copies go back to world space with the same inverse matrix, so the box stays
			// square to the sloped panel.
			bottom.Transform(toSurface.Inverse());
			upper.Transform(toSurface.Inverse());

			cursorSolid= new Solid();
			cursorSolid.PolyBox(bottom, upper);
		}
		#endregion
	}
}
