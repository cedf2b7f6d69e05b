using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	public class Crease : RoofCrease
	{
		public virtual ISheetProfileData CurrentSheetProfileData { get; set; }

		/// <summary>The crease's hall purlins (none made until CreateHallPurlin is set).</summary>
		public virtual HallPurlins HallPurlins { get; set; } = new HallPurlins();

		/// <summary>The pitch in radians; a new crease starts at the 35 degrees that the program's new-project wizard gives a roof.</summary>
		public override double Pitch { get; set; } = 35 * Math.PI / 180;

		public override double Overhang { get; set; }

		/// <summary>
		/// The crease's frame in the model: origin at the start of its section's reference edge, x along
		/// the edge, z the normal of the roof plane that rises from the edge at the pitch (radians);
		/// the model frame (the identity) while the crease has no section.
		/// </summary>
		public virtual Matrix34 GetMatrix()
		{
			RoofSection section = ParentSection as RoofSection;
			if (section == null || section.ReferenceEdge == null)
				return new Matrix34();
			return Matrix34.RotationX(-Pitch) * Matrix34.FromTwoPoints(section.ReferenceEdge.p1, section.ReferenceEdge.p2);
		}

		/// <summary>The height of the crease's eaves line (the origin of its frame).</summary>
		public virtual double GetLevelZ()
		{
			return GetMatrix().Origin.z;
		}

		/// <summary>The templates of the tie pieces (collar beams) the crease's rafters carry.</summary>
		public virtual List<TiePiece> TiePieces { get; set; } = new List<TiePiece>();

		public virtual Guid BaseObjectReference { get; set; }

		/// <summary>The crease's battens (none made until CreateBattens is set).</summary>
		public virtual Battens Battens { get; set; } = new Battens();

		public override bool IsVerge { get; set; }

		public virtual bool WithDoubleRoof { get; set; }

		public virtual double DoubleRoofHeight { get; set; }

		public virtual double DoubleRoofDistance { get; set; }

		/// <summary>The plumb height of a layer <paramref name="thickness"/> thick, measured square to the crease's roof plane.</summary>
		public virtual double GetVertWood(double thickness)
		{
			return thickness / Math.Cos(Pitch);
		}

		public virtual EavesBoard EavesBoard { get; set; } = new EavesBoard();

		/// <summary>The fixed width of the crease (0: the width follows the roof).</summary>
		public virtual double FixWidth { get; set; }

		/// <summary>The width of the crease's section as last computed.</summary>
		public virtual double SectionWidth { get; set; }

		public virtual eCreaseTyp Typ { get; set; }

		// A new crease carries rafters.
		private readonly List<RoofComponentType> usedComponents = new List<RoofComponentType> { RoofComponentType.Rafter };

		/// <summary>Whether the crease's structure carries this kind of component.</summary>
		public virtual bool IsComponentUsed(RoofComponentType component)
		{
			return usedComponents.Contains(component);
		}

		public virtual void SetComponentUsed(RoofComponentType component, bool used)
		{
			usedComponents.Remove(component);
			if (used)
				usedComponents.Add(component);
		}

		/// <summary>The rafter axes of the crease's field, in the crease frame.</summary>
		public virtual RayXYZArray RafterAxisField { get; set; }

		public virtual List<TemplatePurlin> Purlins { get; set; }

		public virtual eCollarBeamPos CollarBeamOpt { get; set; }

		/// <summary>
		/// The width (or with heightDim the height) of the crease's timber of the kind: a collar beam's
		/// from the crease's first tie piece that has one, else the rafter's.
		/// </summary>
		public override double GetWoodDimension(RoofComponentType component, bool heightDim = false)
		{
			if (component == RoofComponentType.CollarBeam && TiePieces != null)
			{
				foreach (TiePiece tp in TiePieces)
				{
					if (tp.Width > 0.0 && tp.Height > 0.0)
						return heightDim ? tp.Height : tp.Width;
				}
			}
			return heightDim ? Rafter.Height : Rafter.Width;
		}


		/// <summary>The crease's sheet claddings (none made until their Create is set).</summary>
		public virtual TrapezProfileData TrapezCladding { get; set; } = new TrapezProfileData();

		public virtual CorrugatedSheetCladdingData CorrugatedSheetCladding { get; set; } = new CorrugatedSheetCladdingData();

		public virtual StandingSeamData StandingSeamCladding { get; set; } = new StandingSeamData();

		public Crease()
		{
		}

		/// <summary>A crease of the section.</summary>
		public Crease(Section data)
		{
			ParentSection = data;
		}

		/// <summary>Takes the crease values of <paramref name="crData"/> (none without one): pitch, overhang, projection, height, verge, rafters, eaves board, double roof, hall purlins and sheet claddings (copies of its own, the current one among them).</summary>
		public override void CopyValuesFrom(RoofCrease source)
		{
			base.CopyValuesFrom(source);
			Crease crData = source as Crease;
			if (crData == null)
				return;
			WithDoubleRoof = crData.WithDoubleRoof;
			DoubleRoofHeight = crData.DoubleRoofHeight;
			DoubleRoofDistance = crData.DoubleRoofDistance;
			EavesBoard.CopyValues(crData.EavesBoard);
			if (crData.HallPurlins != null && crData.HallPurlins != HallPurlins)
			{
				if (HallPurlins == null)
					HallPurlins = new HallPurlins(this);
				HallPurlins.CopyValues(crData.HallPurlins);
			}
			if (crData.TrapezCladding != null)
				TrapezCladding = (TrapezProfileData)crData.TrapezCladding.Clone();
			if (crData.CorrugatedSheetCladding != null)
				CorrugatedSheetCladding = (CorrugatedSheetCladdingData)crData.CorrugatedSheetCladding.Clone();
			if (crData.StandingSeamCladding != null)
				StandingSeamCladding = (StandingSeamData)crData.StandingSeamCladding.Clone();
			ISheetProfileData current = crData.CurrentSheetProfileData;
			CurrentSheetProfileData = current == null ? null
				: current == crData.TrapezCladding ? TrapezCladding
				: current == crData.CorrugatedSheetCladding ? CorrugatedSheetCladding
				: current == crData.StandingSeamCladding ? (ISheetProfileData)StandingSeamCladding
				: current;
		}

		/// <summary>Points the crease's purlin templates at this crease (those of a copied crease still point at its source).</summary>
		public virtual void OnReconstructReferences()
		{
			if (Purlins == null)
				return;
			foreach (TemplatePurlin purlin in Purlins)
				purlin.ParentCrease = this;
		}

		/// <summary>Takes the roof window into the crease's list of windows (once).</summary>
		public virtual void PlaceRoofWindow(BaseRoofWindow window)
		{
			if (RoofWindowList == null)
				RoofWindowList = new List<BaseOpening>();
			if (!RoofWindowList.Contains(window))
				RoofWindowList.Add(window);
		}

		/// <summary>The roof panels placed in the crease.</summary>
		public virtual List<BaseRoofPanel> RoofPanelList { get; set; }

		/// <summary>Takes the roof panel into the crease's list of panels (once).</summary>
		public virtual void PlaceRoofPanel(BaseRoofPanel panel1)
		{
			if (RoofPanelList == null)
				RoofPanelList = new List<BaseRoofPanel>();
			if (!RoofPanelList.Contains(panel1))
				RoofPanelList.Add(panel1);
		}

		public override double Height { get; set; }

		/// <summary>
		/// The height of the crease's cut point (where it begins on its section). The roof engine computes cut points;
		/// its stand-in computes none, so this is the crease's own height.
		/// </summary>
		public virtual double GetCutPointHeight
		{
			get { return Height; }
		}

		/// <summary>The surfaces the roof engine computed for the crease (those of <see cref="CreaseReference"/>).</summary>
		public override Poly3List GetSurfaces()
		{
			var surfaces = new Poly3List();
			if (CreaseReference != null && CreaseReference.Surfaces != null)
				foreach (CyRoofSurface surface in CreaseReference.Surfaces)
					surfaces.Add(surface);
			return surfaces;
		}

		public virtual CyRoofCreaseBase DoubleRoofCreaseReference { get; set; }

		public virtual CyRoofCreaseBase DoubleRoofCreaseReferenceBottom { get; set; }

		/// <summary>
		/// The normal of the saw plane that cuts the crease's rafters at the double roof's kink. Fitting that cut
		/// is the NC machining's work; this gives the least that lets the rafters be cut: a plumb cut, square to the
		/// rafters in plan (the crease frame's slope direction laid flat).
		/// </summary>
		public virtual Vector3 GetRafterDoubleRoofCut()
		{
			Vector3 up = GetMatrix().YAxis;
			Vector3 plan = new Vector3(up.x, up.y, 0.0);
			return plan.Length > 1e-12 ? plan.Normalized() : new Vector3(0.0, 1.0, 0.0);
		}

		public virtual double DoubleRoofCutProjection { get; set; }

		/// <summary>The roof engine's crease made from this data.</summary>
		public override CyRoofCreaseBase CreaseReference { get; set; }

		/// <summary>
		/// Moves the points of the surfaces' holes that would cut into a rafter (nearer a rafter axis
		/// <paramref name="ps"/> than half the rafter's width, seen from above) out to that rafter's
		/// nearer side, so an opening is framed beside the rafter, not through it. Holes and axes are in
		/// the same frame.
		/// </summary>
		public virtual void ReplacementHoleMoveCoordinatesNearRafters(Matrix34 mParent, Poly3List pol, RayXYZArray ps)
		{
			double half = 0.5 * Rafter.Width;
			foreach (Brivelin.CyMath.Geo3D.Poly3 poly in pol)
			{
				CyRoofSurface surface = poly as CyRoofSurface;
				if (surface == null || surface.Holes == null)
					continue;
				foreach (Brivelin.CyMath.Geo3D.Poly3 hole in surface.Holes)
				{
					foreach (Vector3 p in hole.Points)
					{
						foreach (RayXYZ ray in ps.Rays)
						{
							Vector3 side = new Vector3(-ray.Dir.y, ray.Dir.x, 0.0);
							if (side.Length < 1e-12)
								continue;
							side = Vector3.Normalize(side);
							double d = (p.x - ray.Org.x) * side.x + (p.y - ray.Org.y) * side.y;
							if (Math.Abs(d) >= half)
								continue;
							double shift = (d < 0.0 ? -half : half) - d;
							p.x += side.x * shift;
							p.y += side.y * shift;
						}
					}
				}
			}
		}

		/// <summary>The outline of the roof window from above, placed by the window and taken into the frame <paramref name="mParent"/>.</summary>
		public virtual Brivelin.CyMath.Geo3D.Poly3 GetReplacementPoly(object value, Matrix34 mParent, BaseRoofWindow bRW)
		{
			Brivelin.CyMath.Geo3D.Poly3 outline = new Brivelin.CyMath.Geo3D.Poly3(bRW.GetTopViewPoly());
			outline.Transform(bRW.Transformation.Matrix);
			outline.Transform(Matrix34.Invert(mParent));
			return outline;
		}

		/// <summary>Whether one of the rafter axes <paramref name="ps"/> runs through the hole <paramref name="csurPh"/>, seen from above.</summary>
		public virtual bool IsCrossedByRafterAxes(CyRoofSurface csurPh, RayXYZArray ps)
		{
			if (csurPh == null || ps == null)
				return false;
			Brivelin.CyMath.Geo2D.Poly2 hole = new Brivelin.CyMath.Geo2D.Poly2(csurPh, Util.AxisType.Z);
			for (int i = 0; i < ps.Count; i++)
			{
				RayXYZ ray = ps.Item(i);
				Vector3 end = ray.Org + ray.Dir;
				Brivelin.CyMath.Geo2D.Line2 axis = new Brivelin.CyMath.Geo2D.Line2(new Vector2(ray.Org.x, ray.Org.y), new Vector2(end.x, end.y));
				if (hole.IsPointInside(axis.p1) || hole.IsPointInside(axis.p2))
					return true;
				foreach (Brivelin.CyMath.Geo2D.Line2 edge in hole.GetEdges())
				{
					Brivelin.CyMath.Geo2D.IntersectionResult hit = axis.Intersection(edge);
					if (hit.IsIntersecting && hit.LambdaA >= 0.0 && hit.LambdaA <= 1.0 && hit.LambdaB >= 0.0 && hit.LambdaB <= 1.0)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The frame of the purlin's axis in its section's frame (x along the eaves, y inward, z up): its ground distance
		/// in from the eaves, at its support height or, placed by plumb distance, that far under the crease's roof plane.
		/// </summary>
		public static Matrix34 GetPurAxisMatrix(TemplatePurlin purlin, Crease data)
		{
			double y = purlin.GroundDist;
			double z = purlin.LocationType == ePurlinLocationType.PlumbDistance
				? data.Height + y * Math.Tan(data.Pitch) - purlin.PlumbDis
				: purlin.SuppHeight;
			return Matrix34.Translation(0.0, y, z);
		}

	}
}
