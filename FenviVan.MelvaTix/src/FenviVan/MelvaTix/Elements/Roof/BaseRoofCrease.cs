using Brivelin.CyAEC.Elements;
using Brivelin.CyRoof;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class BaseRoofCrease : AECRoofElement
	{
		protected BaseRoofCrease(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BaseRoofCrease()
		{
		}

		/// <summary>The element of a crease of a roof section, holding the crease data.</summary>
		public BaseRoofCrease(Document document, Crease data)
			: base(document)
		{
			CreaseProperties = new RoofCreaseProperties(typeof(BaseRoofCrease), data);
		}

		/// <summary>A copy of the crease element, with copies of its children, on the same crease data.</summary>
		public BaseRoofCrease(BaseRoofCrease source)
			: base(source)
		{
			CreaseProperties = new RoofCreaseProperties(typeof(BaseRoofCrease), source.CreaseProperties.Data);
		}

		public override object Clone()
		{
			return new BaseRoofCrease(this);
		}

		public virtual RoofCreaseProperties CreaseProperties { get; set; }

		public virtual RayXYZArray axisSurfaceRayList { get; set; }

		public virtual Matrix34 CreaseBaseMatrix { get; set; }

		/// <summary>A rafter of this crease on the node (axis frame) its properties carry.</summary>
		public virtual BeamRafter CreateRafter(Document document, BaseNcBeamProperties bShP)
		{
			return new BeamRafter(document, bShP);
		}

		/// <summary>
		/// Removes what the automatic roof structure placed in this crease: the beam areas of its surfaces
		/// and its trimmer joints, all but those whose geometry was set by hand.
		/// </summary>
		public virtual void RemoveAutomaticCreatedChildElements()
		{
			foreach (BaseRoofSurface roofSurface in FindChildren(typeof(BaseRoofSurface), false))
			{
				foreach (BaseBeamArea area in roofSurface.FindChildren(typeof(BaseBeamArea), false))
				{
					if (!area.DivideProperties.IsManuel(ComponentManuelFlags.geometrical))
						roofSurface.RemoveChildElement(area, false);
				}
			}
			foreach (BeamTrimmerJoint joint in ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(this, typeof(BeamTrimmerJoint), true))
				RemoveChildElement(joint, false);
		}

		public virtual List<Poly3> axisSurfaceRays { get; set; }

		public virtual Matrix34 SpaceMatrix { get; set; }

		public virtual Matrix34 InverseSpaceMatrix { get; set; }

		/// <summary>The crease frame in the model (yy, made by ComputeCreaseFrame where it is missing).</summary>
		public virtual Matrix34 GetGlobalMatrix()
		{
			if (yy == null)
				ComputeCreaseFrame();
			return yy;
		}

		public virtual List<Poly3> claddingSurfaces { get; set; }

		/// <summary>The roof surfaces that hang under this crease (with searchRec, also those further down); its wind zones, laid over them, are none.</summary>
		public virtual BaseObjectCollList FindRoofSurfaces(bool searchRec)
		{
			return new BaseObjectCollList(FindChildren(typeof(BaseRoofSurface), searchRec).Where(s => !(s is RoofWindZoneElement)));
		}

		public virtual Matrix34 CreaseCladdingMatrix { get; set; }

		/// <summary>
		/// The crease's part of its roof's construction, as the timber structure reads it: its frame (on its section's
		/// eaves, x along them, y up the slope), its roof surfaces in that frame (axisSurfaceRays, each tagged with its surface
		/// element; roofSurfaces, which its battens are laid on), the surfaces its cladding areas lie on (claddingSurfaces: the
		/// roof surfaces themselves, which CreaseCladdingMatrix takes into the frame), and, while it has none, the axes its rafters
		/// are laid on: up the slope every rafter distance across the surfaces' width, the first half a distance in.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			Crease data = CreaseProperties == null ? null : CreaseProperties.Data as Crease;
			if (data == null)
				return;
			Matrix34 frame = data.GetMatrix();
			Matrix34 toCrease = Matrix34.Invert(frame);
			CreaseBaseMatrix = frame;
			CreaseCladdingMatrix = toCrease;
			yy = null;
			List<Poly3> surfaces = new List<Poly3>();
			List<Poly3> cladding = new List<Poly3>();
			roofSurfaces = new Poly3List();
			foreach (BaseRoofSurface surface in FindChildren(typeof(BaseRoofSurface), false))
			{
				if (surface is RoofWindZoneElement || surface.RoofSurface == null)
					continue;
				CyRoofSurface inCrease = AECRoofSurface.SurfacePolyCloneFrom(surface.RoofSurface, toCrease);
				inCrease.Tag = surface;
				surfaces.Add(inCrease);
				roofSurfaces.Add(inCrease);
				cladding.Add(surface.RoofSurface);
			}
			axisSurfaceRays = surfaces;
			claddingSurfaces = cladding;
			ConstructBattens(data);
			if (data.RafterAxisField != null && data.RafterAxisField.Count > 0)
				return;
			RayXYZArray axes = new RayXYZArray();
			List<Vector3> points = surfaces.SelectMany(p => p.Points).ToList();
			double distance = data.Rafter.MaxDistance;
			if (points.Count > 0 && distance > 0.0)
			{
				double minX = points.Min(p => p.x), maxX = points.Max(p => p.x), minY = points.Min(p => p.y), maxY = points.Max(p => p.y);
				for (int i = 0; minX + distance * (i + 0.5) < maxX - 1e-9; i++)
					axes.Add(new RayXYZ(false, new Vector3(minX + distance * (i + 0.5), minY - 1.0, 0.0), new Vector3(0.0, maxY - minY + 2.0, 0.0)));
			}
			data.RafterAxisField = axes;
		}

		/// <summary>
		/// The crease's battens element (BeamBattens, which lays its laths from this crease's data and surfaces): made
		/// while the data asks for battens, taken out when it does not or the crease is a verge.
		/// </summary>
		private void ConstructBattens(Crease data)
		{
			BaseObjectCollList battens = FindChildren(typeof(BeamBattens), false);
			if (data.Battens == null || !data.Battens.CreateBattens || data.IsVerge)
			{
				foreach (BeamBattens old in battens)
					RemoveChildElement(old, false);
				return;
			}
			BeamBattens element = battens.Count > 0 ? (BeamBattens)battens[0] : null;
			if (element == null)
			{
				element = new BeamBattens(Document, new BaseNcBeamProperties(typeof(BeamBattens), eNcBeamTypes.FreeTimber, true));
				AddChildElement(element, false);
			}
			element.ConstructSolidGeometry();
		}

		public virtual DynamicJointRoofStructure CreateRafterSecondCrease { get; set; }

		public virtual Poly3List yw { get; set; } = new Poly3List();

		public virtual Poly3List TempGlobalTopCladdingSurfaceList { get; set; } = new Poly3List();

		/// <summary>The crease's roof surface that holds the point in plan, or null.</summary>
		public virtual BaseRoofSurface IsPosInside(Vector3 pos)
		{
			foreach (BaseRoofSurface surface in FindChildren(typeof(BaseRoofSurface), false))
				if (surface.RoofSurface != null && surface.RoofSurface.IsPointInside(pos))
					return surface;
			return null;
		}

		/// <summary>Adds a wind zone to the crease's children.</summary>
		public virtual void AddChildElement(RoofWindZoneElement zone, bool onlyParent)
		{
			base.AddChildElement(zone, onlyParent);
		}

		/// <summary>The roof surfaces that hang under this crease (with searchRec, also those further down).</summary>
		public virtual BaseObjectCollList FindAllRoofSurfaces(bool searchRec)
		{
			return FindChildren(typeof(BaseRoofSurface), searchRec);
		}

		public virtual Matrix34 yy { get; set; }

		/// <summary>The crease frame (yy) taken from the crease's base matrix, the model frame where it has none; yz its inverse (model to crease).</summary>
		public virtual void ComputeCreaseFrame()
		{
			yy = CreaseBaseMatrix ?? new Matrix34();
			yz = Matrix34.Invert(yy);
		}

		/// <summary>A rafter of this crease on the given axis frame and length.</summary>
		public virtual BaseNcBeam CreateRafterOnAxis(Document document, Matrix34 beamTrans, double length, BaseNcBeamProperties beamProp)
		{
			return new BeamRafter(document, beamTrans, length, beamProp);
		}

		public virtual Poly3List roofSurfaces { get; set; }

		public virtual BaseRoofCreaseObj DoubleRoofObj { get; set; }

		// Rendering: the material references are the renderer's; the stand-in keeps none.
		public virtual void InitMatRefsFromSectData()
		{
		}

		// Roof engine: it refreshes the crease's internal data; the stand-in's crease data computes its surfaces when asked.
		public virtual void UpdateInternals()
		{
		}

		// Roof engine: it computes the crease's corners; the stand-in's crease data computes its surfaces when asked.
		public virtual void ComputeCorners()
		{
		}

		public BaseRoofSection ParentSectionElement
		{
			get { return FindParent(typeof(BaseRoofSection)) as BaseRoofSection; }
		}

		public virtual RayXYZArray ys { get; set; } = new RayXYZArray();

		public virtual BaseTiePiece DoubleRoofTiePiece { get; set; }

		public virtual ISheetProfileData CachedSheetProfile { get; set; }

		/// <summary>Drops the cached sheet profile, so that it is read anew.</summary>
		public virtual void InvalidateSheetProfileData()
		{
			CachedSheetProfile = null;
		}

		/// <summary>Drops the geometry ConstructSolidGeometry made (the crease frame and its surfaces in it), so that it is made anew.</summary>
		public virtual void UnloadGeoData()
		{
			yy = null;
			yz = null;
			axisSurfaceRays = null;
			claddingSurfaces = null;
			roofSurfaces = null;
		}

		// Timber generation: the roof engine takes out the purlins it placed and places them anew; the stand-in keeps those there.
		public virtual void DeleteAllPurlins()
		{
		}

		// Timber generation: the roof engine takes out its hall constructions; the stand-in places none.
		public virtual void DeleteHallConstructions()
		{
		}

		// Timber generation: the roof engine places the crease's purlins; the stand-in keeps those there.
		public virtual void InsertAllPurlins()
		{
		}

		public virtual Matrix34 yz { get; set; }

		/// <summary>Makes the crease frame anew (yy and its inverse yz) from the current base matrix.</summary>
		public virtual void RefreshCreaseFrame()
		{
			ComputeCreaseFrame();
		}

		// Timber structure: the roof engine gives the crease's edges as rays for its rafter cuts; the stand-in gives none.
		public virtual RayXYZArray GetEdgeRays(bool boolean)
		{
			return new RayXYZArray();
		}

		// Timber structure: the roof engine clips the rafter rays at the surface; the stand-in gives none.
		public virtual RayXYZArray ClipRaysAtSurface(RayXYZArray rays, CyRoofSurface surface)
		{
			return new RayXYZArray();
		}

		public virtual List<Poly3> yv { get; set; }

		public virtual Poly3List yu { get; set; }

		public virtual Matrix34 BeamAreaBase { get; set; }

		public virtual List<Poly3> RoofSurfaces { get; set; }

		/// <summary>The roof shape the crease belongs to.</summary>
		public virtual BaseRoofShape ParentRoofShape
		{
			get { return FindParent(typeof(BaseRoofShape)) as BaseRoofShape; }
		}

		public virtual Matrix34 CreaseMatrix { get; set; }

		public virtual RayXYZArray yt { get; set; }

		// Timber structure: the roof engine relinks the crease's beams after the rafters are placed; the stand-in has none to relink.
		public virtual void UpdateCreaseRefs()
		{
		}

		/// <summary>Makes the crease frame (yy, yz).</summary>
		public virtual void InitCreasePlane()
		{
			ComputeCreaseFrame();
		}

	}
}
