/*
 * Holds a roof surface polygon (mCyRoofSurface) and a solid (mSolid) built from it, and turns them
 * into plan drawings, a 3D scene node, trimmed pieces and chimney openings. ConstructSolidGeometry
 * builds mSolid from the surface, or from its rungs when they exist. With no surface, a verge
 * crease parent gets a thin box instead. GetVisualizationObject wraps mSolid in a group node that
 * is built once and reused, and Insert3DRep inserts that node. TrimGeometry splits the surface at
 * a height through TrimSurfaceAtHeight, GetRidOfOtherWindows, check3DPolysUnion and OntoRungs. The
 * two ChimneyAddBase overloads turn a chimney footprint into a hole polygon tagged as a
 * ReplacementOpening.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Panels.Common;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using RennotraUtils = FenviVan.MelvaTix.BatiUtils;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class BaseRoofSurface  : AECRoofSurface, IAECTreeElement, ISerializable, ICustomTaskProvider
	{
		/// <summary>
		/// Surface in local coordinates, without the roof level. It may be null, and most methods
		/// then return early. When its Rungs list is set, the rungs replace the outline both when
		/// the solid is built and when the surface is trimmed.
		/// </summary>
		protected CyRoofSurface mCyRoofSurface;
		/// <summary>
		/// Built by ConstructSolidGeometry and read by GetVisualizationObject and by the verge
		/// drawing in Insert2DRep; it stays null until a build succeeds.
		/// </summary>
		protected Solid mSolid;
		/// <summary>
		/// CONSTRUCTOR
		/// </summary>
		public BaseRoofSurface(Document doc, RoofSurfaceProperties props, CyRoofSurface surPoly) :
			base(doc)
		{
			// The given surface object is stored as is; it is not copied.
			mCyRoofSurface = surPoly;
			// Stored in Properties so that SurfaceProperties can find it later by its type.
			Properties.Add(props);
		}
		
		public BaseRoofSurface(BaseRoofSurface src) :
			base(src)
		{			
			// The source surface goes through SurfacePolyCloneFrom with a freshly created
			// Matrix34, the same call GetRoofSurface makes when it gets no matrix.
			this.mCyRoofSurface =  SurfacePolyCloneFrom(src.mCyRoofSurface, new Matrix34());
			if (mCyRoofSurface != null)
			{
				// The copy's Crease is cleared, so it does not keep the source surface's crease
				// link.
				mCyRoofSurface.Crease = null;
			}
			// The solid is cloned only when the source has one; otherwise mSolid stays null until
			// ConstructSolidGeometry runs.
			if (src.mSolid != null)
				this.mSolid = src.mSolid.Clone() as Solid;
		}
		/// <summary>
		/// Only base data is restored, so mCyRoofSurface and mSolid are null after deserialization.
		/// </summary>
		public BaseRoofSurface(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		/// <summary>
		/// Writes base data only; neither field of this class is added to info.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		
		
		/// <summary>
		/// Differs from CloneUndo only in giving the copy a new objectGuid.
		/// </summary>
		public override object Clone()
		{
			BaseRoofSurface src=new BaseRoofSurface(this);
			src.objectGuid=Guid.NewGuid();
			return src;
		}
		
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
		}
		/// <summary>
		/// Create a Clone of this,for Undo/Redo
		/// </summary>
		public override object CloneUndo()
		{
			return new BaseRoofSurface(this);
		}
		#region ICustomTaskProvider Members
		
		/// <summary>
		/// Adds no task and reports success.
		/// </summary>
		public bool AddCustomTasks(CustomTaskList customTasks)
		{
			return true;	
		}
		
		/// <summary>
		/// Asks the user through AskForChangeExistPosNumbers and stops on a negative answer. When a
		/// dormer or roof shape parent exists, selection moves to that parent and nothing is
		/// removed; the element's own tree is removed only when neither parent exists.
		/// </summary>
		private void disposingVisible(object sender, EventArgs e)
		{
			
			
			Document doc=this.Document;
			
			if(doc==null)
				return;
			
			if (!RennotraUtils.AskForChangeExistPosNumbers(doc))
				return;
			// The dormer is looked up before the roof shape, so a dormer that sits inside a roof
			// shape wins.
			BaseDormerShape dorm=FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
			if(dorm!=null){
				 AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(dorm));
				return;
			}
			BaseRoofShape np=FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
			if(np!=null){
				 AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(np));
				return;
			}
			// Removal failures are logged and not rethrown.
			try{
				RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
			}
			catch(Exception ex){
				Logging.Log(this,ex.StackTrace,LoggingType.Error);
			}	
		}
		#endregion
		/// <summary>
		/// Empty here; subclasses can override it.
		/// </summary>
		public virtual void RebuildTree(AECElement sender, object data)
		{
		}
		// ------------------------------------------------------------------------
		// 2D anzeigen
		public void Insert2DRepCreateSurface(ViewMan2D viewMan, LineProperties lineProps,
		                                     HatchFillProperties fillProps)
		{
			try
			{
				// With no surface, nothing is drawn, holes included.
				if (mCyRoofSurface == null)
					return;
				
				CyRoofSurface surf = mCyRoofSurface;
				
				//Maximun tracking of so few points
				if (surf.Points.Count < 3)
				{
					return;
				}

				// The outline is drawn with fill and lines; holes are drawn below as separate
				// polygons, not as holes of this one.
				viewMan.InsertPoly3Ex(this,new Poly3Ex(surf),
				                      lineProps, fillProps,
				                      (V2DObjectBehaviorFlags.HasFillPattern | V2DObjectBehaviorFlags.HasFillPenetration | V2DObjectBehaviorFlags.HasLines));
				
				
				if (surf.Holes != null)
				{
					foreach (Poly3 p1 in surf.Holes)
					{
						// Holes with fewer than three points cannot enclose an area and are
						// skipped.
						if (p1.Points.Count < 3)
							continue;
						
						CyRoofSurface p1r=p1 as CyRoofSurface;
						
						// p1r is null when the hole is not a CyRoofSurface; such a hole is not
						// drawn.
						BaseRoofWindow w=p1r!=null ? p1r.Tag as BaseRoofWindow : null;
						// For a roof window hole, the window's Fitting contour is drawn instead of
						// the hole polygon. Dormer holes draw the hole itself. Any other
						// CyRoofSurface hole is not drawn.
						if(w!=null){
							Poly3 ows=w.GetOpeningPoly3(BaseOpening.OpeningContourType.Fitting);
							if(ows!=null && ows.Points.Count >2)
								viewMan.InsertPoly3Ex(this,new Poly3Ex(ows),
				                      lineProps, fillProps,
				                      (V2DObjectBehaviorFlags.HasFillPattern | V2DObjectBehaviorFlags.HasFillPenetration | V2DObjectBehaviorFlags.HasLines));
						}else if(p1r!=null && p1r.IsFromDormer){
								viewMan.InsertPoly3Ex(this,new Poly3Ex(p1),
				                      lineProps, fillProps,
				                      (V2DObjectBehaviorFlags.HasFillPattern | V2DObjectBehaviorFlags.HasFillPenetration | V2DObjectBehaviorFlags.HasLines));
						}
					}
				}
			
			}
			catch
			{
				// Any exception only logs the method name, so an outline may already be drawn
				// without its holes.
				Logging.Log(null, "BaseRoofSurface.Insert2DRepCreateSurface", LoggingType.Error);
			}
		}
		
		/// <summary>
		/// Draws only under a BaseRoofShapeEx parent. In top view it draws the surface, or, when
		/// there is no surface, each face of the verge solid. In section view it fires an event
		/// instead of drawing.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			
			if (!(FindParent(typeof(BaseRoofShapeEx)) is BaseRoofShapeEx))
				return;
			
			if (viewMan != null)
			{
				if (viewMan is ViewManTopView)
				{
					if (mCyRoofSurface != null)
					{
						Insert2DRepCreateSurface(viewMan, new LineProperties(), new  HatchFillProperties());
					}
					else
					{
						BaseRoofCrease p=FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
						// This mSolid is the verge box built by ConstructSolidGeometry when there
						// is no surface.
						if(p!=null && p.CreaseProperties.Data.IsVerge && mSolid!=null){
							foreach(Poly3Ex pe in mSolid.FacesPolys()){
								if(pe.Contours.Count >=1){
									viewMan.InsertPoly3Ex(this, pe, new  LineProperties(), new  HatchFillProperties(),V2DObjectBehaviorFlags.HasAttributs | V2DObjectBehaviorFlags.HasLines);
								}
							}
						}
					}
				}
				// A section representation is left entirely to the handlers of this event.
				if (viewMan is ViewManSection)
				{
					
					AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(viewMan, eAECEventArgsDescription.eInsertedRep2D));
				}
			}
		}
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			try
			{
				// Shown in 3D under either a BaseRoofShapeEx or a FlatRoofElement parent.
				if (!(FindParent(typeof(BaseRoofShapeEx)) is BaseRoofShapeEx) && !(FindParent(typeof(FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofElement)) is FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofElement))
					return;
				ISceneNode node = 	GetVisualizationObject();
				if (node != null)
				{
					// The node is cached and reused, so the current selection state is copied onto
					// it on every insertion.
					node.Selected = objectSelected;
					viewMan.InsertVisualizationObject(this, node);
				}
				
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Insert3DRep", ex.StackTrace, LoggingType.Error);
			}
		}
		/// <summary>
		/// Erstellt ein Polygon mit den von Gauben erstellten Öffnungen
		/// </summary>
		internal static Poly3Ex GetMainPoly(CyRoofSurface surface)
		{
			// Copies the outline and adds as holes only the holes that are CyRoofSurface with
			// IsFromDormer set. Window holes and holes of any other type are left out. A null
			// surface yields null, which callers check.
			if (surface != null)
			{
				Poly3Ex ret = new Poly3Ex(surface.Clone() as Poly3);
				if (surface.Holes != null)
				{
					foreach (Poly3 p in surface.Holes)
					{
						CyRoofSurface pr = p as CyRoofSurface;
						if (pr != null)
						{
							if(pr.IsFromDormer)
							{
								ret.AddHole(p.Clone() as Poly3);
							}
							else
							{
								BaseRoofWindow rw = pr.Tag as BaseRoofWindow;
							}
						}
					}
				}
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Trimmt die Geometrie in der Höhe
		/// </summary>
		/// <param name="z"></param>
		/// <param name="insideParts">Die Teile, die innerhalb der Höhe bleiben</param>
		/// <param name="outsideParts">Die Teile, die ausserhalb der Höhe sind und entfernt werden müssen.</param>
		/// <returns>True wenn es geschnitten werden konnte. False im Fehlerfall.</returns>
		private static bool TrimSurfaceAtHeight(double z, BaseRoofSurface me, CyRoofSurface surface, Poly3ExList insideParts, Poly3ExList outsideParts)
		{
			try
			{
				// Cutting the surface plane with the horizontal plane at z gives lineIsec. It is
				// null when the planes do not meet, for example on a level surface, and the method
				// then returns false.
				Plane sectionPlane = surface.GetPolygonPlane();
				PlanePN cutPlane_helper = new PlanePN(new Vector3(0,0,z),new Vector3(0,0,1));
				RayXYZ lineIsec = RayXYZ.GetInterRay(new PlanePN(surface.Points[0], sectionPlane.Normal), cutPlane_helper);
				if (lineIsec == null)
					return false;
				
				double minLambdaAll = 1e99;
				double maxLambdaAll = -1e99;
				
				double minHAll = 1e99;
				double maxHAll = -1e99;
				
				double mLambda = 0;
				Vector3 rayNormal = Vector3.Normalize(lineIsec.Dir);
				// Projects every corner onto the cut line to get its extent along the line
				// (lambda), and collects the z range of the surface.
				foreach (Vector3 p in surface.Points)
				{
					// z abhängig
					mLambda = RayXYZ.GetLambdaPlumb(lineIsec, p);
					if (mLambda < minLambdaAll)
						minLambdaAll = mLambda;
					if (mLambda > maxLambdaAll)
						maxLambdaAll = mLambda;
					
					minHAll = Util.Min(minHAll, p.z);
					maxHAll = Util.Max(maxHAll, p.z);
				}
				double nullP=0.0001;
				
				// All inside
				if (maxHAll < z+1e-5)
				{
					Poly3Ex t=GetMainPoly( surface);
					if(t!=null && t.Contours.Count>0 && t.Contours[0].PointCount>2 && t.Contours[0].Area>nullP){
						t.Tag=me;
						insideParts.Add(t);
					}
					return true;
				}
				
				// All outside
				if (minHAll > z)
				{
					Poly3Ex t=GetMainPoly( surface);
					if(t!=null && t.Contours.Count>0 && t.Contours[0].PointCount>2 && t.Contours[0].Area>nullP){
						t.Tag=me;
						outsideParts.Add(t);
					}
					return true;
				}
				
				// A lambda extent under 1e-5 means the surface is degenerate along the cut line,
				// so no cut is made.
				if((maxLambdaAll-minLambdaAll)<1e-5)
					return false; // Punkt
				
				minLambdaAll -= 10;
				maxLambdaAll += 10;
				
				Vector2 orgA = new Vector2(lineIsec.Org+rayNormal*minLambdaAll);
				Vector2 orgB = new Vector2(lineIsec.Org+rayNormal*maxLambdaAll);
				
				// This vector is perpendicular to the ray in plan, with length 200. The first
				// strip spans the extended line and 200 units to one side; the second, built in
				// reverse order, spans 200 units to the other side. Each list receives the surface
				// minus its strip. For example, a lambda range of 0..8 becomes -10..18, giving two
				// 28 × 200 strips.
				Vector2 rayNormalDelt = new Vector2(-rayNormal.y,rayNormal.x) * (-200d);
				
				Poly2 intArea = new Poly2();
				intArea.AddPoint(orgA);
				intArea.AddPoint(orgB);
				intArea.AddPoint(orgB+rayNormalDelt);
				intArea.AddPoint(orgA+rayNormalDelt);
				GetRidOfOtherWindows(insideParts,me,surface,intArea);
				
				intArea = new Poly2();
				intArea.AddPoint(orgB);
				intArea.AddPoint(orgA);
				intArea.AddPoint(orgA-rayNormalDelt);
				intArea.AddPoint(orgB-rayNormalDelt);
				GetRidOfOtherWindows(outsideParts,me,surface,intArea);
				return  true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Search in poly for a point on any edge
		/// </summary>
		/// <param name="point"></param>
		/// <param name="poly"></param>
		private static bool GetOnEdge(Vector2 point, Poly2 poly)
		{
			// Check edge
			for (int i=0;i<poly.Points.Count;i++)
			{
				// The last index pairs with index 0 to close the polygon. An empty polygon returns
				// false.
				if (i == poly.Points.Count-1)
				{
					if (point.OnLineSegment(poly.Points[i], poly.Points[0]))
					{
						return true;
					}
				}
				else
				if (point.OnLineSegment(poly.Points[i], poly.Points[i+1]))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Überprüft ob die Kante tangentiell ist.
		/// Wenn es tangentiell ist, wird False geliefert.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		static bool CSCrossing(Poly3 a, Poly3 b)
		{
			// Both polygons are flattened to XY. If any point of b lies on an edge of a, the
			// result is false, even when other points lie inside. Otherwise the result is true if
			// any point of b is inside a. Exceptions also give false. For example, a hole that
			// shares an edge with a piece is not attached to it.
			try
			{
				// wenn von B ein Punkt in A innerhalb liegt, so wird als 2d crosiing gemeldet.

				Poly2 pa = new Poly2(a,Util.AxisType.Z);
				Poly2 pb=new Poly2(b,Util.AxisType.Z);
				foreach (Vector2 p in pb.Points) {
					if (GetOnEdge(p, pa))
					{
						return false;
					}
				}
				
				// check inside
				foreach(Vector2 p  in pb.Points)
				{
					if (pa.IsPointInside(p))
						return true;
				}

				return false;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Neuen CYAEC einfügen,holes berücksichtigen
		/// </summary>
		/// <param name="surf"></param>
		/// <param name="me"></param>
		/// <param name="polyhole"></param>
		/// <param name="poly"></param>
		private static void GetRidOfOtherWindows(Poly3ExList surf, BaseRoofSurface me, CyRoofSurface polyhole, Poly2 poly)
		{
			// Overlapping holes are merged first. With no holes the list stays empty, and the
			// difference at 441 then leaves each piece whole.
			Poly3List holes=new Poly3List();
			if (polyhole.Holes != null)
				holes = Poly3W.Union(polyhole.Holes);
			
			double nullP=0.0001;
			Poly3List outOfHoles = new Poly3List();
			outOfHoles.Add(new Poly3(poly));
			// Subtracts the strip from the surface polygon, leaving the part on the other side of
			// the cut line.
			Poly3List d = Poly3W.Difference(polyhole, outOfHoles);
			if (d != null)
			{
				foreach (Poly3 p in d)
				{
					if (p.PointCount < 3)
						continue;
					
					// Slivers of 0.0001 area or less are dropped.
					if(p.Area<nullP)
						continue;
					
					// A null result from the difference keeps the piece unchanged.
					Poly3List surfaces = Poly3W.Difference(p, holes);
					if (surfaces == null)
					{
						// Nimm die Fläche
						surfaces = new Poly3List();
						surfaces.Add(p);
					}
					foreach (Poly3 pe in surfaces)
					{
						pe.RemoveDuplicates();
						pe.RemoveUnnecessaryPoints();
						if (pe.PointCount < 3)
							continue;
						if(pe.Area<nullP)
							continue;
						
						Poly3Ex expoly = new Poly3Ex( new Poly3(pe));
						expoly.Tag = me;
						// The merged holes are cleaned in place. They are shared by every piece,
						// so one hole object can be attached to several pieces that it crosses.
						foreach (Poly3 poe in holes)
						{
							poe.RemoveDuplicates();
							poe.RemoveUnnecessaryPoints();
							if (poe.PointCount < 3)
								continue;
							if(poe.Area<nullP)
								continue;
							
							if (CSCrossing(pe, poe))
							{
								expoly.AddHole(poe);
							}
						}
						surf.Add(expoly);
					}
				}
			}

		}

		
		internal bool TrimGeometry(double bottom, out Poly3ExList insideParts, out Poly3ExList outsideParts)
		{
			// Both lists are created before anything can fail, so callers always receive non-null
			// lists, even when the result is false.
			insideParts = new Poly3ExList();
			outsideParts = new Poly3ExList();
			try
			{
				if (mCyRoofSurface == null)
					return false;
				// Without rungs the whole surface is trimmed in one call. With rungs, each rung is
				// trimmed on its own and the pieces are merged afterwards.
				if (mCyRoofSurface.Rungs == null)
				{
					return TrimSurfaceAtHeight(bottom, this, mCyRoofSurface, insideParts, outsideParts);
				}
				Poly3ExList insideList = new Poly3ExList();
				Poly3ExList outsideList = new Poly3ExList();
				bool retVal = true;
				foreach (Poly3 rung in mCyRoofSurface.Rungs)
				{
					// A rung that is not a CyRoofSurface throws here. The catch then returns false
					// with both out lists still empty.
					CyRoofSurface sub = (CyRoofSurface)(object)rung;
					bool boolVal = TrimSurfaceAtHeight(bottom, this, sub, insideList, outsideList);
					// A failed rung makes the result false, but the remaining rungs are still
					// trimmed and merged.
					if (!boolVal)
						retVal = false;
				}
				insideParts=check3DPolysUnion(this,insideList);
				outsideParts=check3DPolysUnion(this,outsideList);
					
				return retVal;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Unir Surface in 2d para find out inside holes ,after back on Surface3
		/// </summary>
		/// <param name="me"></param>
		/// <param name="parts"></param>
		private static Poly3ExList check3DPolysUnion(BaseRoofSurface me, Poly3ExList parts){
			// Outlines and holes are merged separately in plan, and every merged outline then gets
			// all the merged holes, not only those inside it. Any exception, such as a part with
			// no contours, yields an empty list.
			try
			{
				Poly3ExList ret = new Poly3ExList();
				
				
				Poly3List surfaceAList=new Poly3List();
				Poly3List surfaceHolesList=new Poly3List();
				foreach(Poly3Ex sq in parts)
				{
					// Contours are flattened onto XY for the union; the merged parts are raised
					// back onto the rungs after it.
					surfaceAList.Add(new Poly3(new Poly2(sq.Contours[0],Util.AxisType.Z)));
					for(int i=1;i<sq.Contours.Count;i++){
						surfaceHolesList.Add(new Poly3(new Poly2(sq.Contours[i],Util.AxisType.Z)));
					}
				}
				
				
				// Union drops the heights, so OntoRungs restores z from the rung planes.
				Poly3List surfaces=OntoRungs(me,Poly3W.Union(surfaceAList));
				Poly3List holes = OntoRungs(me,Poly3W.Union(surfaceHolesList));
				foreach(Poly3 p3 in surfaces){
					Poly3Ex expoly = new Poly3Ex(p3);
					expoly.Tag = me;
					if(holes!=null && holes.Count >0){
						foreach(Poly3 poe in holes){
							expoly.AddHole(poe);
						}
					}
					ret.Add(expoly);
				}
				return ret;
			}
			catch(Exception ex)
			{
				Logging.Log(null,ex.StackTrace, LoggingType.Error);
				return new  Poly3ExList();
			}
		}
		/// <summary>
		/// Raises each point of the plan polygons onto the plane of the surface's rung that holds it in
		/// plan; null stays null.
		/// </summary>
		private static Poly3List OntoRungs(BaseRoofSurface me, Poly3List polys)
		{
			// Each point takes the z of the first rung whose plan contains it; a point outside all
			// rungs keeps its z. The lists are changed in place and returned. Rungs must be
			// non-null, which holds because it is reached only through the rung branch of
			// TrimGeometry.
			if (polys == null)
				return null;
			foreach (Poly3 poly in polys)
				foreach (Vector3 p in poly.Points)
					foreach (Poly3 rung in me.mCyRoofSurface.Rungs)
						if (new Poly2(rung, Util.AxisType.Z).IsPointInside(new Vector2(p.x, p.y), true, false))
						{
							Vector3 onRung = Vector3.PiercingVertialWidthPlane(p, rung.Points[0], rung.GetPolygonPlane().Normal);
							if (onRung != null)
								p.z = onRung.z;
							break;
						}
			return polys;
		}
		public override void ConstructSolidGeometry()
		{
			try
			{
				
				// The cached node is disposed so that GetVisualizationObject builds a new one from
				// the new solid.
				if (visualizationObject != null)
					DisposeVisualizationObject(false);
				
				base.ClearSolidGeometry();
				
				// Without an AECRoofElement parent the level is 0. The surface is kept without the
				// level, and the level is added to the solid at the end.
				double levelZ = 0;
				AECRoofElement e = FindParent(typeof(AECRoofElement)) as AECRoofElement;
				if (e != null)
					levelZ = e.GetLevelZ();

				// Main geometry for Crease
				
				if (mCyRoofSurface != null)
				{
					// Geo
					CyRoofSurface rs = mCyRoofSurface;

					BaseRoofCrease bc=FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if(bc is SloppingLine) {
                    }
                    else if(bc!=null){
						FenviVan.MelvaTix.IxreTia.Crease cre=bc.CreaseProperties.Data;
					}
					Poly3List polyList = new Poly3List();

					int generateFaceNormals =  - 1 ;
					
					Solid p=new Solid();

					// No Rungs
					if (rs.Rungs == null)
					{
						AECRoofElement.AddFacePoly(polyList, rs);
						Poly3 inv = new Poly3(rs);
						inv.Points.Reverse();
						AECRoofElement.AddFacePoly(polyList, inv);
					}
					else
					{
						foreach(CyRoofSurface sub in rs.Rungs)
						{
							AECRoofElement.AddFacePoly(polyList, sub);
							Poly3 inv = new Poly3(sub);
							inv.Points.Reverse();
							AECRoofElement.AddFacePoly(polyList, inv);
						}
					}

						// mit höhe versehen
					p.Construct(polyList, generateFaceNormals);
					p.Tag = null;
					p.TextureMatrixInverted = null;
					
					p.Translate(0, 0, levelZ);
					mSolid = p;
					
				}
				else
				{
					// With no surface, only a verge crease under a BaseRoofSection parent gets
					// geometry: a box with reference edge length × 0.3 × 0.03, raised by the
					// crease overhang and placed by the crease matrix.
					BaseRoofCrease tr=FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
					if(tr!=null && tr.CreaseProperties.Data.IsVerge){ 
						
						BaseRoofSection sec=tr.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
						
						if(sec!=null){
							double d=sec.SectionProperties.Data.ReferenceEdge.Length;
							// A reference edge of length 1e-8 or less would give a flat box, so it
							// is skipped.
							if(d>1e-8){
								FenviVan.MelvaTix.IxreTia.Crease cre=tr.CreaseProperties.Data;
								Matrix34 m34=cre.GetMatrix(); 
								Solid tmp=new Solid();
								tmp.Box(new Vector3(d,0.3,0.03));
								tmp.Translate(0.0,0.0,cre.Overhang);
								tmp.Transform(new Matrix4(m34));
								
								// The box is kept only when its area is above 1e-5.
								if(Util.Abs(tmp.Area())>1e-5){
									tmp.Translate(0, 0, levelZ);
									mSolid=tmp;
								}
							}
						}
					}
				}
				
			}
			catch (Exception ex)
			{
				// Errors are logged, and mSolid keeps whatever value it had before the failing
				// step.
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}
		
		public override ISceneNode GetVisualizationObject()
		{
			// Built only when none is cached and a solid exists; later calls return the same node
			// until ConstructSolidGeometry disposes it.
			if (visualizationObject == null && (mSolid != null))
			{
				IGroupNode group = SceneManager.CreateGroupNode();
				group.GUID = ObjectGuid;
				ISceneNode shape		= mSolid.VisualizationObject(VisualizationMaterials);
				
				if(shape.Material!=null){
					shape.Material.BaseColor=new Color4(1.0,1.0,1.0);
					shape.Material.BaseTexture=null;
					shape.Material.Transparency=0.0;
				}
				group.AddChild(shape);
				visualizationObject = group;
				group.Selectable = true;
				group.LockDispose = true;
			}
			if(visualizationObject!=null){
				visualizationObject.Transparent = true;
			}
			return visualizationObject;
		}
		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			try
			{
				// A null args gives null, as does any exception, which is logged.
				if (args == null)
					return null;
				
				args.PageDialog.Text = ResourceHelper.GetString("strRoofSurface");
				
				IList pagesToShow = AddDialogPages(args);
				
				// These handling modes are set after AddDialogPages, so they override anything the
				// page setup assigned.
				args.PageDialog.DataEventHandling = PageEventHandlingType.Default;
				args.PageDialog.DefaultsEventHandling = PageEventHandlingType.PersistentDialog;
				args.PageDialog.PreviewEventHandling = PageEventHandlingType.NoFunctions;
				
				return pagesToShow;
			}
			catch (Exception e)
			{
				Logging.Log(this, "PreparePageDialog", e.StackTrace, LoggingType.Error);
				return null;
			}
		}
		
		public static BaseObjectCollList CreateRaftersToCopy(BaseRoofSurface src, BaseRoofSurface des, bool cutRafters)
		{
			return IxreTia.RoofStaticalStructure.CreateRaftersToCopy(src,des,cutRafters);
		}
		/// <summary>
		/// Refuses every modification.
		/// </summary>
		public override bool IsMutableBy(Modifications modification)
		{
			return false;
		}
		
		// Bei einem Dormer sind die Dachfenster Holes auf der eigenen geometrie.
		// Damit diese nicht doppelt(in den Sekundärelementen) geschnitten werden, müssen diese hier entfernt werden
		/// <summary>
		/// Sucht die Öffnungen aus, die vom Dormer erstellt wurden
		/// </summary>
		internal Poly3List GetWindowsFromDormer()
		{
			// Collects the holes tagged ReplacementOpening, which ChimneyAddBase creates, or
			// BaseRoofWindow. Holes of any other type are skipped.
			Poly3List ret = new Poly3List();
			if(RoofSurface.Holes==null)return ret;
			foreach(Poly3 v in RoofSurface.Holes){
				CyRoofSurface csf=v as CyRoofSurface;
				// csf is null for holes that are not CyRoofSurface, and those are skipped.
				if(csf==null)
					continue;
				if(csf.Tag is ReplacementOpening){
					ret.Add(csf);
				}
				else if(csf.Tag is BaseRoofWindow){
					ret.Add(csf);
				}
			}
			
			return ret;
		}
		/// <summary>
		/// Entfernt die von Dormer erstellte Öffnungen aus dem Dach
		/// </summary>
		internal void RemoveWindowsFromDormer()
		{
			try
			{
				if (RoofSurface == null || RoofSurface.Holes == null)
					return;
				
				// GetWindowsFromDormer returns a separate list, so removing from Holes during this
				// loop does not alter the list being walked.
				foreach (Poly3 h in GetWindowsFromDormer()) {
					RoofSurface.Holes.Remove(h);
				}
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}
		
		//  Chimney Functions
		
		internal static Poly2 ChimneyBaseRectangle(BaseChimney c)
		{
			// Builds a rectangle centred on the origin, then places it with the chimney
			// transformation. For example, width 0.6 and depth 0.4 give corners at ±0.3, ±0.2.
			double wx = c.Width/2;
			double wy = c.Depth/2;
				Poly2 p = new Poly2();
				p.Points.Add(new Vector2(-wx, -wy));
				p.Points.Add(new Vector2(wx, -wy));
				p.Points.Add(new Vector2(wx, wy));
				p.Points.Add(new Vector2(-wx, wy));

				p.Transform(c.Transformation.Matrix);
				return p;

		}

		

		
		internal CyRoofSurface ChimneyAddBase(Poly3 parcel, BaseChimney c)
		{
			try
			{
				// Each footprint point is projected vertically onto the crease plane, which is
				// given by the matrix origin and the transformed unit Z. A missing crease parent
				// throws, and the method then returns null.
				Matrix34 mat = ParentCreaseElement.CreaseProperties.Data.GetMatrix();
				Vector3 plPoint= mat.Origin;
				Vector3 plNormal = mat.MultNormalNotNormalize(Vector3.unitZ);
				Poly3 transform = new Poly3();
				
				foreach (Vector3 p in parcel.Points)
				{
					transform.Points.Add(Vector3.PiercingVertialWidthPlane(p, plPoint, plNormal));
				}
				
				CyRoofSurface srf = new CyRoofSurface();
				// The ReplacementOpening tag is what lets GetWindowsFromDormer find this hole
				// later.
				srf.Tag = new ReplacementOpening(c, ParentCreaseElement);
				RoofCrease.ReplacementHoleAddEdges(transform, srf);
				return srf;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}
		
		internal CyRoofSurface ChimneyAddBase(Poly2 parcel, BaseChimney c)
		{
			try
			{
				// The plan footprint is moved into the frame of the section's reference edge with
				// the inverse matrix, so its bounding box lines up with that edge.
				Line3 rEdge = ParentSectionElement.SectionProperties.Data.ReferenceEdge;
				Matrix34 mat3d = Matrix34.FromTwoPoints(rEdge.p1, rEdge.p2);
				Matrix34 mat3dInv=Matrix34.FromTwoPointsInvers(rEdge.p1, rEdge.p2);
				
				Poly3 transform = new Poly3();
				foreach (Vector2 p in parcel.Points)
				{
					transform.Points.Add(mat3dInv.MultPoint(p.x,p.y,0));
				}
				BBox3 bBoxPar=transform.GetBBox();
				FenviVan.MelvaTix.IxreTia.Crease cre=ParentCreaseElement.CreaseProperties.Data;
				double pitch=cre.Pitch;
	
				TimberReplacementProperties tat=null;
				// If several Rafter replacement properties exist, the last one wins. If none
				// exists, one is created at 846 and added to the chimney itself.
				foreach (BaseProperties prop in c.Properties)
				{
					TimberReplacementProperties t = prop as TimberReplacementProperties;
					if (t != null && t.Type==eReplacementTypes.Rafter)
					{
						tat = t;
					}
				}
				if (tat == null)
				{
					TimberReplacementProperties npp = new TimberReplacementProperties(typeof(BaseChimney), eReplacementTypes.Rafter, 0);
					c.Properties.Add(npp);
					tat = npp;
				}
				double spacingSides = 0.05;
				double spacingEnd = 0.05;
				double sectionWidth=cre.Rafter.Width;
				double sectionHeight=cre.Rafter.Height;
				double spacingRafterWidth=cre.Rafter.Width;
				double spacingRafterHeight=cre.Rafter.Height;
				
				if(tat!=null && tat.Type==eReplacementTypes.TiePiece && cre.TiePieces.Count>0){
					sectionWidth=cre.TiePieces[0].Width;
					sectionHeight=cre.TiePieces[0].Height;
					spacingRafterWidth=cre.TiePieces[0].Width;
					spacingRafterHeight=cre.TiePieces[0].Height;
				}
				
				// Values from the replacement property override the crease rafter sizes. The two
				// height flags keep the rafter height when they are set.
				if(tat!=null){
					spacingSides = tat.PackedPieceDistanceSides;
					spacingEnd = tat.TrimmerJoistDistance;
					spacingRafterWidth=tat.PackedPieceWidth;
					if(!tat.PackedPieceRafterHeight)
						spacingRafterHeight=tat.PackedPieceHeight;
					sectionWidth=tat.TrimmerJoistWidth;
					if(!tat.TrimmerJoistRafterHeight)
						sectionHeight=tat.TrimmerJoistHeight;
					
				}
				
				// Sets the clearances below and above the chimney in the edge frame. For example,
				// spacingEnd 0.05, width 0.08, height 0.2, with cos and sin of the pitch both
				// 0.707, give lower = 0.107 and upper = 0.248.
				double lowerPos=spacingEnd + sectionWidth*Util.Cos(pitch);
				double upperPos=spacingEnd + sectionHeight*Util.Sin(pitch) + sectionWidth*Util.Cos(pitch);
				double spaceStartX=spacingSides;
				double spaceEndX=spacingSides;
				
				Poly3 transss=new Poly3();
				// The box grows by the side spacing in x (0..0.6 becomes -0.05..0.65 with 0.05),
				// by upperPos below and by lowerPos above. It is then mapped back with mat3d and
				// projected by the Poly3 overload.
				transss.Points.Add(new Vector3(bBoxPar.min.x -spaceStartX,bBoxPar.min.y-upperPos,0));
				transss.Points.Add(new Vector3(bBoxPar.max.x +spaceEndX,bBoxPar.min.y-upperPos,0));
				transss.Points.Add(new Vector3(bBoxPar.max.x +spaceEndX,bBoxPar.max.y+lowerPos,0));
				transss.Points.Add(new Vector3(bBoxPar.min.x -spaceStartX,bBoxPar.max.y+lowerPos,0));
				transss.Transform(new Matrix4(mat3d));
				
				return ChimneyAddBase(transss, c);
			}
			catch (Exception ex){
				
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}
		
		#region  Properties
		public RoofSurfaceProperties SurfaceProperties
		{
			get
			{
				return objectProps.GetTypedObject(typeof(RoofSurfaceProperties)) as RoofSurfaceProperties;
			}
		}
		public CyRoofSurface GetRoofSurface()
		{
			return GetRoofSurface(null);
		}
		/// <summary>
		/// Returns a copy tagged with this element, or null without a surface. Under an
		/// AECRoofElement the level translation is combined with mat as translate * mat; otherwise
		/// mat alone is used, or a new Matrix34 when mat is null.
		/// </summary>
		public CyRoofSurface GetRoofSurface(Matrix34 mat)
		{
			CyRoofSurface ret = null;
			
			if (mCyRoofSurface == null)
				return null;
			// Ohne level0
			AECRoofElement mAECRE = FindParent(typeof(AECRoofElement)) as AECRoofElement;
			
			if (mAECRE != null)
			{
				// Level0
				Matrix34 translate = Matrix34.Translation(0, 0, mAECRE.GetLevelZ());
				if (mat != null)
					translate = translate * mat;
				ret = SurfacePolyCloneFrom(mCyRoofSurface, translate);
				ret.Tag = this;
				return ret;
			}
			
			else
			{
				
				// Local Geometry without Level zero
				
				if (mat != null)
					ret = SurfacePolyCloneFrom(mCyRoofSurface, mat);
				else
					ret = SurfacePolyCloneFrom(mCyRoofSurface,  new Matrix34());
				
				ret.Tag = this;
				return ret;
			}			
		}
		
		public override CyRoofSurface RoofSurface
		{
			get
			{
				return mCyRoofSurface;
			}
			// Replacing the surface does not touch mSolid; the solid reflects the new surface only
			// after ConstructSolidGeometry runs.
			set
			{
				mCyRoofSurface = value;
			}
		}
		
		public override RoofSection ParentRoofSectionData
		{
			get
			{
				// Null when no BaseRoofSection parent exists.
				BaseRoofSection parentElem = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
				if (parentElem != null)
					return parentElem.SectionProperties.Data;
				return null;
			}
		}
		
		/// <summary>
		/// Found through FindParent on each access, not cached; the chimney methods depend on it
		/// being non-null.
		/// </summary>
		public BaseRoofCrease ParentCreaseElement
		{
			get
			{
				return FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
			}
		}
		public BaseRoofSection ParentSectionElement
		{
			get
			{
				return FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
			}
		}
		#endregion Properties
	}
}
