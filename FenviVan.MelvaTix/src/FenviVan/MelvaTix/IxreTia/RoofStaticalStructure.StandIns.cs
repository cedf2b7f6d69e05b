using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyAEC.Elements;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using System;
using System.Collections.Generic;
using ConstructionAxis = FenviVan.MelvaTix.Elements.Roof.AECRoofCreasePropertiesData.ConstructionAxis;

namespace FenviVan.MelvaTix.IxreTia
{
	// The members and nested types that the pieces of RoofStaticalStructure use and none of them holds.
	public partial class RoofStaticalStructure
	{
		/// <summary>The node of a tie piece trimmer set by hand, taken into the opening's frame and laid on its axis.</summary>
		private NcNode TiePieceTran(Matrix34 globalParentToChild, RayXYZ axis, NcNode bough)
		{
			return NodeInFrame(globalParentToChild, axis, bough);
		}

		/// <summary>
		/// A copy of a joint's existing node (name, type, parameters, attributes) with its frame in the model
		/// taken into the frame <paramref name="globalToLocal"/>, tagged with the axis as a new node is
		/// (CreateBeamNode); none without the node or the axis.
		/// </summary>
		private static NcNode NodeInFrame(Matrix34 globalToLocal, RayXYZ axis, NcNode bough)
		{
			if (bough == null || axis == null)
				return null;
			NcNode node = new NcNode(null);
			node.Copy(bough);
			node.Typ = bough.Typ;
			node.Attributes.AddRange(bough.Attributes);
			node.Matrix = bough.ComputeGlobalMatrix() * globalToLocal;
			node.Tag = axis;
			axis.Org.Tag = node;
			return node;
		}

		private static string hipAndValleyRafterName, hipRafterName, valleyRafterName;

		public class ForSettingRafter : ForSetting
		{
			// The entries, and for each pair entry its two opposite sections.
			private readonly List<ForSetting> entries = new List<ForSetting>();
			private readonly Dictionary<ForSetting, BaseRoofSection[]> pairs = new Dictionary<ForSetting, BaseRoofSection[]>();

			/// <summary>The entry already made for the two opposite sections (in either order), or null.</summary>
			public virtual RoofStaticalStructure.ForSetting IsExistObjWithSameSection(BaseRoofSection rs, BaseRoofSection ros)
			{
				foreach (KeyValuePair<ForSetting, BaseRoofSection[]> pair in pairs)
				{
					BaseRoofSection a = pair.Value[0], b = pair.Value[1];
					if ((a == rs && b == ros) || (a == ros && b == rs))
						return pair.Key;
				}
				return null;
			}

			/// <summary>An entry for the two opposite sections.</summary>
			public virtual void Add(BaseRoofSection rs, BaseRoofSection ros)
			{
				ForSetting entry = new ForSetting();
				entries.Add(entry);
				pairs[entry] = new[] { rs, ros };
			}

			public virtual void Add(RoofStaticalStructure.ForSettingSimple forSettingSimple)
			{
				entries.Add(forSettingSimple);
			}
		}

		public class AxisRayDistance
		{
			public virtual BeamRafter parentBeam { get; set; }

			public virtual BaseRoofCrease parentCrease { get; set; }

			public virtual NcNode ncNode { get; set; }
		}

		/// <summary>
		/// A field a tie piece spans: the rafters on its two sides, its base axis across the field and
		/// the plane along the field (its normal runs along the eaves).
		/// </summary>
		public class TrimmerFl
		{
			public virtual RayXYZArray mRafters1 { get; set; }

			/// <summary>
			/// The plane the tie piece's end meets on this side: the roof plane of the side's first rafter
			/// (its axis and the eaves direction), through the point where that rafter reaches the top
			/// height <paramref name="eh"/>, facing away from the field and tagged with the rafter's data;
			/// none without rafters or where the rafter does not rise.
			/// </summary>
			public virtual PlanePN GetPlane(RayXYZArray mRafters1, double eh, double ss, TiePiece tp)
			{
				if (mRafters1 == null || mRafters1.Count < 1 || mPlane == null)
					return null;
				RayXYZ rafter = mRafters1.Item(0);
				if (Math.Abs(rafter.Dir.z) < 1e-9)
					return null;
				Vector3 p = rafter.Org + rafter.Dir * ((eh - rafter.Org.z) / rafter.Dir.z);
				Vector3 n = Vector3.CrossProduct(rafter.Dir, mPlane.Normal);
				if (n.Length < 1e-12)
					return null;
				n = Vector3.Normalize(n);
				if (mBaseAxis != null && Vector3.DotProduct(n, p - (mBaseAxis.Org + mBaseAxis.Dir * 0.5)) < 0.0)
					n = n * -1.0;
				return new PlanePN(p, n, rafter.Tag);
			}

			public virtual RayXYZArray mRafters2 { get; set; }

			public virtual RayXYZ mBaseAxis { get; set; }

			public virtual PlanePN mPlane { get; set; }

			/// <summary>
			/// The plane a side without rafters ends the tie piece at: square to the field's base axis
			/// through its start (<paramref name="boolean"/>) or its end, at the top height
			/// <paramref name="eh"/>, facing out of the field; none without a base axis.
			/// </summary>
			public virtual PlanePN GetPlane(bool boolean, double eh, double ss, double value)
			{
				if (mBaseAxis == null || mBaseAxis.Dir.Length < 1e-12)
					return null;
				Vector3 dir = Vector3.Normalize(mBaseAxis.Dir);
				Vector3 p = boolean ? new Vector3(mBaseAxis.Org) : mBaseAxis.Org + mBaseAxis.Dir;
				p.z = eh;
				return new PlanePN(p, boolean ? dir * -1.0 : dir);
			}
		}

		public class DataPair : RafterOrthoPair
		{
			/// <summary>
			/// The outlines of the chimney openings in the two sections' surfaces, which the tie pieces
			/// are clipped at: the holes the roof cut for chimneys (BaseRoofShape.CutChimneyHole records
			/// them in the section, tagged with a ReplacementOpening) on a crease of either section.
			/// </summary>
			public virtual Poly3List GetChimneyReplacementHoles()
			{
				Poly3List holes = new Poly3List();
				foreach (BaseRoofSection section in new[] { mSec1, mSec2 })
				{
					if (section == null || section.HoleSurfaces == null)
						continue;
					foreach (Poly3 hole in section.HoleSurfaces)
					{
						ReplacementOpening opening = hole.Tag as ReplacementOpening;
						if (opening != null && opening.Chimney != null && opening.ParentCreaseElement != null
							&& opening.ParentCreaseElement.ParentSectionElement == section && !holes.Contains(hole))
							holes.Add(hole);
					}
				}
				return holes;
			}

