/*
 * Places chimneys at points picked relative to other geometry, via a NestToolPointRelativeTo
 * pushed onto the document's tool stack. On the first activation, unless a nest tool is already on
 * top, the tool pushes one with two handlers. One handler supplies roof cladding triangles under
 * the cursor; the other refreshes the preview when the nest tool changes properties. Each inserted
 * chimney is dropped to the working plane height, and a new nest tool without handlers is then
 * pushed for the next point. When a nested tool reports Aborted or Finished, the finished flag
 * makes the next activation pop this tool.
 */
using System;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Operations;
using Brivelin.CyCore;
using Brivelin.CyCore.Adapters.Serializer;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.OP;
using Brivelin.CyCore.Operations;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyCore.Undo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Windows.Forms;
using Brivelin.CyVisu;

namespace Brivelin.PlugIns.ConstructionalParts.Chimney
{
	/// <summary>
	/// Summary description for ChimneyToolRelative.
	/// </summary>
	public class ChimneyToolRelative : ToolOnePoint
	{
		// Fields:
		protected BaseChimney cursoringObject;
		/// <summary>
		/// Set by OnDataReceived when the nested tool ended with Aborted or Finished, and read by
		/// OnActivate and TransferPoint.
		/// </summary>
		private bool finished = false;
		/// <summary>
		/// Cleared after the first nest tool is pushed, so only that one gets the event handlers;
		/// later ones are pushed from TransferPoint.
		/// </summary>
		private bool firstTime = true;


		// Constructors:
		public ChimneyToolRelative(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			BasePropertiesCollList list = Application.BaseProps.FindBasePropertiesList(typeof(BaseChimney), 0);
			if (list.Count == 0) list.Add(new Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties(true));

			this.cursoringObject = new BaseChimney(this.document, null, list);
			this.cursoringObject.AddToggleOffsets(this.toggleOffsets, MODIFICATIONS_ALL);

			this.UpdateCursor();
		}


		// Properties:
		public override BasePropertiesCollList Properties
		{
			get
			{
				if (cursoringObject != null)
					return this.cursoringObject.Properties;
				return null;
			}
		}

		public override void OnDataReceived(Result result)
		{
			finished = false;
			// Aborted and Finished results are not passed to the base class; they only raise the
			// flag that OnActivate acts on.
			if (result == Result.Aborted || result == Result.Finished)
			{
				finished = true;
			}
			else
			{
				base.OnDataReceived(result);
			}
		}

