/*
 * Extends the base roof shape with construction steps that wire cladding surfaces to creases,
 * create and update wind zones, configure collar-beam tie pieces and purlin flags, and handle
 * chimneys, transparency and 2D/3D representations. The central path is ConstructSolidGeometryEx.
 * It first assigns bottom and top cladding polygons to every crease, then builds either the timber
 * structure or the section solids, then the cladding solids, and last the wind zones, which read
 * the per-crease lists filled in the first step. GetSurfaces and the wind zone methods read those
 * same lists, so they reflect the most recent construction run. Reshape and DissolveMergeGroup
 * both rebuild roofs: Reshape replaces the roof through CreateAndInsertRoof when the outline's
 * point count changes, and DissolveMergeGroup reconstructs every member of a merge group as a
 * standalone roof.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

using Brivelin.CyUtil;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.CyCore;
using Brivelin.CyCore.BoundObject;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Mutators;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.V2D.LayoutElements;

using Brivelin.CyAEC;
using Brivelin.CyAEC.ColorManaging.StateSnapshots;
using Brivelin.CyAEC.Corner;
using Brivelin.CyAEC.Corner.V2D;
using Brivelin.CyAEC.ExternalFloor;
using Brivelin.CyAEC.ExternalFloor.V2D;
using Brivelin.CyAEC.CoverFloor;
using Brivelin.CyAEC.CoverFloor.V2D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;

using Brivelin.CyVisu;
using Brivelin.CyVisu.Scene;
using Brivelin.CyVisu.SceneNodes;
using Brivelin.CyVisu.Geometry;
using Brivelin.CyVisu.Appearance;
using Brivelin.CyVisu.Public;

using Brivelin.CyRoof;

using Brivelin.CyNcStruct;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.Resources;

using DialogResult = System.Windows.Forms.DialogResult;
using RoofSurfaceFlags = Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties.RoofSurfaceFlags;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Adds no serialized state of its own, so the serialization constructor and GetObjectData only
	/// defer to the base class.
	/// </summary>
	[Serializable]
	public class BaseRoofShapeEx : BaseRoofShape, IAECTreeElement, IReshapeable, ICloneable, ICustomTaskProvider
	{
		/// <summary>
		/// Delegates to the five-argument constructor with createShapeStructure set to true.
		/// </summary>
		public BaseRoofShapeEx(Document doc, BStory story, Poly3 inputPolygon, RoofShapeProperties props) : this(doc, story, inputPolygon, props, true)
		{
		}

		public BaseRoofShapeEx(Document doc, BStory story, Poly3 inputPolygon, RoofShapeProperties props, bool createShapeStructure) : base(doc, story, inputPolygon, props, createShapeStructure)
		{
		}

		public BaseRoofShapeEx(Document doc, BStory story, RoofShapeProperties props) : base(doc, story, props)
		{
		}

		public BaseRoofShapeEx(BaseRoofShape source) : base(source)
		{
		}

		public BaseRoofShapeEx(RoofShapeProperties properties, BaseRoofShapeEx source) : base(properties, source)
		{
		}

		public BaseRoofShapeEx(RoofShapeProperties properties, bool createVisuMats) : base(properties, createVisuMats)
		{
		}

		protected BaseRoofShapeEx(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Copies through the copy constructor and then gives the clone a new objectGuid. Creases
		/// and surfaces are matched by ObjectGuid elsewhere in this class, so the clone must not
		/// share the source's identity.
		/// </summary>
		public override object Clone()
		{
			return new BaseRoofShapeEx(this)
			{
				objectGuid = Guid.NewGuid()
			};
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Refills each crease's surface lists. Bottom cladding polygons go into yw, and top
		/// cladding polygons go into TempGlobalTopCladdingSurfaceList. A polygon belongs to a
		/// crease when its crease data's BaseObjectReference equals the crease's ObjectGuid, and
		/// the Contains checks keep duplicates out. Every item in creases must be a BaseRoofCrease
		/// and every polygon a CyRoofSurface, or the casts throw.
		/// </summary>
		internal void AssignCladdingSurfacesToCreases(BaseObjectCollList creases)
		{
			// Both lists are cleared first so that a rerun keeps no surfaces from an earlier
			// build. A list stays empty when its cladding is null.
			foreach (IBaseObject item in creases)
			{
				BaseRoofCrease baseRoofCrease = (BaseRoofCrease)item;
				baseRoofCrease.yw.Clear();
				baseRoofCrease.TempGlobalTopCladdingSurfaceList.Clear();
			}
			// Each pass compares every crease with every polygon. For example, 4 creases and 12
			// bottom polygons mean 48 guid checks.
			CyRoofStyle roofCladdingBottom = base.RoofCladdingBottom;
			if (roofCladdingBottom != null)
			{
				Poly3List roofPolygons = roofCladdingBottom.GetRoofPolygons();
				foreach (IBaseObject item in creases)
				{
					BaseRoofCrease baseRoofCrease = (BaseRoofCrease)item;
					foreach (Poly3 polygon in roofPolygons)
					{
						CyRoofSurface cyRoofSurface = (CyRoofSurface)polygon;
						Crease crease = cyRoofSurface.Crease.CreaseDataReference as Crease;
						if (baseRoofCrease.ObjectGuid == crease.BaseObjectReference && !baseRoofCrease.yw.Contains(cyRoofSurface))
						{
							baseRoofCrease.yw.Add(cyRoofSurface);
						}
					}
				}
			}
			// A missing top cladding returns here, which leaves the top lists cleared while the
			// bottom lists are already filled.
			CyRoofStyle roofCladdingTop = base.RoofCladdingTop;
			if (roofCladdingTop == null)
			{
				return;
			}
			Poly3List topPolygons = roofCladdingTop.GetRoofPolygons();
			foreach (IBaseObject item in creases)
			{
				BaseRoofCrease baseRoofCrease = (BaseRoofCrease)item;
				foreach (Poly3 polygon in topPolygons)
				{
					CyRoofSurface cyRoofSurface = (CyRoofSurface)polygon;
					Crease crease = cyRoofSurface.Crease.CreaseDataReference as Crease;
					if (baseRoofCrease.ObjectGuid == crease.BaseObjectReference && !baseRoofCrease.TempGlobalTopCladdingSurfaceList.Contains(cyRoofSurface))
					{
						baseRoofCrease.TempGlobalTopCladdingSurfaceList.Add(cyRoofSurface);
					}
				}
			}
		}

		/// <summary>
		/// Reconciles one crease's wind zone children with its yw surfaces by position: zone i is
		/// reused for surface i, surplus surfaces get new zones, and surplus zones are removed.
		/// With 3 surfaces and 5 existing zones, zones 0–2 are reused and zones 3 and 4 are
		/// removed. With 5 surfaces and 2 zones, zones 0–1 are reused and 3 new zones are added.
		/// Any exception yields an empty list.
		/// </summary>
		public BaseObjectCollList CreateWindZoneElements(BaseRoofCrease creaseEle, RoofWindZoneProperties windProps)
		{
			try
			{
				BaseObjectCollList zones = new BaseObjectCollList();
				BaseObjectCollList existingZones = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(creaseEle, typeof(RoofWindZoneElement), onlyParent: false);
				// Verge creases get no zones, but the removal loop below still runs from index
				// yw.Count onward.
				if (!creaseEle.CreaseProperties.Data.IsVerge)
				{
					for (int i = 0; i < creaseEle.yw.Count; i++)
					{
						CyRoofSurface cyRoofSurface = creaseEle.yw[i] as CyRoofSurface;
						// A curved surface ends the whole crease. The zones gathered so far are
						// returned, and the removal loop is not reached.
						if (cyRoofSurface.IsCurved)
						{
							return zones;
						}
						if (i < existingZones.Count)
						{
							RoofWindZoneElement roofWindZoneElement = existingZones[i] as RoofWindZoneElement;
							roofWindZoneElement.RoofSurface = cyRoofSurface;
							// Reused zones take the shared values only when marked Automatic, so
							// zone settings that are not automatic survive a rebuild.
							if (roofWindZoneElement.WindProperties.Automatic)
							{
								roofWindZoneElement.WindProperties.CopyValuesFrom(windProps);
							}
							zones.Add(roofWindZoneElement);
						}
						else
						{
							// Each new zone gets its own clone of windProps, so later edits to one
							// zone do not reach the shared template or other zones.
							RoofWindZoneElement newZone = new RoofWindZoneElement(creaseEle.Document, windProps.Clone() as RoofWindZoneProperties, cyRoofSurface);
							creaseEle.AddChildElement(newZone, onlyParent: false);
							zones.Add(newZone);
						}
					}
				}
				// Removes the existing zones past the surface count, for example indices 3 and 4
				// when yw holds 3 surfaces and 5 zones exist.
				for (int j = creaseEle.yw.Count; j < existingZones.Count; j++)
				{
					creaseEle.RemoveChildElement(existingZones[j] as AECElement, onlyParent: false);
				}
				return zones;
			}
			catch
			{
				return new BaseObjectCollList();
			}
		}

		/// <summary>
		/// Creates or updates wind zones for every crease, including those inside dormers, and then
		/// builds their geometry. This assumes AssignCladdingSurfacesToCreases has already filled the yw lists. A missing bottom
		/// cladding throws here, and the empty catch swallows it, so no zones are made.
		/// </summary>
		public void CreateWindZoneElements()
		{
			try
			{
				// Uses the registered default wind zone properties, or a fresh set when none is
				// registered.
				RoofWindZoneProperties roofWindZoneProperties = (RoofWindZoneProperties)Application.BaseProps.FindBaseProperties(typeof(RoofWindZoneElement), 0, typeof(RoofWindZoneProperties));
				if (roofWindZoneProperties == null)
				{
					roofWindZoneProperties = new RoofWindZoneProperties(typeof(RoofWindZoneElement), 0);
				}
				// MaxH is the top of the bottom cladding in absolute height: the cladding's local
				// max z plus the level height, for example 7.2 + 3.0 = 10.2.
				roofWindZoneProperties.MaxH = base.RoofCladdingBottom.Max.z + GetLevelZ();
				Poly3List roofPolygons = base.RoofCladdingBottom.GetRoofPolygons();
				// Returns without creating zones when the wind zone type has no registered name.
				// The MaxH value above is already written to the properties object by then.
				if (Application.GetRegisteredBaseObjectName(typeof(RoofWindZoneElement)) == null)
				{
					return;
				}
				// The recursive search also includes creases that sit inside dormers.
				BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), searchRec: true);
				BaseObjectCollList zones = new BaseObjectCollList();
				foreach (IBaseObject item in creases)
				{
					BaseRoofCrease creaseEle = (BaseRoofCrease)item;
					zones.AddRange(CreateWindZoneElements(creaseEle, roofWindZoneProperties));
				}
				// The three passes run over all zones and must stay separate. Each zone's UpdateLocalCoordSys runs
				// before any zone's ComputeSurfaces, and every ComputeSurfaces runs before any geometry is built.
				foreach (IBaseObject item in zones)
				{
					RoofWindZoneElement roofWindZoneElement = (RoofWindZoneElement)item;
					roofWindZoneElement.UpdateLocalCoordSys(roofPolygons);
				}
				foreach (IBaseObject item in zones)
				{
					RoofWindZoneElement roofWindZoneElement = (RoofWindZoneElement)item;
					roofWindZoneElement.ComputeSurfaces(roofPolygons);
				}
				foreach (IBaseObject item in zones)
				{
					RoofWindZoneElement roofWindZoneElement = (RoofWindZoneElement)item;
					roofWindZoneElement.ComputeAreas(GetLevelZ());
					roofWindZoneElement.ConstructSolidGeometry();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// After the base reshape, a change in vertex count, such as 4 corners becoming 5, replaces
		/// this roof with a newly built one through CreateAndInsertRoof. Moving points without
		/// adding or removing any keeps the current roof.
		/// </summary>
		public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
		{
			base.Reshape(reshapeData, createUndoEntry);
			Poly3 poly = reshapeData.newGeo as Poly3;
			Poly3 oldPoly = reshapeData.oldGeo as Poly3;
			if (poly != null && oldPoly != null && poly.PointCount != oldPoly.PointCount)
			{
				BFoil foil = Foil;
				// Takes the registered default shape properties or a fresh instance. Their
				// materials get visualization materials instantiated before they are passed on as
				// the new roof's defaults.
				RoofShapeProperties roofShapeProperties = (RoofShapeProperties)Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0) ?? new RoofShapeProperties();
				// Default materials are created when the list is missing or empty.
				if (roofShapeProperties.Materials == null || roofShapeProperties.Materials.Count <= 0)
				{
					roofShapeProperties.CreateDefaultMaterials();
				}
				roofShapeProperties.Materials.InstantiateVisuMaterials(true);
				CreateAndInsertRoof(Document, foil, Strings.strChangedRoof, poly, roofShapeProperties);
			}
		}

		/// <summary>
		/// Unless the roof is free timber work, pushes the default crease's component choices into
		/// every section and every crease before the base copy runs. This covers inferior purlin
		/// creation, purlin creation flags and one collar-beam tie piece per crease. Free timber
		/// work goes straight to the base method.
		/// </summary>
		public override void CopySectionPropertiesToTheRoofShapeStructure(RoofShapeProperties p)
		{
			if (!p.IsFreeTimberWork)
			{
				Crease crease = p.DefaultCrease as Crease;
				bool collarBeamUsed = crease.IsComponentUsed(RoofComponentType.CollarBeam);
				foreach (IBaseObject item in FindChildren(typeof(BaseRoofSection), searchRec: true))
				{
					BaseRoofSection baseRoofSection = (BaseRoofSection)item;
					if (baseRoofSection.SectionProperties.Data.InferiorPurlin != null)
					{
						baseRoofSection.SectionProperties.Data.InferiorPurlin.ToCreate = crease.ParentSection.InferiorPurlin.ToCreate;
					}
					// Passes BaseDormerShape as the third argument, the same form GetSurfaces uses
					// for dormers when eExcludeDormerElements is set. The result does not depend
					// on the current section.
					BaseObjectCollList baseObjectCollList = FindChildren(typeof(BaseRoofCrease), searchRec: true, typeof(BaseDormerShape));
					for (int i = 0; i < baseObjectCollList.Count; i++)
					{
						Crease data = (baseObjectCollList[i] as BaseRoofCrease).CreaseProperties.Data;
						// Verge creases lose all their tie pieces and are otherwise left
						// unchanged.
						if (data.IsVerge)
						{
							data.TiePieces.Clear();
							continue;
						}
						if (data.Purlins != null)
						{
							for (int j = 0; j < data.Purlins.Count; j++)
							{
								TemplatePurlin purlin = data.Purlins[j];
								if (purlin != null)
								{
									purlin.ToCreate = crease.IsComponentUsed(RoofComponentType.Purlin);
								}
							}
						}
						// Only the first tie piece is configured. One collar-beam tie piece is
						// created when the list is empty, so each non-verge crease ends with at
						// least one.
						TiePiece tiePiece = null;
						if (data.TiePieces.Count < 1)
						{
							tiePiece = new TiePiece(data, eTiePieceType.eCollarBeam);
							data.TiePieces.Add(tiePiece);
						}
						else
						{
							tiePiece = data.TiePieces[0];
						}
						tiePiece.Create = collarBeamUsed;
						// Maps the collar beam position to the tie piece alignment. Debug maps to
						// double-sided, and any value not listed falls back to middle.
						switch (crease.CollarBeamOpt)
						{
						case eCollarBeamPos.Debug:
							tiePiece.Alignment = eTiePieceAlignment.eDoubleSided;
							break;
						case eCollarBeamPos.eLeft:
							tiePiece.Alignment = eTiePieceAlignment.eLeft;
							break;
						case eCollarBeamPos.eRight:
							tiePiece.Alignment = eTiePieceAlignment.eRight;
							break;
						default:
							tiePiece.Alignment = eTiePieceAlignment.eMiddle;
							break;
						}
						// The remaining values are fixed: free location, no lap depth and purlin
						// index 0. Support height and wood width and height come from the default
						// crease.
						tiePiece.Location = eTiePieceLocation.eFree;
						tiePiece.LapDepth = 0.0;
						tiePiece.PurlinIndex = 0;
						tiePiece.SupportHeight = crease.CollarBeamHeightBE;
						tiePiece.Width = crease.GetWoodDimension(RoofComponentType.CollarBeam);
						tiePiece.Height = crease.GetWoodDimension(RoofComponentType.CollarBeam, heightDim: true);
					}
				}
			}
			base.CopySectionPropertiesToTheRoofShapeStructure(p);
		}

		/// <summary>
		/// A sheet element under a sheet cladding area becomes transparent when its enclosing
		/// section's ObjectGuid matches the given section's BaseObjectReference, and opaque
		/// otherwise. A null or non-Section argument makes all of them opaque. The base method then
		/// runs for the rest of the roof.
		/// </summary>
		public override bool SetTransparent(RoofSection section)
		{
			Section sectionData = section as Section;
			foreach (IBaseObject item in FindChildren(typeof(SheetCladdingAreaElement), searchRec: true))
			{
				AECElement aECElement = (AECElement)(SheetCladdingAreaElement)item;
				bool inSection = false;
				BaseRoofSection baseRoofSection = aECElement.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
				if (sectionData != null && baseRoofSection != null)
				{
					inSection = baseRoofSection.ObjectGuid == sectionData.BaseObjectReference;
				}
				foreach (IAECElement child in aECElement.Children)
				{
					AECElement childElement = (AECElement)child;
					if (childElement is SheetBaseElement)
					{
						ISceneNode visualizationObject = childElement.GetVisualizationObject();
						if (visualizationObject != null)
						{
							visualizationObject.Transparent = inSection;
						}
					}
				}
			}
			return base.SetTransparent(section);
		}

		/// <summary>
		/// Finds the first crease, searched with BaseDormer as the third argument, whose surface
		/// contains pos. It sets pos.z from that surface's plane shifted by the roof build-up, then
		/// adds the level height. The crease data is returned.
		/// </summary>
		public override RoofCrease GetRoofCreaseAtPos(Vector3 pos)
		{
			try
			{
				BaseObjectCollList baseObjectCollList = FindChildren(typeof(BaseRoofCrease), searchRec: true, typeof(BaseDormer));
				double levelZ = GetLevelZ();
				foreach (IBaseObject item in baseObjectCollList)
				{
					BaseRoofCrease baseRoofCrease = (BaseRoofCrease)item;
					BaseRoofSurface baseRoofSurface = baseRoofCrease.IsPosInside(pos);
					if (baseRoofSurface != null)
					{
						Plane polygonPlane = ((Poly3)baseRoofSurface.RoofSurface).GetPolygonPlane();
						// A surface whose normal has near-zero z gives no height at x,y, so pos.z
						// keeps its value and only the level height is added.
						if (!Util.NearZero(polygonPlane.Normal.z))
						{
							double buildUp = 0.0;
							Crease data = baseRoofCrease.CreaseProperties.Data;
							// Hall purlin height counts only for type values 0 and 1, while roof
							// distance counts whenever hall purlins are created.
							if (data.HallPurlins.CreateHallPurlin)
							{
								int typVarValue = data.HallPurlins.TypVarValue;
								if (typVarValue == 0 || typVarValue == 1)
								{
									buildUp += data.HallPurlins.PurlinHeight;
								}
								buildUp += data.HallPurlins.RoofDistance;
							}
							ISheetProfileData currentSheetProfileData = data.CurrentSheetProfileData;
							if (currentSheetProfileData != null && currentSheetProfileData.Create)
							{
								buildUp += currentSheetProfileData.LedgeHeight;
							}
							// For example, purlin height 0.12, roof distance 0.03 and ledge height
							// 0.04 shift D by 0.19 before the height is read.
							polygonPlane.D += buildUp;
							pos.z = polygonPlane.GetZHeightAt(pos.x, pos.y);
						}
						pos.z += levelZ;
						return baseRoofCrease.CreaseProperties.Data;
					}
				}
				// Returns null when no crease contains pos, and also after a logged exception.
				return null;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return null;
			}
		}

		/// <summary>
		/// Draws nothing when a mutator hides the roof. Otherwise it calls
		/// BConstructionalElementInsertSolid2DRep directly instead of the base override.
		/// </summary>
		public override void InsertSolid2DRep(ViewMan2D viewMan, LineProperties lineProperties, Brivelin.CyCore.Hatchures.HatchFillProperties fillProperties)
		{
			if (IsInvisibleByMutator())
			{
				return;
			}
			base.BConstructionalElementInsertSolid2DRep(viewMan, lineProperties, fillProperties);
		}

		/// <summary>
		/// In top views only, adds a dashed, selectable and snappable line along each roof
		/// section's reference edge on top of the base drawing.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			base.Insert2DRep(viewMan);
			if (viewMan is ViewManTopView)
			{
				RoofShapeProperties shapeProps = ShapeProps;
				LineProperties lineProperties = new LineProperties();
				new FillProperties();
				lineProperties.LineColor = Color.DarkSeaGreen;
				lineProperties.PenStyle = PenStyle.Dash;
				foreach (RoofSection roofSection in shapeProps.RoofSections)
				{
					viewMan.InsertLineSegment(this, roofSection.ReferenceEdge.p1, roofSection.ReferenceEdge.p2, lineProperties, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snappable);
				}
			}
		}

		/// <summary>
		/// Skips the base 3D representation when the default crease has trapezoidal, corrugated or
		/// standing-seam cladding enabled.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			Crease crease = ShapeProps.DefaultCrease as Crease;
			if (crease.TrapezCladding.Create || crease.CorrugatedSheetCladding.Create || crease.StandingSeamCladding.Create)
			{
				return;
			}
			base.Insert3DRep(viewMan);
		}

		/// <summary>
		/// When the shape is not inside a merge group, removes parentless elements from the foil
		/// after the base finalize. Errors in that step are ignored.
		/// </summary>
		public override void FinalizeUpdate(bool initializeResult)
		{
			base.FinalizeUpdate(initializeResult);
			try
			{
				if (!(FindParent(typeof(BaseRoofMergeGroup)) is BaseRoofMergeGroup))
				{
					BaseRoofShape.RemoveParentlessElementsFromFoil(Document, Foil);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adding happens unconditionally, while removal happens only when the reference exists.
		/// </summary>
		public override void SetReferenceToChimney(BaseChimney ch, bool remove)
		{
			if (remove)
			{
				if (HasReferenceTo(ch))
				{
					RemoveReferenceTo(ch);
				}
			}
			else
			{
				AddReferenceTo(ch);
			}
		}

		/// <summary>
		/// Collects the chimneys whose base rectangle overlaps, in view projection, any non-verge
		/// roof surface, re-attaches their references and hands back TempChimneyClippSolidList as
		/// the solids to clip. A chimney is added once for each surface it overlaps. False means no
		/// chimneys, no overlap or a logged exception, and the out lists are then the empty ones
		/// created first.
		/// </summary>
		public override bool GetAssignedChimneys(bool newAssign, out List<BaseChimney> chimList, out List<Brivelin.CySolid.Solid> solidsToClipp)
		{
			chimList = new List<BaseChimney>();
			solidsToClipp = new List<Brivelin.CySolid.Solid>();
			try
			{
				// zj is refilled by CollectBuildingChimneys when it is null or when newAssign asks
				// for a fresh collection.
				if (zj == null || newAssign)
				{
					CollectBuildingChimneys(ref zj);
				}
				if (zj == null)
				{
					return false;
				}
				if (zj.Count < 1)
				{
					return false;
				}
				BaseObjectCollList surfaces = FindChildren(typeof(BaseRoofSurface), searchRec: true);
				foreach (IBaseObject item in zj)
				{
					BaseChimney baseChimney = (BaseChimney)item;
					Poly2 poly = BaseRoofSurface.ChimneyBaseRectangle(baseChimney);
					foreach (IBaseObject surfaceItem in surfaces)
					{
						BaseRoofSurface baseRoofSurface = (BaseRoofSurface)surfaceItem;
						// A match counts only while TempChimneyClippSolidList is non-null, so
						// without that list the method returns false even when chimneys overlap.
						if (!baseRoofSurface.ParentCreaseElement.CreaseProperties.Data.IsVerge && new Poly2((Poly3)baseRoofSurface.RoofSurface, Util.AxisType.View).IsAnyPointInside(poly) && base.TempChimneyClippSolidList != null)
						{
							chimList.Add(baseChimney);
						}
					}
				}
				if (chimList.Count > 0)
				{
					foreach (BaseChimney chimney in chimList)
					{
						ReAttachReferenceTo(chimney);
					}
					solidsToClipp = base.TempChimneyClippSolidList;
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return false;
			}
		}

		/// <summary>
		/// Returns the top cladding surfaces stored per crease by AssignCladdingSurfacesToCreases.
		/// The eExcludeDormerElements flag leaves out dormer creases. The eAbsoluteZ flag returns
		/// copies translated up by the level height; without it, the stored surface objects
		/// themselves are returned. A logged exception returns null rather than an empty list.
		/// </summary>
		public override Poly3List GetSurfaces(RoofSurfaceFlags surfaceFlags)
		{
			try
			{
				BaseObjectCollList baseObjectCollList = ((!FlagSet.AnyFlagsSet(surfaceFlags, RoofSurfaceFlags.eExcludeDormerElements)) ? FindChildren(typeof(BaseRoofCrease), searchRec: true) : FindChildren(typeof(BaseRoofCrease), searchRec: true, typeof(BaseDormer)));
				Poly3List poly3List = new Poly3List();
				Matrix34 matrix = null;
				if (FlagSet.AnyFlagsSet(surfaceFlags, RoofSurfaceFlags.eAbsoluteZ))
				{
					matrix = Matrix34.Translation(0.0, 0.0, GetLevelZ());
				}
				foreach (IBaseObject item in baseObjectCollList)
				{
					BaseRoofCrease baseRoofCrease = (BaseRoofCrease)item;
					if (baseRoofCrease.TempGlobalTopCladdingSurfaceList == null)
					{
						continue;
					}
					foreach (Poly3 polygon in baseRoofCrease.TempGlobalTopCladdingSurfaceList)
					{
						CyRoofSurface cyRoofSurface = (CyRoofSurface)polygon;
						if (matrix == null)
						{
							poly3List.Add(cyRoofSurface);
						}
						else
						{
							poly3List.Add(AECRoofSurface.SurfacePolyCloneFrom(cyRoofSurface, matrix));
						}
					}
				}
				return poly3List;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return null;
			}
		}

		/// <summary>
		/// Reconstruction here only rebuilds surfaces for all layers. Deserialization instead calls
		/// the base OnReconstructSolidGeometry.
		/// </summary>
		public override void OnReconstructSolidGeometry()
		{
			RebuildSurfaces(allLayers: true);
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			base.OnReconstructSolidGeometry();
		}

		/// <summary>
		/// The order matters. AssignCladdingSurfacesToCreases fills the surface lists before the structure, solids and wind
		/// zones use them. The finally block always clears the NC level list and closes the
		/// progress dialog, even after an exception.
		/// </summary>
		public override void ConstructSolidGeometryEx(bool calcStaticalStructure, bool calcTimberDetails, bool showProgress = true)
		{
			try
			{
				BaseObjectCollList baseObjectCollList = FindChildren(typeof(BaseRoofCrease), searchRec: true);
				AssignCladdingSurfacesToCreases(baseObjectCollList);
				// PrepareConstruction supplies the progress maximum and the sections that the
				// non-statical branch builds.
				PrepareConstruction(calcTimberDetails, showProgress, out var maximum, out var sections);
				base.WithRoofStructure = false;
				RoofStructureAutomatic roofStructureAutomatic = new RoofStructureAutomatic(this);
				if (calcStaticalStructure)
				{
					if (progressDialog != null)
					{
						progressDialog.OverallMaximum = maximum;
						progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressRafters");
					}
					base.WithRoofStructure = false;
					roofStructureAutomatic.CreateRoofStructure();
				}
				else
				{
					// Dormers are built with IsFreeTimberWork temporarily forced to true on this
					// shape's properties, then restored to the saved value.
					foreach (IBaseObject item in FindChildren(typeof(BaseDormerShape), searchRec: true))
					{
						BaseDormerShape baseDormerShape = (BaseDormerShape)item;
						bool isFreeTimberWork = ShapeProps.IsFreeTimberWork;
						ShapeProps.IsFreeTimberWork = true;
						baseDormerShape.ConstructSolidGeometry();
						ShapeProps.IsFreeTimberWork = isFreeTimberWork;
					}
					foreach (IBaseObject section in sections)
					{
						((BaseRoofSection)section).ConstructSolidGeometry();
					}
				}
				// Cladding solids are built only when both top and bottom cladding exist.
				if (base.RoofCladdingTop != null && base.RoofCladdingBottom != null)
				{
					AECRoofElementCreateSolids();
				}
				// DP runs only for statical construction of free timber work, and the CNC joint
				// event fires only when timber details are requested.
				if (calcStaticalStructure && ShapeProps.IsFreeTimberWork)
				{
					roofStructureAutomatic.DP();
					if (calcTimberDetails)
					{
						AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(roofStructureAutomatic, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic));
					}
				}
				// Wind zones come last because they read the yw lists filled at the start of this
				// method.
				CreateWindZoneElements();
				CompleteConstruction();
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				NcTree.GenLevelListClear();
				if (progressDialog != null)
				{
					progressDialog.Close();
					progressDialog = null;
				}
			}
		}

		/// <summary>
		/// Inserts the bough of every element returned by the untyped recursive search that
		/// implements IBarNcBaseElement. A logged exception returns an empty tree.
		/// </summary>
		public override NcTree CreateRoofStructureTree()
		{
			try
			{
				NcTree ncTree = new NcTree();
				BaseObjectCollList baseObjectCollList = FindChildren(null, true, null);
				foreach (IBaseObject item in baseObjectCollList)
				{
					IBarNcBaseElement barNcBaseElement = item as IBarNcBaseElement;
					if (barNcBaseElement != null)
					{
						ncTree.Root.InsertBough(barNcBaseElement.Bough);
					}
				}
				return ncTree;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return new NcTree();
			}
		}

		/// <summary>
		/// Copies materials pairwise by index, then the default crease and the hall construction
		/// flag. The base method always runs afterwards, even when p is null or copying failed.
		/// </summary>
		public override void ApplyDataToRoofShape(RoofShapeProperties p)
		{
			try
			{
				if (p == null)
				{
					return;
				}
				RoofShapeProperties shapeProps = ShapeProps;
				try
				{
					// An exception in this material loop is swallowed by the inner catch, so the
					// crease and hall values are still copied.
					for (int i = 0; i < p.Materials.Count; i++)
					{
						AECMaterial aECMaterial = shapeProps.Materials[i] as AECMaterial;
						AECMaterial sourceMaterial = p.Materials[i] as AECMaterial;
						if (!(sourceMaterial == null) && !(aECMaterial == null))
						{
							aECMaterial.CopyValuesFrom(sourceMaterial);
						}
					}
				}
				catch
				{
				}
				shapeProps.DefaultCrease.CopyValuesFrom(p.DefaultCrease);
				shapeProps.IsHallConstruction = p.IsHallConstruction;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			base.ApplyDataToRoofShape(p);
		}

		/// <summary>
		/// Disposes the current visualization object, clears the field and calls
		/// GetVisualizationObject, then returns the field as it stands afterwards.
		/// </summary>
		public ISceneNode GetPreviewVisualizationObject()
		{
			DisposeVisualizationObject(false);
			visualizationObject = null;
			GetVisualizationObject();
			foreach (IBaseObject item in FindChildren(null, true))
			{
				IBarNcBaseElement barNcBaseElement = item as IBarNcBaseElement;
			}
			return visualizationObject;
		}

		/// <summary>
		/// Adds a single task that dissolves the parent merge group. A null list throws.
		/// </summary>
		public bool AddCustomTasks(CustomTaskList customTasks)
		{
			if (customTasks == null)
			{
				throw new BaseArgumentNullException("customTasks");
			}
			customTasks.Add(new CustomTask(ResourceHelper.GetString("strDissolveConflatedRoofs"), DissolveMergeGroup, System.Windows.Forms.Shortcut.None));
			return true;
		}

		/// <summary>
		/// Removes the parent merge group from the document tree and disposes it, then rebuilds
		/// each former member as a standalone roof, followed by its roof windows. Members are
		/// listed before RemoveChildren runs so the loop still has them. View updates are suspended
		/// meanwhile and re-enabled only if this call disabled them.
		/// </summary>
		private void DissolveMergeGroup(object sender, EventArgs e)
		{
			BaseRoofMergeGroup baseRoofMergeGroup = FindParent(typeof(BaseRoofMergeGroup)) as BaseRoofMergeGroup;
			if (baseRoofMergeGroup == null)
			{
				return;
			}
			List<BaseRoofShapeEx> list = baseRoofMergeGroup.Children.OfType<BaseRoofShapeEx>().ToList();
			bool disabled = Document.DisableAllViewMans(ViewManEnableToggleFlags.OnlyCAD2DSwitching);
			baseRoofMergeGroup.RemoveChildren();
			baseRoofMergeGroup.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
			baseRoofMergeGroup.Dispose();
			foreach (BaseRoofShapeEx item in list)
			{
				item.ShapeProps.IsMergeGroupElement = 0;
				bool initializeResult = item.InitializeUpdate();
				// Full construction runs only when RebuildSurfaces reports success, while
				// FinalizeUpdate runs either way.
				if (item.RebuildSurfaces(allLayers: true))
				{
					item.ConstructSolidGeometryEx(calcStaticalStructure: true, calcTimberDetails: true);
				}
				item.FinalizeUpdate(initializeResult);
				foreach (BaseRoofWindow roofWindow in item.Children.OfType<BaseRoofWindow>())
				{
					bool windowInitializeResult = roofWindow.InitializeUpdate();
					roofWindow.OnParentChanged();
					roofWindow.ConstructSolidGeometry();
					roofWindow.FinalizeUpdate(windowInitializeResult);
				}
			}
			if (disabled)
			{
				Document.EnableAllViewMans(true);
			}
		}

		/// <summary>
		/// Builds a replacement roof for roofPoly. An event probe chooses the shape class, and the
		/// user confirms in a dialog. On OK, this roof is removed and the dialog's TheRoofBuffer is
		/// taken over, constructed and inserted with undoText. On cancel, the candidate is disposed
		/// and this roof stays. Exceptions are logged, and finally re-enables views if this call
		/// disabled them.
		/// </summary>
		public void CreateAndInsertRoof(Document doc, BFoil foil, string undoText, Poly3 roofPoly, RoofShapeProperties defaultProperties)
		{
			bool disabled = false;
			try
			{
				BStory storyFromFoil = AECManager.GetStoryFromFoil(doc, foil);
				AECEventArgs aECEventArgs = new AECEventArgs(null, eAECEventArgsDescription.eRoofExCreateRoofStructureTimbers);
				AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", aECEventArgs);
				BaseRoofShape baseRoofShape;
				// A non-null returnedData from the event selects BaseRoofShapeEx; otherwise the
				// plain BaseRoofShape is used.
				if (aECEventArgs.returnedData != null)
				{
					baseRoofShape = new BaseRoofShapeEx(doc, storyFromFoil, roofPoly, defaultProperties);
				}
				else
				{
					baseRoofShape = new BaseRoofShape(doc, storyFromFoil, roofPoly, defaultProperties);
				}
				if (DialogResult.OK != baseRoofShape.ShowDialog(Application.MDIWindow))
				{
					baseRoofShape.Dispose();
					return;
				}
				disabled = doc.DisableAllViewMans(ViewManEnableToggleFlags.OnlyCAD2DSwitching);
				Document.Remove(this);
				// The dialog's materials, rafter divide type, default crease and hall flag are
				// copied into TheRoofBuffer, and the materials are also copied back into
				// defaultProperties.
				defaultProperties.Materials.CopyValuesFrom(baseRoofShape.RoofProps.Materials);
				((AECRoofElement)baseRoofShape.ShapeProps.TheRoofBuffer).RoofProps.Materials.CopyValuesFrom(baseRoofShape.RoofProps.Materials);
				((AECRoofElement)baseRoofShape.ShapeProps.TheRoofBuffer).RoofProps.DefaultRafterDivideType = baseRoofShape.RoofProps.DefaultRafterDivideType;
				baseRoofShape.RoofProps.DefaultCrease.CopyValuesTo(((AECRoofElement)baseRoofShape.ShapeProps.TheRoofBuffer).RoofProps.DefaultCrease);
				baseRoofShape.ShapeProps.TheRoofBuffer.ShapeProps.IsHallConstruction = baseRoofShape.ShapeProps.IsHallConstruction;
				// The buffer becomes the roof to insert, and its own buffer reference is cleared
				// so the inserted roof keeps none.
				baseRoofShape = baseRoofShape.ShapeProps.TheRoofBuffer;
				baseRoofShape.UpdateVisuMaterials();
				baseRoofShape.ShapeProps.TheRoofBuffer = null;
				((BaseObject)baseRoofShape).Document = doc;
				((AECRoofElement)baseRoofShape).RebuildSurfaces(allLayers: true);
				// The pre-construction event fires first, then full construction, then story
				// registration, and insertion comes last.
				AECEvents.FireOnInsertBaseObject(baseRoofShape, new AECEventArgs(null, eAECEventArgsDescription.eBeforeConstructGeometrie));
				baseRoofShape.ConstructSolidGeometryEx(calcStaticalStructure: true, calcTimberDetails: true);
				storyFromFoil?.AddRoof(baseRoofShape);
				doc.Insert(baseRoofShape, foil, undoText);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex);
			}
			finally
			{
				if (disabled)
				{
					doc.EnableAllViewMans(true);
				}
			}
		}
	}
}