			/// <summary>
			/// The crease pairs tie pieces span: each crease of the first section that has tie piece
			/// templates with each crease of the facing section.
			/// </summary>
			public virtual RoofStaticalStructure.RafterPairList CreateRafterPairs()
			{
				RoofStaticalStructure.RafterPairList pairs = new RoofStaticalStructure.RafterPairList();
				foreach (BaseRoofCrease crease1 in mSec1.FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape)))
				{
					RafterOrthoPair pair = new RafterOrthoPair { mSec1 = mSec1, mSec2 = mSec2, mCrease1 = crease1 };
					if (pair.GetTiePieceTemplates().Count < 1)
						continue;
					foreach (BaseRoofCrease crease2 in mSec2.FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape)))
						pairs.Add(new RafterOrthoPair { mSec1 = mSec1, mSec2 = mSec2, mCrease1 = crease1, mCrease2 = crease2 });
				}
				return pairs;
			}
		}

		public class ForSetting
		{
		}

		public class ForSettingDormer : ForSetting
		{
			public virtual BaseRoofSection mSec2 { get; set; }

			/// <summary>The further sections the dormer's entry takes in.</summary>
			public readonly List<BaseRoofSection> mExtSections = new List<BaseRoofSection>();

			public virtual void AddExtSection(BaseRoofSection rs)
			{
				if (!mExtSections.Contains(rs))
					mExtSections.Add(rs);
			}
		}

		/// <summary>An entry of a section without an opposite one.</summary>
		public class ForSettingSimple : ForSetting
		{
			public BaseRoofSection mSec;

			public ForSettingSimple()
			{
			}

			public ForSettingSimple(BaseRoofSection rs)
			{
				mSec = rs;
			}
		}

		/// <summary>A tie piece axis' template and the planes its ends are cut at.</summary>
		public class TiePieceAttachInf
		{
			public TiePiece mTiePiece;

			public PlanePN mPlane1;

			public PlanePN mPlane2;

			public TiePieceAttachInf()
			{
			}

			public TiePieceAttachInf(TiePiece tp, PlanePN pn1, PlanePN pn2)
			{
				mTiePiece = tp;
				mPlane1 = pn1;
				mPlane2 = pn2;
			}

			public virtual RoofStaticalStructure.TiePieceAttachInf neighBour { get; set; }
		}

		/// <summary>The data a tie piece's axis carries: what it is built from and where it ends (RoofTiePiecesData with the tie it rebuilds).</summary>
		public class TiePieceAxData : RoofTiePiecesData
		{
			public virtual BeamTiePiece parentTiePice { get; set; }

			public virtual bool IsClipped { get; set; }

			/// <summary>Whether the tie's drillings into the rafters were placed (once for a tie and its neighbour).</summary>
			public virtual bool drillRafterPlaced { get; set; }

			/// <summary>The tie's partner on the other side, drilled with it.</summary>
			public virtual TiePieceAxData neighBour { get; set; }

			/// <summary>A copy with its own cut planes (the clipping sets them anew), for the same tie.</summary>
			public override RoofStaticalStructure.RoofTiePiecesData CloneSpecial()
			{
				return new TiePieceAxData { tiePieceTemplate = tiePieceTemplate, cutInfo = cutInfo == null ? null : cutInfo.Clone(), parentTiePice = parentTiePice, IsClipped = IsClipped };
			}
		}

		public class CutPlaneData
		{
			public virtual BaseNcBeam parentBeam { get; set; }

			public virtual BaseRoofCrease parentCrease { get; set; }
		}

		public interface ITrimmerJointAxData
		{
			BaseRoofCrease parentCrease { get; set; }
		}

		public class JointTag : JointTagBase
		{
			public virtual BeamTrimmerJoint existTrimmerEle { get; set; }

			public virtual AECElement ParentAECElement { get; set; }

			public virtual NcNode ncNode { get; set; }

			public virtual eTrimmerLocation location { get; set; }

			/// <summary>The roof surface the opening lies in.</summary>
			public virtual CyRoofSurface roofSurface { get; set; }

			public JointTag()
			{
			}

			/// <summary>The tag of the trimmer at that side of the opening in the surface.</summary>
			public JointTag(eTrimmerLocation top, CyRoofSurface cyRoofSurface)
			{
				location = top;
				roofSurface = cyRoofSurface;
			}
		}

		public class ChimneyTag
		{
			public virtual AECElement chimney { get; set; }
		}

		public class JointCrossRef
		{
			public JointCrossRef()
			{
			}

			/// <summary>The cross references of the edges the joint's axis begins and ends on.</summary>
			public JointCrossRef(CyRoofEdge edgeOnBegin, CyRoofEdge edgeOnEnd)
			{
				mEdgeOnBegin = edgeOnBegin;
				mEdgeOnEnd = edgeOnEnd;
			}

			public virtual CyRoofEdge mEdgeOnBegin { get; set; }

			public virtual CyRoofEdge mEdgeOnEnd { get; set; }
		}

		public class JointTagBase
		{
			public virtual RoofStaticalStructure.JointCrossRef axisEdgeRefs { get; set; }
		}

		public class RoofAxisProps
		{
			public virtual RayXYZ jointedAxisBegin { get; set; }

			public virtual RayXYZ jointedAxisEnd { get; set; }

			public virtual BaseNcBeam nodeElementRef { get; set; }

			public virtual RoofStaticalStructure.CreasePairConnInfo tag { get; set; }

			public virtual TemplatePurlin purlin { get; set; }
		}

		public class CreasePairConnInfo
		{
			public virtual CyRoofEdge mEdgeOnBegin { get; set; }

			public virtual CyRoofEdge mEdgeOnEnd { get; set; }

			public CreasePairConnInfo()
			{
			}

			public CreasePairConnInfo(CyRoofEdge pLeftEdge, CyRoofEdge pRightEdge)
			{
				mEdgeOnBegin = pLeftEdge;
				mEdgeOnEnd = pRightEdge;
			}

			/// <summary>The axis a component is built on (its bough's ray) and the edges that axis begins and ends on.</summary>
			public static bool FromNode(NcNode compo, out RayXYZ axis, out RoofStaticalStructure.CreasePairConnInfo edgeRefs)
			{
				axis = compo == null ? null : compo.Tag as RayXYZ;
				edgeRefs = FromAxis(axis);
				return edgeRefs != null;
			}

			/// <summary>The edges a rafter's axis begins and ends on (from the axis' data), or null.</summary>
			public static RoofStaticalStructure.CreasePairConnInfo FromAxis(RayXYZ rafterRay)
			{
				RoofStaticalStructure.RafterAxisProps props = rafterRay == null ? null : rafterRay.Tag as RoofStaticalStructure.RafterAxisProps;
				return props == null ? null : props.axisEdgeRefs;
			}
		}

		public class RafterAxisProps
		{
			public virtual BeamRafter parentBeam { get; set; }

			public virtual Matrix34 beamMat { get; set; }

			public virtual NcNode ncNode { get; set; }

			public virtual CyRoofSurface parentSurface { get; set; }

			public virtual RoofStaticalStructure.CreasePairConnInfo axisEdgeRefs { get; set; }

			/// <summary>Whether the rafter was cut on a hip / on a valley edge.</summary>
			public virtual bool isCutedOnHipEdge { get; set; }

			public virtual bool isCutedOnValleyEdge { get; set; }
		}

		public class CncSaws
		{
			public class ParaBaseSaw
			{
				public virtual Vector3 locPt { get; set; }

				public virtual int RL { get; set; }
			}

			// Placing a saw cut on the node is the NC machining's work; no caller reads the result, so this places none.
			public static object CNC_PlaceSaw(NcNode ncNode, Vector3 sawPoint, PlanePN sawPlane, PlanePN sawPlane2, double projection, bool boolean)
			{
				return null;
			}

			// NC machining: the saw cut at a valley, hip or ridge is the timber engine's; the stand-in places none.
			public static void CNC_PlaceSawValleyHipRidge(NcNode rafterNode, Vector3 org, PlanePN p_Y_Z, object value)
			{
			}

			public enum eVCutTyp
			{
				None
			}
		}

		public class RoofSectionBoundariesData
		{
			public virtual BaseChimney chimney { get; set; }

			public virtual BaseRoofCrease crease { get; set; }
		}

		/// <summary>The data of a tie piece trimmer's axis: its side of the opening, crease, chimney, the joint it renews and the tie piece layer.</summary>
		public class CrossingFlags : ITrimmerJointAxData
		{
			public CrossingFlags()
			{
			}

			public CrossingFlags(eTrimmerLocation top, BaseRoofCrease crease, BaseChimney chimney, BeamTrimmerJoint jTop, int tiePieceIndex)
			{
				location = top;
				parentCrease = crease;
				this.chimney = chimney;
				existTrimmerEle = jTop;
				this.tiePieceIndex = tiePieceIndex;
			}

			public virtual NcNode ncNode { get; set; }

			public virtual eTrimmerLocation location { get; set; }

			public virtual BaseRoofCrease parentCrease { get; set; }

			public virtual BaseChimney chimney { get; set; }

			public virtual BeamTrimmerJoint existTrimmerEle { get; set; }

			public virtual int tiePieceIndex { get; set; }
		}

		public class TiePieceCollection : List<TiePiece>
		{
		}

		/// <summary>A tie piece's axis data: its template and the planes its ends are cut at.</summary>
		public class RoofTiePiecesData
		{
			public virtual TiePiece tiePieceTemplate { get; set; }

			/// <summary>A copy with its own cut planes (the clipping sets them anew).</summary>
			public virtual RoofStaticalStructure.RoofTiePiecesData CloneSpecial()
			{
				return new RoofTiePiecesData { tiePieceTemplate = tiePieceTemplate, cutInfo = cutInfo == null ? null : cutInfo.Clone() };
			}

			public virtual TiePieceCutInfo cutInfo { get; set; }
		}

		/// <summary>The planes a tie piece's ends are cut at (tagged with the rafter they meet) and the outline edges that clipped them.</summary>
		public class TiePieceCutInfo
		{
			public virtual PlanePN mPlane1 { get; set; }

			public virtual PlanePN mPlane2 { get; set; }

			public virtual Brivelin.CyMath.Geo2D.Line2 mClippObj1 { get; set; }

			public virtual Brivelin.CyMath.Geo2D.Line2 mClippObj2 { get; set; }

			public virtual TiePieceCutInfo Clone()
			{
				return new TiePieceCutInfo { mPlane1 = ClonePlane(mPlane1), mPlane2 = ClonePlane(mPlane2), mClippObj1 = mClippObj1, mClippObj2 = mClippObj2 };
			}

			private static PlanePN ClonePlane(PlanePN plane)
			{
				return plane == null ? null : new PlanePN(plane.Point, plane.Normal, plane.Tag);
			}
		}

		public class RafterPairList : List<RafterOrthoPair>
		{
		}

		public class RafterOrthoPair : CreaseData
		{
			public BaseObjectCollList mExtSections = new BaseObjectCollList();

			public BaseRoofSection mSec1;

			public BaseRoofSection mSec2;

		}

		/// <summary>Two creases facing each other across the roof (the first holds the tie piece templates).</summary>
		public class CreaseData
		{
			public BaseRoofCrease mCrease1;

			public BaseRoofCrease mCrease2;

			/// <summary>The tie pieces the first crease asks for.</summary>
			public virtual List<TiePiece> GetTiePieceTemplates()
			{
				List<TiePiece> templates = new List<TiePiece>();
				if (mCrease1 == null || mCrease1.CreaseProperties.Data.TiePieces == null)
					return templates;
				foreach (TiePiece tp in mCrease1.CreaseProperties.Data.TiePieces)
				{
					if (tp.Create)
						templates.Add(tp);
				}
				return templates;
			}
		}

		/// <summary>
		/// Links the hips, valleys and valley boards already in the roof to the roof edges they run
		/// along (those it keeps go to chimneysChanged) and leaves in axisExistRays the hip and valley
		/// edges (types 6, 7, 8) and in axisNewRays the valley board edges (types 8, 9) that still
		/// lack a beam.
		/// </summary>
		public virtual void CreateParalRidges(CyProgressDialog progressDialog, BaseObjectCollList chimneysChanged, RayXYZArray axisExistRays, RayXYZArray axisNewRays)
		{
			RefreshBeamReferences(progressDialog, chimneysChanged, axisExistRays, axisNewRays);
		}

		/// <summary>Links the beams just created to their roof edges and sets their nodes there.</summary>
		public virtual void CreateParalRidges(CyProgressDialog progressDialog, BaseObjectCollList newCreatedAreaList)
		{
			RefreshBeamReferences(progressDialog, newCreatedAreaList);
		}

		// NC machining: cutting the second crease's rafters is the timber engine's; the stand-in cuts none.
		public virtual void CutRafters(DynamicJointRoofStructure scnd)
		{
		}

		/// <summary>
		/// Cuts the rafter rays <paramref name="ps"/> at the opening <paramref name="i"/> (its outline from
		/// above, po2[i]): a ray running through it is replaced by its pieces outside; the rays so cut
		/// are kept in <paramref name="psv"/> where given. True when a ray was cut.
		/// </summary>
		public virtual bool CutRafterRaysAtOpenings(BaseRoofCrease bR, RayXYZArray ps, int i, Poly3List pol2, Poly2List po2, Poly2List po1, RayXYZArray r1, BaseObjectCollList bLi, RayXYZArray psv)
		{
			Brivelin.CyMath.Geo2D.Poly2 hole = po2[i];
			bool cut = false;
			foreach (RayXYZ ray in new List<RayXYZ>(ps.Rays))
			{
				List<double> cuts = new List<double> { 0.0, 1.0 };
				Brivelin.CyMath.Geo2D.Line2 axis = new Brivelin.CyMath.Geo2D.Line2(new Vector2(ray.Org.x, ray.Org.y), new Vector2(ray.End.x, ray.End.y));
				foreach (Brivelin.CyMath.Geo2D.Line2 edge in hole.GetEdges())
				{
					Brivelin.CyMath.Geo2D.IntersectionResult hit = axis.Intersection(edge);
					if (hit.IsIntersecting && hit.LambdaA > 0.0 && hit.LambdaA < 1.0 && hit.LambdaB >= 0.0 && hit.LambdaB <= 1.0)
						cuts.Add(hit.LambdaA);
				}
				cuts.Sort();
				RayXYZArray pieces = new RayXYZArray();
				bool inside = false;
				for (int k = 1; k < cuts.Count; k++)
				{
					if (cuts[k] - cuts[k - 1] < 1e-9)
						continue;
					Vector3 mid = ray.Org + ray.Dir * (0.5 * (cuts[k - 1] + cuts[k]));
					if (hole.IsPointInside(new Vector2(mid.x, mid.y)))
						inside = true;
					else
						pieces.Add(new RayXYZ(true, ray.Org + ray.Dir * cuts[k - 1], ray.Org + ray.Dir * cuts[k], ray.Tag));
				}
				if (!inside)
					continue;
				cut = true;
				ps.Rays.Remove(ray);
				ps.AddRange(pieces);
				if (psv != null)
					psv.Add(ray);
			}
			return cut;
		}

		// NC machining: cutting the rafters at the double roof's tie piece is the timber engine's; the stand-in cuts none.
		public virtual void CutRafters(BaseTiePiece td)
		{
		}

		/// <summary>
		/// The production rays of the beams an area laid out: one ray along each beam's axis (its node's
		/// frame, its length), tagged with the beam and its node; these become the area's rafters. A beam
		/// whose axis already carries a rafter standing in the crease (one kept there, e.g. a manual
		/// rafter) rests on that one as a double support: its ray goes to doubleSuppRays instead, for
		/// InsertIntoRoof. Beams without a node or length give no ray.
		/// </summary>
		public virtual RayXYZArray SplitSuppRays(BaseRoofCrease roofCrease, BaseObjectCollList container, object value, object value2, RayXYZArray doubleSuppRays)
		{
			RayXYZArray standing = new RayXYZArray();
			foreach (BeamRafter rafter in roofCrease.FindChildren(typeof(BeamRafter), true))
			{
				RayXYZ axis = RafterAxis(rafter);
				if (axis != null)
					standing.Add(axis);
			}

			RayXYZArray rays = new RayXYZArray();
			double lambda = 0.0;
			foreach (BaseObject obj in container)
			{
				RayXYZ ray = RafterAxis(obj as BaseNcBeam);
				if (ray == null)
					continue;
				bool doubleSupp = false;
				foreach (RayXYZ s in standing.Rays)
				{
					if (RayXYZ.LineAboutLine(ray, s, 0.001, ref lambda))
					{
						doubleSupp = true;
						break;
					}
				}
				if (doubleSupp && doubleSuppRays != null)
					doubleSuppRays.Add(ray);
				else
					rays.Add(ray);
			}
			return rays;
		}

		/// <summary>The axis of a beam from its node and length, tagged with its production support; null without them.</summary>
		private static RayXYZ RafterAxis(BaseNcBeam beam)
		{
			NcNode node = beam == null ? null : beam.Bough as NcNode;
			if (node == null || beam.BeamProperties == null || beam.BeamProperties.Length < 1e-6)
				return null;
			Matrix34 m = node.ComputeGlobalMatrix();
			RafterProductionSupport support = new RafterProductionSupport { parentBeam = beam, ncNode = node };
			return new RayXYZ(true, m.Origin, m.MultPointX(beam.BeamProperties.Length), support);
		}

		/// <summary>
		/// Hangs the rafters of the double-supported rays into the roof: each ray's beam goes to the
		/// area of the crease's surface that the standing rafter on its axis belongs to (the crease itself
		/// where that rafter hangs there), on its own node; the new rafters are collected in
		/// restAreaChildren and the rays keep pointing at them.
		/// </summary>
		public virtual void InsertIntoRoof(BaseRoofCrease roofCrease, RayXYZArray doubleSuppRays, BaseObjectCollList restAreaChildren)
		{
			double lambda = 0.0;
			foreach (RayXYZ ray in doubleSuppRays.Rays)
			{
				RafterProductionSupport supp = ray.Tag as RafterProductionSupport;
				if (supp == null)
					continue;
				AECElement parent = roofCrease;
				foreach (BeamRafter rafter in roofCrease.FindChildren(typeof(BeamRafter), true))
				{
					RayXYZ axis = RafterAxis(rafter);
					if (axis != null && RayXYZ.LineAboutLine(ray, axis, 0.001, ref lambda))
					{
						parent = rafter.Parent as AECElement ?? roofCrease;
						break;
					}
				}
				BeamRafter newBeam = roofCrease.CreateRafter(roof.Document, new BaseNcBeamProperties(supp.parentBeam.BeamProperties, supp.ncNode));
				parent.AddChildElement(newBeam, false);
				restAreaChildren.Add(newBeam);
				supp.ncNode = newBeam.Bough;
				supp.parentBeam = newBeam;
			}
		}

		/// <summary>
		/// The production rays of the crease's rafter axes: one copy of each axis (the axis field itself
		/// stays as it is when the copies are clipped at the surfaces); no axes give no rays.
		/// </summary>
		public virtual RayXYZArray CreateRafterProduceAsRaysList(BaseRoofCrease roofCrease, RayXYZArray roofAxisList)
		{
			RayXYZArray rays = new RayXYZArray();
			if (roofAxisList == null)
				return rays;
			foreach (RayXYZ axis in roofAxisList.Rays)
				rays.Add(new RayXYZ(false, new Vector3(axis.Org), new Vector3(axis.Dir), axis.Tag));
			return rays;
		}

		/// <summary>
		/// Builds a hip or valley on each edge of axisExistRays and a valley board on each edge of
		/// axisNewRays (the edges that lack one); the new beams are collected in newCreatedAreaList.
		/// </summary>
		public virtual void ConvertIdenticBorderRays2Area(RayXYZArray axisExistRays, RayXYZArray axisNewRays, BaseObjectCollList newCreatedAreaList)
		{
			RebuildBeams(axisExistRays, axisNewRays, newCreatedAreaList);
		}

		/// <summary>Constructs the roof's own elements that are neither sections nor dormers (its windows, panels ...), which the structure's openings rest on, before the sections and dormers are.</summary>
		public virtual void Constrct_All_NotConstructed()
		{
			foreach (AECElement child in roof.FindChildren(typeof(AECElement), false))
			{
				if (!(child is BaseRoofSection) && !(child is BaseDormerShape))
					child.ConstructSolidGeometry();
			}
		}

		// Timber engine: framing the dormers' openings in the roof's rafters is the timber engine's; the stand-in frames none (the dormers' own rafters are laid with the other creases').
		public virtual void CreateRoofStructureDormers()
		{
		}

		// NC machining: fitting the timbers where they meet is the timber engine's; the stand-in fits none.
		public virtual void CreateCriticalTimberSimple()
		{
		}

		// NC machining: the joints between the roof's timbers are the timber engine's; the stand-in makes none.
		public virtual void DP()
		{
		}

		/// <summary>A valley board set on a new node keeps the line of the roof edge it runs along.</summary>
		public virtual void RefreshedBeamValleyBoard(CyRoofEdge rfe, BeamValleyBoard b)
		{
			b.EdgeCoords = new Line3(new Vector3(rfe), new Vector3(rfe.P2));
		}

		/// <summary>A hip or valley rafter set on a new node keeps the line of the roof edge it runs along.</summary>
		public virtual void RefreshedBeamAngleValley(CyRoofEdge rfe, BeamAngleValley b)
		{
			b.EdgeCoords = new Line3(new Vector3(rfe), new Vector3(rfe.P2));
			b.roofEdgeReference = rfe;
		}

		/// <summary>The creases of the roof that ask for tie pieces.</summary>
		public static BaseObjectCollList FindTiePieceCreases(BaseRoofShape baseRoofShape, object value)
		{
			BaseObjectCollList creases = new BaseObjectCollList();
			foreach (BaseRoofCrease crease in baseRoofShape.FindChildren(typeof(BaseRoofCrease), true))
			{
				if (new CreaseData { mCrease1 = crease }.GetTiePieceTemplates().Count > 0)
					creases.Add(crease);
			}
			return creases;
		}

		/// <summary>
		/// Lays the purlins of every section (not those in dormers): the inferior, crease and ridge
		/// purlins its creases ask for, cut to the roof surfaces and joined to one another where they
		/// meet; each becomes a purlin of its crease on the axis found.
		/// </summary>
		public virtual void ComputeRafters(CyProgressDialog progressDialog)
		{
			foreach (BaseRoofSection section in roof.FindChildren(typeof(BaseRoofSection), true, typeof(BaseDormerShape)))
			{
				RayXYZArray purlinRays = new RayXYZArray();
				if (!BuildJackRafters(section, ref purlinRays))
					continue;
				// BuildJackRafters hands back the cut purlins; the ridge purlins stay on their creases' lists.
				foreach (BaseRoofCrease crease in section.FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape)))
				{
					if (crease.yt == null)
						continue;
					foreach (RayXYZ ray in crease.yt.Rays)
					{
						ConstructionAxis axis = ray.Tag as ConstructionAxis;
						if (axis != null && axis.typ == 3)
							purlinRays.Add(ray);
					}
				}
				JoinPurlins(purlinRays);
				foreach (RayXYZ ray in purlinRays.Rays)
				{
					ConstructionAxis axis = ray.Tag as ConstructionAxis;
					BaseRoofCrease crease = axis == null ? null : axis.crease;
					if (crease == null || ray.Dir.Length < 1e-6)
						continue;
					// The purlin keeps the turn of its frame; its start follows the cut axis.
					Matrix34 frame = axis.AxisMatrix * Matrix34.Translation(ray.Org - axis.AxisMatrix.Origin);
					BaseNcBeamProperties props = new BaseNcBeamProperties(typeof(BeamPurlin), eNcBeamTypes.FreeTimber, true);
					props.Width = axis.purlin.Size.x;
					props.Height = axis.purlin.Size.y;
					crease.AddChildElement(new BeamPurlin(roof.Document, frame, ray.Dir.Length, props), false);
				}
			}
		}

		// NC machining: the joints between the roof's timbers are the timber engine's; the stand-in makes none.
		public virtual void CreateTimberJoints()
		{
		}

		/// <summary>Takes the rafters out of the roof (those whose geometry was set by hand stay), for them to be laid anew.</summary>
		public virtual void ClearRafters()
		{
			foreach (BeamRafter rafter in roof.FindChildren(typeof(BeamRafter), true))
			{
				AECElement parent = rafter.Parent as AECElement;
				if (parent != null && !rafter.IsManuel(FenviVan.MelvaTix.Elements.Common.ComponentManuelFlags.geometrical))
					parent.RemoveChildElement(rafter, false);
			}
		}

		// NC machining: cutting the crease's rafters at the trimmers is the timber engine's; the stand-in cuts none.
		public virtual void CutRaftersAtTrimmers(BaseRoofCrease bc, RayXYZArray trimmerAxis)
		{
		}

		/// <summary>
		/// A hip or valley rafter on the roof edge (its frame from CreateAngleValleyFrame); its node
		/// becomes the edge's component and its neighbour edge's, so the shared edge gets one rafter.
		/// </summary>
		public virtual AECElement CreateAngleValley(BeamAngleProperties angleProps, BeamValleyProperties gratProps, BaseRoofSurface rfs, CyRoofEdge rfe, CyRoofEdgeInfo rfeInfo)
		{
			BeamAngleValley beam = CreateAngleValleyFrame(angleProps, gratProps, rfs, rfe, rfeInfo);
			NcNode node = beam.Bough;
			if (node != null)
			{
				rfeInfo.NcComponent = node;
				if (rfeInfo.NeighbourEdge != null && rfeInfo.NeighbourEdge.Info != null)
					rfeInfo.NeighbourEdge.Info.NcComponent = node;
			}
			return beam;
		}

		/// <summary>
		/// Cuts the rafter nodes that begin or end on the edge at the plane (and the second plane where
		/// given), both raised by <paramref name="offset"/> as the nodes are; the saw stands ten units
		/// beyond the rafter's end, as CutRaftersAtEdge places it.
		/// </summary>
		public virtual void CutRafterNodesAtPlane(CyRoofEdge rayEdge, NcBaseObjCollection ncNodes, PlanePN section, PlanePN section2, double projection, double offset)
		{
			foreach (NcNode ncNode in ncNodes)
			{
				RayXYZ ray;
				CreasePairConnInfo axis;
				if (!CreasePairConnInfo.FromNode(ncNode, out ray, out axis))
					continue;
				Vector3 dir = Vector3.Normalize(ray.Dir);
				Vector3 sawPoint;
				if (rayEdge == axis.mEdgeOnBegin)
					sawPoint = ray.Org - dir * 10.0;
				else if (rayEdge == axis.mEdgeOnEnd)
					sawPoint = ray.Org + ray.Dir + dir * 10.0;
				else
					continue;
				sawPoint.z += offset;
				CncSaws.CNC_PlaceSaw(ncNode, sawPoint, RaisedPlane(section, offset), RaisedPlane(section2, offset), projection, false);
			}
		}

		/// <summary>A copy of the plane raised by dz; none for none.</summary>
		private static PlanePN RaisedPlane(PlanePN plane, double dz)
		{
			if (plane == null)
				return null;
			PlanePN raised = new PlanePN(new Vector3(plane.Point), plane.Normal, plane.Tag);
			raised.Point.z += dz;
			return raised;
		}

		/// <summary>The exact ridge cut: the rafters end plumb in the upright plane through the ridge edge, without projection.</summary>
		public virtual void CutRafterNodesAtExactRidge(Crease prevCrease, CyRoofEdge rayEdge, NcBaseObjCollection ncNodes, double offset)
		{
			Vector3 edgeVector = new Vector3(rayEdge.P2 - rayEdge);
			CutRafterNodesAtPlane(rayEdge, ncNodes, new PlanePN(new Vector3(rayEdge), Vector3.Normalize(new Vector3(-edgeVector.y, edgeVector.x, 0.0))), null, 0.0, offset);
		}

		/// <summary>The node of the beam (hip, valley, valley board) that runs along the edge, or null.</summary>
		public virtual NcNode GetEdgeBeamNode(CyRoofEdge rayEdge)
		{
			return rayEdge.Info == null ? null : rayEdge.Info.NcComponent;
		}

		/// <summary>The ray of the list that is the same as <paramref name="ray"/> (same start and end), or null.</summary>
		public virtual RayXYZ FindSameRay(RayXYZ ray, RayXYZArray welt)
		{
			return FindSameRay(ray, welt, false, 1e-9);
		}

		/// <summary>
		/// The ray of the list whose start and end lie within <paramref name="tolerance"/> of those of
		/// <paramref name="ray"/> (with <paramref name="bothDirections"/>, also the other way round), or null.
		/// </summary>
		public virtual RayXYZ FindSameRay(RayXYZ ray, RayXYZArray schnittStrahlen, bool bothDirections, double tolerance)
		{
			foreach (RayXYZ r in schnittStrahlen.Rays)
			{
				if (r.Org.GetDistanceTo(ray.Org) <= tolerance && r.End.GetDistanceTo(ray.End) <= tolerance)
					return r;
				if (bothDirections && r.Org.GetDistanceTo(ray.End) <= tolerance && r.End.GetDistanceTo(ray.Org) <= tolerance)
					return r;
			}
			return null;
		}

		/// <summary>
		/// Gives each rafter ray its node: a beam node along the ray with its rafter's section, typed a
		/// rafter and tagged with the ray; rays without their rafter's data get none.
		/// </summary>
		public virtual void CreateRafterNodes(BaseRoofCrease roofPart, RayXYZArray rays)
		{
			foreach (RayXYZ ray in rays.Rays)
			{
				RafterAxisProps tag = ray.Tag as RafterAxisProps;
				if (tag == null || tag.parentBeam == null || ray.Dir.Length < 1e-6)
					continue;
				BaseNcBeamProperties props = tag.parentBeam.BeamProperties;
				Matrix34 frame = tag.parentBeam.GetMatrixFromAxis(ray.Org, ray.End);
				NcNode node = new NcTree().Root.CreateBeamNode(true, tag.parentBeam.Bough == null ? null : tag.parentBeam.Bough.Name, frame, eAxisPosture.Above, ray.Dir.Length, props.Width, props.Height, 1);
				if (node == null)
					continue;
				node.Typ = 10006;
				node.Tag = ray;
				tag.beamMat = frame;
				tag.ncNode = node;
			}
		}

		/// <summary>The rafters of a curved crease: bending them along the curve is the timber engine's; the stand-in lays them straight as CreateRafterNodes does.</summary>
		public virtual void CreateCurvedRafterNodes(BaseRoofCrease roofPart, RayXYZArray rays)
		{
			CreateRafterNodes(roofPart, rays);
		}

		/// <summary>
		/// The axes of the rafters of both lists (their node's frame, their length), each tagged with its
		/// beam, node and the crease; they are added to rs, which is handed back.
		/// </summary>
		public virtual RayXYZArray ComputeRafterRays(BaseRoofCrease rc, BaseObjectCollList bojc, BaseObjectCollList borjc, RayXYZArray rs)
		{
			foreach (BaseObjectCollList list in new[] { bojc, borjc })
			{
				foreach (BaseObject obj in list)
				{
					BeamRafter beam = obj as BeamRafter;
					RayXYZ axis = RafterAxis(beam);
					if (axis != null)
						rs.Add(new RayXYZ(false, axis.Org, axis.Dir, new AxisRayDistance { parentBeam = beam, parentCrease = rc, ncNode = beam.Bough }));
				}
			}
			return rs;
		}

		/// <summary>
		/// The plumb height over the crease's roof plane (the xy plane of <paramref name="normalTransform"/>)
		/// of the axis of a timber of that width lying on it: half the width square to the plane.
		/// </summary>
		public virtual double GetAxisHeight(double width, Matrix34 normalTransform, RayXYZ ri)
		{
			Vector3 n = Vector3.Normalize(normalTransform.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0)));
			return Math.Abs(n.z) < 1e-9 ? 0.0 : 0.5 * width / Math.Abs(n.z);
		}

		/// <summary>The axis of the list that is the same as <paramref name="r"/>, or null.</summary>
		public virtual RayXYZ FindAxis(RayXYZ r, RayXYZArray filtered)
		{
			return FindSameRay(r, filtered);
		}

		/// <summary>
		/// The rafter axes over the surfaces: each ray (a start and a direction) is run across the
		/// surface and cut to the pieces over it (with <paramref name="cutRafters"/>, also outside its
		/// holes), each tagged with its ray's tag.
		/// </summary>
		public virtual RayXYZArray ClipRafterRays(BaseRoofCrease rcDes, RayXYZArray rd, object value, Poly3List l, bool cutRafters)
		{
			RayXYZArray res = new RayXYZArray();
			foreach (Poly3 poly in l)
			{
				CyRoofSurface surface = poly as CyRoofSurface;
				if (surface == null)
					continue;
				BBox3 box = surface.GetBBox();
				double reach = 2.0 * (box.max - box.min).Length;
				RayXYZArray rays = new RayXYZArray();
				foreach (RayXYZ r in rd.Rays)
				{
					if (r.Dir.Length > 1e-12)
						rays.Add(new RayXYZ(false, new Vector3(r.Org), Vector3.Normalize(r.Dir) * reach, r.Tag));
				}
				res.AddRange(GeoTools.AxisClipping.ClippAxisList(rays, surface, cutRafters ? surface.Holes : null));
			}
			return res;
		}

		/// <summary>The axes of the tie pieces (their node's frame and length), each tagged with its tie piece.</summary>
		public virtual RayXYZArray TiePieces2RayList(BaseObjectCollList existTieList)
		{
			RayXYZArray axes = new RayXYZArray();
			foreach (BaseObject obj in existTieList)
			{
				BeamTiePiece tie = obj as BeamTiePiece;
				RayXYZ axis = RafterAxis(tie);
				if (axis != null)
					axes.Add(new RayXYZ(true, axis.Org, axis.End, tie));
			}
			return axes;
		}

		/// <summary>
		/// Makes the crease's tie piece trimmers from the new axes' nodes: a trimmer the axis renews
		/// (still in <paramref name="oldTrimmers"/>) takes the node and leaves that list, the others are
		/// made anew on the crease, referring to the chimney they frame.
		/// </summary>
		public virtual void ValidateTies(BaseRoofCrease bp, RayXYZArray newTrimmers, ref BaseObjectCollList oldTrimmers)
		{
			foreach (RayXYZ ray in newTrimmers.Rays)
			{
				CrossingFlags flags = ray.Tag as CrossingFlags;
				if (flags == null || flags.ncNode == null)
					continue;
				BeamTrimmerJoint joint = flags.existTrimmerEle;
				if (joint != null && oldTrimmers.Contains(joint))
				{
					joint.Bough = new NcTree().Root.AddClient(flags.ncNode);
					joint.SetReferenceToReplacement(flags.chimney);
					joint.ConstructSolidGeometry();
					oldTrimmers.Remove(joint);
					continue;
				}
				BeamTrimmerJoint made = new BeamTrimmerJoint(bp.Document, new BaseNcBeamProperties(BeamTrimmerJoint.getBeamTrimmerJointWood(bp, flags.location), flags.ncNode));
				made.ConstructSolidGeometry();
				made.SetReferenceToReplacement(flags.chimney);
				bp.AddChildElement(made, false);
			}
		}

		/// <summary>
		/// The nearest axes (running up the roof, at their x) left of <paramref name="x"/> and right of
		/// <paramref name="x2"/>, and the clear widths from the timbers' faces (half the width off the
		/// axis) to those x; none and 0 on a side without an axis.
		/// </summary>
		public virtual void findNearLines(double trimmerWidth, RayXYZArray axes, double x, double x2, out RayXYZ rLft, out RayXYZ rRgt, out double lftDist, out double rgtDist)
		{
			rLft = null;
			rRgt = null;
			lftDist = 0.0;
			rgtDist = 0.0;
			foreach (RayXYZ axis in axes.Rays)
			{
				double ax = 0.5 * (axis.Org.x + axis.End.x);
				if (ax <= x && (rLft == null || ax > 0.5 * (rLft.Org.x + rLft.End.x)))
				{
					rLft = axis;
					lftDist = Math.Max(0.0, x - ax - 0.5 * trimmerWidth);
				}
				if (ax >= x2 && (rRgt == null || ax < 0.5 * (rRgt.Org.x + rRgt.End.x)))
				{
					rRgt = axis;
					rgtDist = Math.Max(0.0, ax - 0.5 * trimmerWidth - x2);
				}
			}
		}

		/// <summary>Whether a new node may replace the joint: none exists, or its geometry was not set by hand.</summary>
		public virtual bool canCreateBeam(BeamTrimmerJoint existTop)
		{
			return existTop == null || !existTop.IsManuel(FenviVan.MelvaTix.Elements.Common.ComponentManuelFlags.geometrical);
		}

		/// <summary>The node of a trimmer set by hand, taken into the crease's frame and laid on its axis.</summary>
		public virtual NcNode CreateNode(Matrix34 tInv, RayXYZ rTop, NcNode bough)
		{
			return NodeInFrame(tInv, rTop, bough);
		}

		/// <summary>
		/// Cuts the trimmer nodes that begin or end on the valley or hip edge in the upright plane
		/// through the edge, the saw ten units beyond the trimmer's end.
		/// </summary>
		public virtual void TrimValleys(Crease bEdgeProperties, CyRoofEdge jEdge, NcBaseObjCollection joints, double value, bool boolean)
		{
			Vector3 edgeVector = new Vector3(jEdge.P2 - jEdge);
			PlanePN plane = new PlanePN(new Vector3(jEdge), Vector3.Normalize(new Vector3(-edgeVector.y, edgeVector.x, 0.0)));
			foreach (NcNode node in joints)
			{
				RayXYZ ray = node.Tag as RayXYZ;
				JointTagBase tag = ray == null ? null : ray.Tag as JointTagBase;
				if (tag == null || tag.axisEdgeRefs == null)
					continue;
				Vector3 dir = Vector3.Normalize(ray.Dir);
				if (jEdge.Equals(tag.axisEdgeRefs.mEdgeOnBegin))
					CncSaws.CNC_PlaceSaw(node, ray.Org - dir * 10.0, plane, null, value, boolean);
				else if (jEdge.Equals(tag.axisEdgeRefs.mEdgeOnEnd))
					CncSaws.CNC_PlaceSaw(node, ray.End + dir * 10.0, plane, null, value, boolean);
			}
		}

		// NC machining: trimming the purlin's page against its neighbour is the timber engine's; the stand-in trims none (solid stays).
		public virtual void JoinPurlinToNeighbour(eRefPageTyp right, RayXYZ rfAxis, int int32, RayXYZ axisNeighbour, ref bool solid)
		{
		}

		// NC machining: cutting the rafter at the edge is the timber engine's; the stand-in cuts none (solid stays).
		public virtual void CutRafterOnEdge(RayXYZ rfAxis, int int32, CyRoofEdge mEdgeOnBegin, ref bool solid)
		{
		}

		/// <summary>
		/// Adds the axes of the section's rafters and purlins (their node's frame and length), each
		/// tagged with the beam it belongs to (and, for a purlin, its crease's template on that axis).
		/// </summary>
		public virtual void CollectSectionAxises(BaseRoofSection section, ref RayXYZArray rafterAxises)
		{
			foreach (BaseNcBeam beam in section.FindChildren(typeof(BaseNcBeam), true, typeof(BaseDormerShape)))
			{
				if (!(beam is BeamRafter) && !(beam is BeamPurlin))
					continue;
				RayXYZ axis = RafterAxis(beam);
				if (axis != null)
					rafterAxises.Add(new RayXYZ(true, axis.Org, axis.End, new RoofAxisProps { nodeElementRef = beam }));
			}
		}

		/// <summary>Links the axes that meet: an axis beginning where another ends (within 0.001) takes it as its begin neighbour, and that one it as its end neighbour.</summary>
		public virtual void FindOverlappedAxises(RayXYZArray rafterAxises)
		{
			foreach (RayXYZ a in rafterAxises.Rays)
			{
				RoofAxisProps pa = a.Tag as RoofAxisProps;
				if (pa == null)
					continue;
				foreach (RayXYZ b in rafterAxises.Rays)
				{
					RoofAxisProps pb = b.Tag as RoofAxisProps;
					if (b == a || pb == null || a.Org.GetDistanceTo(b.End) >= 0.001)
						continue;
					pa.jointedAxisBegin = b;
					pb.jointedAxisEnd = a;
				}
			}
		}

		/// <summary>The tie piece axes nearest the opening on its left and right and the clear widths to them (as findNearLines).</summary>
		public virtual void TiePieceFindAxis(double trimmerWidth, RayXYZArray tiePieceAxList, double x, double x2, out RayXYZ axLeft, out RayXYZ axRight, out double inLength, out double inWidth)
		{
			findNearLines(trimmerWidth, tiePieceAxList, x, x2, out axLeft, out axRight, out inLength, out inWidth);
		}

		/// <summary>Whether the tie piece's trimmer is made anew: none exists, or its geometry was not set by hand.</summary>
		public virtual bool TiePieceNeedsNewTrimmer(BeamTrimmerJoint jTop)
		{
			return canCreateBeam(jTop);
		}

		/// <summary>A tie piece trimmer's or packing piece's node on the axis, as a window's trimmer is made (CreateBeamNode).</summary>
		public virtual NcNode TiePieceCreateNode(string strTrimmer, NcNode ncNode, RayXYZ axLeft, Vector2 pTrimmer, int int32)
		{
			return CreateBeamNode(strTrimmer, ncNode, axLeft, pTrimmer, int32);
		}

		/// <summary>Turns the axes to run one way, up the roof (their start at the lower y), for the search left and right of an opening.</summary>
		public virtual void TiePieceAlignAxes(RayXYZArray horzAxeList)
		{
			foreach (RayXYZ axis in horzAxeList.Rays)
			{
				if (axis.Dir.y < 0.0)
				{
					Vector3 end = axis.End;
					axis.Dir = axis.Dir * -1.0;
					axis.Org = end;
				}
			}
		}

		/// <summary>
		/// The sections that face each other across the roof (not those in dormers): two sections whose
		/// reference edges (eaves) run opposite ways, each pair once.
		/// </summary>
		public virtual List<RoofStaticalStructure.DataPair> ImportDataPairs()
		{
			List<RoofStaticalStructure.DataPair> pairs = new List<RoofStaticalStructure.DataPair>();
			BaseObjectCollList sections = roof.FindChildren(typeof(BaseRoofSection), true, typeof(BaseDormerShape));
			for (int i = 0; i < sections.Count; i++)
			{
				for (int j = i + 1; j < sections.Count; j++)
				{
					BaseRoofSection sec1 = (BaseRoofSection)sections[i];
					BaseRoofSection sec2 = (BaseRoofSection)sections[j];
					Line3 edge1 = sec1.SectionProperties.Data.ReferenceEdge;
					Line3 edge2 = sec2.SectionProperties.Data.ReferenceEdge;
					if (edge1 == null || edge2 == null || edge1.Length < 1e-8 || edge2.Length < 1e-8)
						continue;
					if (Vector3.DotProduct(Vector3.Normalize(edge1.p2 - edge1.p1), Vector3.Normalize(edge2.p2 - edge2.p1)) < -0.999)
						pairs.Add(new RoofStaticalStructure.DataPair { mSec1 = sec1, mSec2 = sec2 });
				}
			}
			return pairs;
		}

		/// <summary>
		/// The tie piece axes of the template between the facing rafters of the crease pair: a rafter of
		/// the first crease and the one of the second crease across from it (along the eaves within half
		/// a rafter width) are joined where their axes reach the template's top (support height and
		/// height above the level); the ends are cut square at the rafters they meet.
		/// </summary>
		public virtual void TiePieceRafterPairRefNodesSplitting(RoofStaticalStructure.CreaseData data, TiePiece tp, ref RayXYZArray axArrayl)
		{
			RafterOrthoPair pair = data as RafterOrthoPair;
			if (pair == null || pair.mCrease1 == null || pair.mCrease2 == null)
				return;
			double z = tp.SupportHeight + roof.GetLevelZ() + tp.Height;
			Line3 eaves = pair.mSec1.SectionProperties.Data.ReferenceEdge;
			Vector3 along = Vector3.Normalize(eaves.p2 - eaves.p1);
			foreach (BeamRafter rafter1 in pair.mCrease1.FindChildren(typeof(BeamRafter), true))
			{
				Vector3 p1 = RafterPointAtHeight(rafter1, z);
				if (p1 == null)
					continue;
				foreach (BeamRafter rafter2 in pair.mCrease2.FindChildren(typeof(BeamRafter), true))
				{
					Vector3 p2 = RafterPointAtHeight(rafter2, z);
					if (p2 == null || Math.Abs(Vector3.DotProduct(p2 - p1, along)) > 0.5 * rafter1.BeamProperties.Width)
						continue;
					Vector3 dir = Vector3.Normalize(p2 - p1);
					TiePieceCutInfo cut = new TiePieceCutInfo {
						mPlane1 = new PlanePN(p1, dir * -1.0, new CutPlaneData { parentBeam = rafter1, parentCrease = pair.mCrease1 }),
						mPlane2 = new PlanePN(p2, dir, new CutPlaneData { parentBeam = rafter2, parentCrease = pair.mCrease2 }) };
					axArrayl.Add(new RayXYZ(true, p1, p2, new TiePieceAxData { tiePieceTemplate = tp, cutInfo = cut }));
					break;
				}
			}
		}

		/// <summary>The point where the rafter's axis reaches the height z; null where it does not.</summary>
		private static Vector3 RafterPointAtHeight(BaseNcBeam rafter, double z)
		{
			RayXYZ axis = RafterAxis(rafter);
			if (axis == null || Math.Abs(axis.Dir.z) < 1e-9)
				return null;
			double lambda = (z - axis.Org.z) / axis.Dir.z;
			if (lambda < 0.0 || lambda > 1.0)
				return null;
			return axis.Org + axis.Dir * lambda;
		}
	}
}