		public override void OnActivate()
		{
			base.OnActivate();

			if (!this.finished)
			{
				// Skips pushing when a nest tool is already on top of the stack, and after the
				// first push.
				if ((this.Document.ToolStack.Peek().GetType() != typeof(NestToolPointRelativeTo)) && this.firstTime)
				{
					// If the collection holds no chimney properties, a default set is given to the
					// nest tool.
					BaseProperties props = this.Properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties));
					if (props == null) props = new Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties(true);

					NestToolPointRelativeTo nestTool = new NestToolPointRelativeTo(this, Document, Foil, ResourceHelper.GetString("strPointRelative"), null, props);
					// Register event handlers
					nestTool.OnSurfaceUnderCursor += InsertObjectToTool_OnSurfaceUnderCursor;
					nestTool.OnBasePropertiesChanged += nestTool_OnBasePropertiesChanged;
					Document.ToolStack.Push(nestTool, true);
					this.firstTime = false;
				}
			}
			else
			{
				// The views are refreshed before this tool removes itself from the stack with
				// Finished.
				this.Document.UpdateAllViews(ViewUpdateReason.LowLevel, this.currentViewMap);
				this.Document.ToolStack.Pop(ToolOnePoint.Result.Finished);
			}
		}

		#region Nest tool event handlers

		/// <summary>
		/// Works only in 3D views when the element under the cursor is a sheet whose parent is a
		/// roof crease with top cladding surfaces. Each surface is tessellated with its holes and
		/// roof window outlines cut out, and the triangles are returned. Any other case, or an
		/// empty result, returns null.
		/// </summary>
		private Triangle3List InsertObjectToTool_OnSurfaceUnderCursor(object sender, EventArgsRelativeTo e)
		{
			if (this.CurrentViewMap is ViewMap3D)
			{
				SheetBaseElement sbe = e.data as SheetBaseElement;

				if (sbe != null)
				{
					AECElement el = sbe.FindParent(typeof(BaseRoofCrease));
					if (el is BaseRoofCrease)
					{
						BaseRoofCrease brc = el as BaseRoofCrease;
						if (brc.TempGlobalTopCladdingSurfaceList != null)
						{
							// Code for intersection:
							Triangle3List returnedList = new Triangle3List();
							foreach (Poly3 surface in brc.TempGlobalTopCladdingSurfaceList)
							{
								CyRoofSurface pol = surface as CyRoofSurface;
								Plane surfacePlane = pol.GetPolygonPlane();
								// The plane passes through the surface's first point and uses its
								// normal, so window outlines can be projected onto it.
								PlanePN pln = new PlanePN(pol.Points[0], surfacePlane.Normal);
								Poly3Ex poliWithHoles = new Poly3Ex();
								poliWithHoles.AddPoly(pol.Clone() as Poly3);
								if (pol.Holes != null)
								{
									foreach (Poly3 hole in pol.Holes)
									{
										poliWithHoles.AddHole(hole.Clone() as Poly3);
									}
								}
								if (((RoofCrease)brc.CreaseProperties.Data).RoofWindowList != null)
								{
									foreach (BaseOpening baseopen in ((RoofCrease)brc.CreaseProperties.Data).RoofWindowList)
									{
										BaseRoofWindow bw = (BaseRoofWindow)baseopen;
										Poly3 tpg = bw.GetTopViewPoly();
										if (tpg != null)
										{
											// The window's top view outline is moved into global
											// coordinates with the window's transformation before
											// projection.
											tpg.Transform(bw.Transformation.Matrix);
											Poly3 inter = new Poly3();
											foreach (Vector3 windowPoint in tpg.Points)
											{
												// Intersecting the line from the point along the
												// normal with the plane gives the point's orthogonal
												// projection onto the surface.
												Vector3 pt = pln.Intersection(windowPoint, windowPoint + pln.Normal);
												inter.Points.Add(pt);
											}
											// The projected outline becomes a hole, so window
											// areas are left out of the returned triangles.
											poliWithHoles.AddHole(inter);
										}
									}
								}
								foreach (Triangle3 tri in Tesselator.Tesselate(poliWithHoles))
								{
									// Triangles with an area of at most 1e-06 are dropped as
									// degenerate.
									if (tri.Area > 1e-06)
										returnedList.Add(tri);
								}
							}
							if (returnedList.Count > 0)
							{
								return returnedList;
							}
						}
					}
				}
			}
			return null;
		}

		void nestTool_OnBasePropertiesChanged(object sender, EventArgs e)
		{
			this.cursoringObject.ApplyDataToObject(Properties, null);

			this.ResetToggleOffsets();
			this.cursoringObject.AddToggleOffsets(this.toggleOffsets, this.MODIFICATIONS_ALL);
			foreach (IView _view in Document.Views)
			{
				if (_view.ViewMap is ViewMap3D)
				{
					// The 3D cursor is cleared in every 3D view before rebuilding, so no geometry
					// from the old preview stays on screen.
					cursor.Clear3D((IViewMapGeo)_view.ViewMap);
				}
			}

			this.UpdateCursor();
		}

		#endregion

		// Operations:
		protected override Result TransferPoint(Vector3 point)
		{
			// Check contract:
			base.TransferPoint(point);

			// Disable required viewmans:
			bool disabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.Cursor);


			try
			{
				this.currentPoint += this.ToggleOffset;
				// The base height is forced to the working plane's z, whatever height the picked
				// surface had.
				this.currentPoint.z = this.foil.WorkingPlane.PlanePoint.z;

				BaseChimney chimney = new BaseChimney(this.document, this.currentPoint, this.cursoringObject.Properties, null);
				chimney.AssignWithRoof();
				this.document.Insert(chimney, this.foil, this.undoText);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				// Enable something again:
				if (disabled)
					this.document.EnableAllViewMans(true);
			}

			// After the first nest tool, each insertion pushes a new one, so picking continues
			// point after point until a nested tool ends with Aborted or Finished.
			if (!this.finished && !this.firstTime)
			{
				BaseProperties props = this.Properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties));
				if (props == null) props = new Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties(true);

				NestToolPointRelativeTo nestTool = new NestToolPointRelativeTo(this, Document, Foil, ResourceHelper.GetString("strPointRelative"), null, props);
				Document.ToolStack.Push(nestTool, true);
			}
			// Return:
			return Result.Continue;
		}

		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);

			if (this.cursoringObject != null)
			{
				this.cursoringObject.Dispose();
				this.cursoringObject = null;
			}
		}

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			// Only an OK result re-applies the properties and rebuilds the offsets and cursor.
			if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				this.cursoringObject.ApplyDataToObject(Properties, null);

				this.ResetToggleOffsets();
				this.cursoringObject.AddToggleOffsets(this.toggleOffsets, this.MODIFICATIONS_ALL);

				this.UpdateCursor();
			}
		}

		protected void UpdateCursor()
		{
			CursorStandard cs = this.cursor as CursorStandard;
			if (cs != null)
			{
				cs.TypeOfCursor = CursorStandard.CursorType.Solid;
				// Previous outlines are cleared before the outlines of each solid face of the
				// current preview are added.
				cs.Lines3DClear();
				cs.Cursor3D = cursoringObject.GetVisualizationObject();
				foreach (CySolid.Solid solid in cursoringObject.Solids)
				{
					Poly3ExList polys = solid.FacesPolys();
					cs.Lines3DAddPolys(polys);
				}
			}
		}
	}
}
