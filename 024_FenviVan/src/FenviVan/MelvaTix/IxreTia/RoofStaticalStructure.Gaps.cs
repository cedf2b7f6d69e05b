using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyAEC.Elements;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using System;
using System.Collections.Generic;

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
			public virtual RoofStaticalStructure.ForSetting IsExistObjWithSameSection(BaseRoofSection rs, BaseRoofSection ros)
			{
				return default(RoofStaticalStructure.ForSetting);
			}

			public virtual void Add(BaseRoofSection rs, BaseRoofSection ros)
			{
			}

			public virtual void Add(RoofStaticalStructure.ForSettingSimple forSettingSimple)
			{
			}
		}

		public class AxisRayDistance
		{
			public virtual BeamRafter parentBeam { get; set; }

			public virtual dynamic parentCrease { get; set; }

			public virtual NcNode ncNode { get; set; }
		}

		public class TrimmerFl
		{
			public virtual dynamic mRafters1 { get; set; }

			public virtual PlanePN GetPlane(object mRafters1, double eh, double ss, TiePiece tp)
			{
				return default(PlanePN);
			}

			public virtual dynamic mRafters2 { get; set; }

			public virtual bool mBaseAxis { get; set; }

			public virtual dynamic mPlane { get; set; }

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

			public virtual dynamic mSec1 { get; set; }

			public virtual RoofStaticalStructure.RafterPairList CreateRafterPairs()
			{
				return new RoofStaticalStructure.RafterPairList();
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

		public class TiePieceAxData
		{
			public virtual BeamTiePiece parentTiePice { get; set; }

			public virtual bool IsClipped { get; set; }

			public virtual dynamic cutInfo { get; set; }

			public virtual dynamic tiePieceTemplate { get; set; }

			public virtual dynamic SupportHeight { get; set; }

			public virtual dynamic Height { get; set; }

			public virtual dynamic Type { get; set; }

			public virtual dynamic Width { get; set; }
		}

		public class CutPlaneData
		{
			public virtual dynamic parentBeam { get; set; }

			public virtual dynamic parentCrease { get; set; }
		}

		public interface ITrimmerJointAxData
		{
			dynamic parentCrease { get; set; }
		}

		public class JointTag : JointTagBase
		{
			public virtual dynamic existTrimmerEle { get; set; }

			public virtual dynamic ParentAECElement { get; set; }

			public virtual dynamic ncNode { get; set; }

			public virtual dynamic location { get; set; }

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

			public JointCrossRef(object value, CyRoofEdge cyRoofEdge)
			{
			}
		}

		public class JointTagBase
		{
			public virtual dynamic axisEdgeRefs { get; set; }
		}

		public class RoofAxisProps
		{
			public virtual RayXYZ jointedAxisBegin { get; set; }

			public virtual RayXYZ jointedAxisEnd { get; set; }

			public virtual dynamic nodeElementRef { get; set; }

			public virtual dynamic tag { get; set; }

			public virtual dynamic purlin { get; set; }
		}

		public class CreasePairConnInfo
		{
			public virtual dynamic mEdgeOnBegin { get; set; }

			public virtual dynamic mEdgeOnEnd { get; set; }

			public CreasePairConnInfo()
			{
			}

			public CreasePairConnInfo(CyRoofEdge pLeftEdge, CyRoofEdge pRightEdge)
			{
			}

			public static bool FromNode(NcNode compo, out RayXYZ axis, out RoofStaticalStructure.CreasePairConnInfo edgeRefs)
			{
				axis = default;
				edgeRefs = default;
				return default(bool);
			}
		}

		public class RafterAxisProps
		{
			public virtual dynamic parentBeam { get; set; }

			public virtual Matrix34 beamMat { get; set; }

			public virtual NcNode ncNode { get; set; }

			public virtual dynamic parentSurface { get; set; }

			public virtual RoofStaticalStructure.CreasePairConnInfo axisEdgeRefs { get; set; }
		}

		public class CncSaws
		{
			public class ParaBaseSaw
			{
				public virtual dynamic locPt { get; set; }

				public virtual dynamic RL { get; set; }
			}

			public static object CNC_PlaceSaw(NcNode ncNode, Vector3 sawPoint, PlanePN sawPlane, PlanePN sawPlane2, double projection, bool boolean)
			{
				return null;
			}

			public static void CNC_PlaceSawValleyHipRidge(NcNode rafterNode, Vector3 org, PlanePN p_Y_Z, object value)
			{
			}

			public static dynamic eVCutTyp { get; set; }
		}

		public class RoofSectionBoundariesData
		{
			public virtual BaseChimney chimney { get; set; }

			public virtual dynamic crease { get; set; }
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

		public class TiePieceCollection : List<TiePieceAxData>
		{
		}

		public class RoofTiePiecesData
		{
			public virtual RoofStaticalStructure.TiePieceAxData tiePieceTemplate { get; set; }

			public virtual dynamic CloneSpecial()
			{
				return null;
			}

			public virtual dynamic cutInfo { get; set; }
		}

		public class RafterPairList : List<RafterOrthoPair>
		{
		}

		public class RafterOrthoPair : CreaseData
		{
			public BaseObjectCollList mExtSections = new BaseObjectCollList();

			public dynamic mSec1;

			public dynamic mSec2;

		}

		public class CreaseData
		{
			public virtual List<TiePiece> GetTiePieceTemplates()
			{
				return new List<TiePiece>();
			}
		}

		public virtual void CreateParalRidges(CyProgressDialog progressDialog, BaseObjectCollList chimneysChanged, RayXYZArray axisExistRays, RayXYZArray axisNewRays)
		{
		}

		public virtual void CreateParalRidges(CyProgressDialog progressDialog, BaseObjectCollList newCreatedAreaList)
		{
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

		public virtual RayXYZArray SplitSuppRays(BaseRoofCrease roofCrease, BaseObjectCollList container, object value, object value2, RayXYZArray doubleSuppRays)
		{
			return new RayXYZArray();
		}

		public virtual void InsertIntoRoof(BaseRoofCrease roofCrease, RayXYZArray doubleSuppRays, BaseObjectCollList restAreaChildren)
		{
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

		public virtual void ConvertIdenticBorderRays2Area(RayXYZArray axisExistRays, RayXYZArray axisNewRays, BaseObjectCollList newCreatedAreaList)
		{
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

		public virtual void RefreshedBeamValleyBoard(CyRoofEdge rfe, BeamValleyBoard b)
		{
		}

		public virtual void RefreshedBeamAngleValley(CyRoofEdge rfe, BeamAngleValley b)
		{
		}

		public static BaseObjectCollList FindTiePieceCreases(BaseRoofShape baseRoofShape, object value)
		{
			return new BaseObjectCollList();
		}

		public virtual void ComputeRafters(CyProgressDialog progressDialog)
		{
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

		public virtual dynamic Dq(RayXYZ ray, RayXYZArray welt)
		{
			return null;
		}

		public virtual dynamic Dq(RayXYZ ray, RayXYZArray schnittStrahlen, bool boolean, double value)
		{
			return null;
		}

		public virtual void DR(BaseRoofCrease roofPart, RayXYZArray rays)
		{
		}

		public virtual void DS(BaseRoofCrease roofPart, RayXYZArray rays)
		{
		}

		public virtual dynamic ComputeRafterRays(BaseRoofCrease rc, BaseObjectCollList bojc, BaseObjectCollList borjc, RayXYZArray rs)
		{
			return null;
		}

		public virtual double GetAxisHeight(object width, Matrix34 normalTransform, RayXYZ ri)
		{
			return default(double);
		}

		public virtual dynamic FindAxis(RayXYZ r, RayXYZArray filtered)
		{
			return null;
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

		public virtual bool canCreateBeam(BeamTrimmerJoint existTop)
		{
			return default(bool);
		}

		public virtual NcNode CreateNode(Matrix34 tInv, RayXYZ rTop, object bough)
		{
			return default(NcNode);
		}

		public virtual void TrimValleys(Crease bEdgeProperties, CyRoofEdge jEdge, NcBaseObjCollection joints, double value, bool boolean)
		{
		}

		public virtual dynamic HelpConstants { get; set; }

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

		public virtual dynamic GeoMath { get; set; }

		public virtual void TiePieceFindAxis(double trimmerWidth, RayXYZArray tiePieceAxList, double x, double x2, out RayXYZ axLeft, out RayXYZ axRight, out double inLength, out double inWidth)
		{
			axLeft = default;
			axRight = default;
			inLength = default;
			inWidth = default;
		}

		public virtual bool TiePieceNeedsNewTrimmer(BeamTrimmerJoint jTop)
		{
			return default(bool);
		}

		public virtual NcNode TiePieceCreateNode(string strTrimmer, NcNode ncNode, RayXYZ axLeft, Vector2 pTrimmer, int int32)
		{
			return default(NcNode);
		}

		public virtual void TiePieceAlignAxes(RayXYZArray horzAxeList)
		{
		}

		public virtual List<RoofStaticalStructure.DataPair> ImportDataPairs()
		{
			return new List<RoofStaticalStructure.DataPair>();
		}

		public virtual void TiePieceRafterPairRefNodesSplitting(RoofStaticalStructure.CreaseData data, TiePiece tp, ref RayXYZArray axArrayl)
		{
		}

		public virtual RayXYZ GetRidgePurlinFromCrease(Matrix34 mSection, Line3 line3, dynamic ridgePurlin, BaseRoofCrease c2)
		{
			return default(RayXYZ);
		}
	}
}
