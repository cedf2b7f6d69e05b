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
		/// <summary>The node of a tie piece's end moved into its parent's frame; building it needs the timber engine.</summary>
		private NcNode TiePieceTran(Matrix34 globalParentToChild, object axis, object bough)
		{
			return null;
		}

		private static string apz, apy, aqa;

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

		public class TrimmerFl
		{
			public virtual RayXYZArray mRafters1 { get; set; }

			public virtual PlanePN GetPlane(RayXYZArray mRafters1, double eh, double ss, TiePiece tp)
			{
				return default(PlanePN);
			}

			public virtual RayXYZArray mRafters2 { get; set; }

			public virtual bool mBaseAxis { get; set; }

			public virtual PlanePN mPlane { get; set; }

			public virtual PlanePN GetPlane(bool boolean, double eh, double ss, double value)
			{
				return default(PlanePN);
			}
		}

		public class DataPair : RafterOrthoPair
		{
			public virtual Poly3List GetChimneyReplacementHoles()
			{
				return new Poly3List();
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
			public virtual object mSec2 { get; set; }

			public virtual void AddExtSection(BaseRoofSection rs)
			{
			}
		}

		public class ForSettingSimple : ForSetting
		{
			public ForSettingSimple()
			{
			}

			public ForSettingSimple(BaseRoofSection rs)
			{
			}
		}

		public class TiePieceAttachInf
		{
			public TiePieceAttachInf()
			{
			}

			public TiePieceAttachInf(TiePiece tp, PlanePN pn1, PlanePN pn2)
			{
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

			public JointTag()
			{
			}

			public JointTag(object top, CyRoofSurface cyRoofSurface)
			{
			}

			public JointTag(eTrimmerLocation top, CyRoofSurface cyRoofSurface)
			{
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

			public virtual object tag { get; set; }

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

		public class CrossingFlags
		{
			public CrossingFlags()
			{
			}

			public CrossingFlags(object top, object crease, object chimney, BeamTrimmerJoint jTop, int tiePieceIndex)
			{
			}

			public virtual NcNode ncNode { get; set; }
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

			public virtual object mClippObj1 { get; set; }

			public virtual object mClippObj2 { get; set; }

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

		public virtual void CutRafters(DynamicJointRoofStructure scnd)
		{
		}

		public virtual bool Cp(BaseRoofCrease bR, RayXYZArray ps, int i, Poly3List pol2, Poly2List po2, Poly2List po1, RayXYZArray r1, BaseObjectCollList bLi, RayXYZArray psv)
		{
			return default(bool);
		}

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

		public virtual void Constrct_All_NotConstructed()
		{
		}

		public virtual void CreateRoofStructureDormers()
		{
		}

		public virtual void CreateCriticalTimberSimple()
		{
		}

		public virtual void DP()
		{
		}

		/// <summary>A valley board set on a new node keeps the line of the roof edge it runs along.</summary>
		public virtual void RefreshedBeamValleyBoard(CyRoofEdge rfe, BeamValleyBoard b)
		{
			b.EdgeCoords = new Line3(new Vector3(rfe), new Vector3(rfe.P2));
		}

		public virtual void RefreshedBeamAngleValley(CyRoofEdge rfe, BeamAngleValley b)
		{
		}

		public static BaseObjectCollList FindTiePieceCreases(BaseRoofShape baseRoofShape, object value)
		{
			return new BaseObjectCollList();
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

		public virtual void CreateTimberJoints()
		{
		}

		public virtual void ClearRafters()
		{
		}

		public virtual void CutRaftersAtTrimmers(BaseRoofCrease bc, RayXYZArray trimmerAxis)
		{
		}

		public virtual AECElement CreateAngleValley(BeamAngleProperties angleProps, BeamValleyProperties gratProps, BaseRoofSurface rfs, CyRoofEdge rfe, CyRoofEdgeInfo rfeInfo)
		{
			return default(AECElement);
		}

		public virtual void Dt(CyRoofEdge rayEdge, NcBaseObjCollection ncNodes, PlanePN section, object value, double rafterHeight, double offset)
		{
		}

		public virtual void Du(Crease prevCrease, CyRoofEdge rayEdge, NcBaseObjCollection ncNodes, double offset)
		{
		}

		public virtual NcNode DT(CyRoofEdge rayEdge)
		{
			return default(NcNode);
		}

		/// <summary>The ray of the list that is the same as <paramref name="ray"/> (same start and end), or null.</summary>
		public virtual RayXYZ Dq(RayXYZ ray, RayXYZArray welt)
		{
			return Dq(ray, welt, false, 1e-9);
		}

		/// <summary>
		/// The ray of the list whose start and end lie within <paramref name="value"/> of those of
		/// <paramref name="ray"/> (with <paramref name="boolean"/>, also the other way round), or null.
		/// </summary>
		public virtual RayXYZ Dq(RayXYZ ray, RayXYZArray schnittStrahlen, bool boolean, double value)
		{
			foreach (RayXYZ r in schnittStrahlen.Rays)
			{
				if (r.Org.GetDistanceTo(ray.Org) <= value && r.End.GetDistanceTo(ray.End) <= value)
					return r;
				if (boolean && r.Org.GetDistanceTo(ray.End) <= value && r.End.GetDistanceTo(ray.Org) <= value)
					return r;
			}
			return null;
		}

		public virtual void DR(BaseRoofCrease roofPart, RayXYZArray rays)
		{
		}

		public virtual void DS(BaseRoofCrease roofPart, RayXYZArray rays)
		{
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

		public virtual double GetAxisHeight(object width, Matrix34 normalTransform, RayXYZ ri)
		{
			return default(double);
		}

		/// <summary>The axis of the list that is the same as <paramref name="r"/>, or null.</summary>
		public virtual RayXYZ FindAxis(RayXYZ r, RayXYZArray filtered)
		{
			return Dq(r, filtered);
		}

		public virtual RayXYZArray ClipRafterRays(BaseRoofCrease rcDes, RayXYZArray rd, object value, Poly3List l, bool cutRafters)
		{
			return new RayXYZArray();
		}

		public virtual RayXYZArray TiePieces2RayList(BaseObjectCollList existTieList)
		{
			return new RayXYZArray();
		}

		public virtual void ValidateTies(BaseRoofCrease bp, RayXYZArray newTrimmers, ref BaseObjectCollList oldTrimmers)
		{
		}

		public virtual void findNearLines(double trimmerWidth, RayXYZArray axes, double x, double x2, out RayXYZ rLft, out RayXYZ rRgt, out double lftDist, out double rgtDist)
		{
			rLft = default;
			rRgt = default;
			lftDist = default;
			rgtDist = default;
		}

		/// <summary>Whether a new node may replace the joint: none exists, or its geometry was not set by hand.</summary>
		public virtual bool canCreateBeam(BeamTrimmerJoint existTop)
		{
			return existTop == null || !existTop.IsManuel(FenviVan.MelvaTix.Elements.Common.ComponentManuelFlags.geometrical);
		}

		public virtual NcNode CreateNode(Matrix34 tInv, RayXYZ rTop, object bough)
		{
			return default(NcNode);
		}

		public virtual void TrimValleys(Crease bEdgeProperties, CyRoofEdge jEdge, NcBaseObjCollection joints, double value, bool boolean)
		{
		}

		public virtual void JoinPurlinToNeighbour(object right, RayXYZ rfAxis, int int32, RayXYZ axisNeighbour, ref bool solid)
		{
		}

		public virtual void CutRafterOnEdge(RayXYZ rfAxis, int int32, object mEdgeOnBegin, ref bool solid)
		{
		}

		public virtual void CollectSectionAxises(BaseRoofSection section, ref RayXYZArray rafterAxises)
		{
		}

		public virtual void FindOverlappedAxises(RayXYZArray rafterAxises)
		{
		}

		public virtual void TiePieceFindAxis(double trimmerWidth, RayXYZArray tiePieceAxList, double x, double x2, out RayXYZ axLeft, out RayXYZ axRight, out double inLength, out double inWidth)
		{
			axLeft = default;
			axRight = default;
			inLength = default;
			inWidth = default;
		}

		/// <summary>Whether the tie piece's trimmer is made anew: none exists, or its geometry was not set by hand.</summary>
		public virtual bool TiePieceNeedsNewTrimmer(BeamTrimmerJoint jTop)
		{
			return canCreateBeam(jTop);
		}

		public virtual NcNode TiePieceCreateNode(string strTrimmer, NcNode ncNode, RayXYZ axLeft, Vector2 pTrimmer, int int32)
		{
			return default(NcNode);
		}

		public virtual void TiePieceAlignAxes(RayXYZArray horzAxeList)
		{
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
