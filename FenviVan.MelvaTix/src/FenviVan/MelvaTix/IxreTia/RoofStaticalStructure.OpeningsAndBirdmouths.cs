/*
 * Places automatic CNC joints on roof timbers: birdmouths where rafters or hip and valley beams
 * overlap purlins, and saw joints where two valley beams meet. Each placement fills a
 * ParaBirdmouthEvent and fires it through AECEvents.FireOnPlaceCnc. Beams that received joints are
 * queued in constuctAgainList. Overlap is judged by intersecting solid geometry. Helpers also
 * gather opening holes that rafter rays must be cut at, and remove AutoCNC-tagged clients from an
 * NC node. Errors are logged and swallowed, so callers see only a false result or no placement.
 */
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.RennotraCAM.NcStruct.CAM.Birdmouths;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public partial class RoofStaticalStructure
	{
		/// <summary>
		/// Returns true when there is nothing to cut: no rafter rays, or no roof windows and no
		/// parent hole surfaces. Returns false when no hole qualifies or an exception occurs.
		/// Otherwise it calls the index overload once per collected hole.
		/// </summary>
		private bool CutRafterRaysAtOpenings(BaseRoofCrease bR, RayXYZArray ps, BaseObjectCollList bLi, RayXYZArray psv)
		{
			try
			{
				Crease cre = bR.CreaseProperties.Data;
				if (ps == null || ps.Count < 1)
				{
					return true;
				}
				if (cre.RoofWindowList == null || cre.RoofWindowList.Count < 1)
				{
					// Without roof windows and with no hole surfaces on the parent section there
					// is no opening to prepare.
					if (bR.ParentSectionElement.HoleSurfaces.Count < 1)
					{
						return true;
					}
				}
				BaseObjectCollList fc = bR.FindAllRoofSurfaces(false);
				Matrix34 mParent = bR.yz;
				Poly3List pol = bR.yu;
				// Runs before the holes are read, so the replacement polygons read below use the
				// coordinates it moves.
				cre.ReplacementHoleMoveCoordinatesNearRafters(mParent, pol, ps);
				// pol2 and po2 are parallel lists: entry i of each describes the same hole, and
				// the overload receives both with the same index.
				Poly3List pol2 = new Poly3List();
				Poly2List po2 = new Poly2List();
				foreach (Poly3 oP in pol)
				{
					CyRoofSurface sur = (CyRoofSurface)oP;
					if (sur.Holes != null)
					{
						foreach (Poly3 oPh in sur.Holes)
						{
							CyRoofSurface csurPh = (CyRoofSurface)oPh;
							Poly3W pw = (Poly3W)csurPh;
							BaseRoofWindow bRW = pw.Tag as BaseRoofWindow;
							if (bRW != null)
							{
								pol2.Add(csurPh);
								pol2[pol2.Count - 1].Tag = pw.Tag;
								// For a roof window, the 2D entry is the crease's replacement
								// polygon for that window, not the hole outline itself.
								po2.Add(new Poly2(cre.GetReplacementPoly(null, mParent, bRW), Util.AxisType.Z));
								po2[po2.Count - 1].Tag = pw.Tag;
							}
							if (pw.Tag is OpeningHoleTag)
							{
								Poly2 po = new Poly2(csurPh, Util.AxisType.Z);
								// Opening holes are kept only if at least one rafter axis in ps
								// crosses them; roof-window holes are kept unconditionally.
								if (cre.IsCrossedByRafterAxes(csurPh, ps))
								{
									pol2.Add(csurPh);
									pol2[pol2.Count - 1].Tag = pw.Tag;
									po2.Add(po);
									po2[po2.Count - 1].Tag = po.Tag;
								}
							}
						}
					}
				}
				// False tells the caller that no hole belonged to a roof window or to the OpeningHoleTag
				// type.
				if (pol2.Count < 1)
				{
					return false;
				}
				// Edges and Z-projected outlines of every roof surface are collected once and
				// shared by all per-hole calls.
				Poly2List Po1 = new Poly2List();
				RayXYZArray r1 = new RayXYZArray();
				foreach (Poly3 po in pol)
				{
					CyRoofSurface cSur = (CyRoofSurface)po;
					r1.AddRange(cSur.GetEdges(false));
					Po1.Add(new Poly2(cSur, Util.AxisType.Z));
				}
				for (int i = 0; i < pol2.Count; i++)
				{
					CutRafterRaysAtOpenings(bR, ps, i, pol2, po2, Po1, r1, bLi, psv);
				}
				return true;
			}
			catch (Exception err)
			{
				Logging.Log(this, err);
				return false;
			}
		}

		/// <summary>
		/// Returns true only if at least one client was removed. A null filter selects every client
		/// carrying an AutoCNC attribute.
		/// </summary>
		internal static bool RemoveAutoCncClients(NcNode nN, NcNodeFilterCollection fil)
		{
			try
			{
				NcBaseObjCollection ncBaseObjCollection = new NcBaseObjCollection();
				if (fil == null)
				{
					foreach (NcBaseNode nn in nN.Clients)
					{
						if (nn.Attributes.Find("AutoCNC") != null)
						{
							ncBaseObjCollection.Add(nn);
						}
					}
				}
				else
				{
					foreach (NcBaseNode nn in nN.Clients)
					{
						if (fil.IsIn(nn) && nn.Attributes.Find("AutoCNC") != null)
						{
							ncBaseObjCollection.Add(nn);
						}
					}
				}
				// Matches are collected first and removed afterwards, so nN.Clients is not
				// modified while it is being enumerated.
				foreach (NcBaseNode nN2 in ncBaseObjCollection)
				{
					nN.Clients.Remove(nN2);
				}
				return ncBaseObjCollection.Count > 0;
			}
			catch (Exception err)
			{
				Logging.Log(null, err);
				return false;
			}
		}

		/// <summary>
		/// Tests every solid pair and stops at the first overlap. An element without solids never
		/// collides. Any exception yields false and writes a development log entry.
		/// </summary>
		public static bool TestCollisonOfTwoElements(AECElement ele1, AECElement ele2)
		{
			try
			{
				if (ele1.Solids.Count < 1 || ele2.Solids.Count < 1)
				{
					return false;
				}
				foreach (Solid s1 in ele1.Solids)
				{
					foreach (Solid s2 in ele2.Solids)
					{
						Solid s3 = Solid.Intersection(s1, s2);
						if (s3 != null)
						{
							// The volume threshold ignores intersections that only touch or are
							// numerically tiny.
							if (s3.Volume() > 0.0000005)
							{
								return true;
							}
						}
					}
				}
				return false;
			}
			catch
			{
				Logging.Log(null, "TestCollisonOfTwoElements", LoggingType.Development);
				return false;
			}
		}

		/// <summary>
		/// A single event object is reused: its element fields are overwritten before each fire. A
		/// non-purlin item in bLi fails the cast and aborts the rest of the crease.
		/// </summary>
		private void PlaceRafterBirdmouths(BaseRoofCrease bR, BaseObjectCollList bLi)
		{
			try
			{
				if (bLi.Count >= 1)
				{
					BaseObjectCollList bolRs = bR.FindChildren(typeof(BeamRafter), true);
					ParaBirdmouthEvent bMEv = new ParaBirdmouthEvent(null, null, true)
					{
						isAutoCnc = true
					};
					AECEventArgs aa = new AECEventArgs(bMEv, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
					foreach (IBaseObject itemRs in bolRs)
					{
						BeamRafter raf = (BeamRafter)itemRs;
						if (!raf.IsManuel(ComponentManuelFlags.removed_CNC))
						{
							// Rafters without a box object get their solids built here, because
							// the collision test needs solids.
							if (raf.Bough.boxObject == null)
							{
								raf.ConstructSolidGeometry();
							}
							bool needToConstructAgain = false;
							foreach (IBaseObject item in bLi)
							{
								BeamPurlin pur = (BeamPurlin)item;
								if (TestCollisonOfTwoElements(raf, pur))
								{
									bMEv.birdMouthElement = raf;
									bMEv.supportingElement1 = pur;
									bMEv.withMarkingOnSupportingElement = true;
									AECEvents.FireOnPlaceCnc(this, aa);
									needToConstructAgain = true;
								}
							}
							// A rafter is queued only once, however many purlins it touched.
							if (needToConstructAgain)
							{
								constuctAgainList.Add(raf);
							}
						}
					}
				}
			}
			catch (Exception err)
			{
				Logging.Log(this, err);
			}
		}

		/// <summary>
		/// Ridge purlins are found once across the whole roof and offered as supports to the
		/// rafters of every roof section.
		/// </summary>
		private void PlaceAllRafterBirdmouths(BaseObjectCollList purlins)
		{
			try
			{
				BaseObjectCollList bol = new BaseObjectCollList();
				foreach (BeamPurlin item in purlins)
				{
					BeamPurlin dr = item;
					NcAttribute ncAtr = dr.Bough.Attributes.Find("Purlin");
					// The attribute comparison ignores case.
					if (ncAtr != null && string.Compare("TypRidgePurlin", ncAtr.mVal, true) == 0)
					{
						bol.Add(dr);
					}
				}
				foreach (IBaseObject item in roof.FindChildren(typeof(BaseRoofSection), true))
				{
					BaseRoofSection roofSe = (BaseRoofSection)item;
					BaseObjectCollList bolPurlins = roofSe.FindChildren(typeof(BeamPurlin), true, typeof(BaseDormerShape));
					BaseObjectCollList bolRCs = roofSe.FindChildren(typeof(BaseRoofCrease), false);
					// The Contains check keeps a ridge purlin that already belongs to the section
					// from being added twice.
					foreach (BeamPurlin purlin in bol)
                    {
						BeamPurlin pur = purlin;
						if (!bolPurlins.Contains(pur))
						{
							bolPurlins.Add(pur);
						}
					}
					foreach (IBaseObject item2 in bolRCs)
					{
						BaseRoofCrease bR = (BaseRoofCrease)item2;
						PlaceRafterBirdmouths(bR, bolPurlins);
					}
				}
			}
			catch (Exception err)
			{
				Logging.Log(this, err);
			}
		}

		/// <summary>
		/// Collects every purlin the beam overlaps, pairs or filters them for node type 10019, then
		/// fires one birdmouth event per remaining support.
		/// </summary>
		private void PlaceHipValleyBirdmouths(AECNcNodeElement beam, BaseObjectCollList purlins, BaseObjectCollList valleys)
		{
			try
			{
				double me = 0.0001;
				ParaBirdmouthEvent bMEv = new ParaBirdmouthEvent(null, null, null, true);
				AECEventArgs aa = new AECEventArgs(bMEv, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
				bMEv.isAutoCnc = true;
				bool placeBM = false;
				// supports, dirX, dirZ and inters are parallel lists indexed by overlapping
				// purlin. A null inters[k].Tag marks purlin k as already consumed.
				List<BeamPurlin> supports = new List<BeamPurlin>();
				List<Vector3> dirX = new List<Vector3>();
				List<Vector3> dirZ = new List<Vector3>();
				List<RayXYZ> inters = new List<RayXYZ>();
				foreach (IBaseObject item in purlins)
				{
					BeamPurlin pur = (BeamPurlin)item;
					if (TestCollisonOfTwoElements(beam, pur))
					{
						NcPage pageR = new NcPage(pur.Bough, eRefPageTyp.topPage, false);
						Matrix34 m = pageR.matrix;
						dirX.Add(m.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0)));
						dirZ.Add(m.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0)));
						// The ray runs from the purlin's top-page origin along its local X axis;
						// its Tag (the page) doubles as the still-available flag.
						inters.Add(new RayXYZ(true, m.Origin, m.MultPointX(1.0), pageR));
						supports.Add(pur);
					}
				}
				for (int i = 0; i < supports.Count; i++)
				{
					if (inters[i].Tag != null)
					{
						BeamPurlin pur2 = supports[i];
						BeamPurlin pur3 = null;
						if (beam.Bough.Typ == 10019)
						{
							for (int j = 0; j < supports.Count; j++)
							{
								// Pairing is tried only when both candidates' local Y axes and run
								// directions have a z component no greater than 0.001.
								if (j != i && inters[j].Tag != null && dirX[i].z <= 0.001 && dirX[j].z <= 0.001 && inters[i].Dir.z <= 0.001 && inters[j].Dir.z <= 0.001)
								{
									// v is origin z plus a quarter of the height (0.5·H·0.5). For
									// example, origins at z 2.0 with H 0.2 give v = v1 = 2.05, so
									// the second purlin becomes supportingElement2.
									double v = inters[i].Org.z + 0.5 * supports[i].NcBeamProperties.Height * 0.5;
									double v1 = inters[j].Org.z + 0.5 * supports[j].NcBeamProperties.Height * 0.5;
									if (Math.Abs(v - v1) < 0.001)
									{
										pur3 = supports[j];
										inters[j].Tag = null;
										break;
									}
									if (dirZ[i].z > 0.1 && dirZ[j].z > 0.1 && Vector3.CrossProduct(Vector3.Normalize(inters[i].Dir), Vector3.Normalize(inters[j].Dir)).Length > 0.0001)
									{
										double v2 = inters[i].Org.z - 0.5 * supports[i].NcBeamProperties.Height * 0.5;
										double v3 = inters[j].Org.z - 0.5 * supports[j].NcBeamProperties.Height * 0.5;
										// The bands [v2,v] and [v3,v1] overlap. Example: i at z
										// 2.0 and j at z 2.1 with H 0.2 give v 2.05, v3 2.05, v1
										// 2.15, which overlap. Because v ≤ v1, both are consumed
										// and j, the higher, becomes the only support.
										if ((v2 > v3 - me && v2 < v1 + me) || (v > v3 - me && v < v1 + me) || (v3 > v2 - me && v3 < v + me) || (v1 > v2 - me && v1 < v + me))
										{
											// When i sits higher, only j is dropped and the scan
											// continues with i still as the support.
											if (v > v1)
											{
												inters[j].Tag = null;
												continue;
											}
											inters[i].Tag = null;
											inters[j].Tag = null;
											pur2 = supports[j];
											pur3 = null;
										}
									}
								}
							}
						}
						if (pur2 != null)
						{
							bMEv.birdMouthElement = beam;
							bMEv.supportingElement1 = pur2;
							bMEv.supportingElement2 = pur3;
							bMEv.withMarkingOnSupportingElement = true;
							bMEv.placeType = eBirdmouthPlaceType.eHipValleyRafterToPurlin;
							AECEvents.FireOnPlaceCnc(this, aa);
							placeBM = true;
						}
					}
				}
				// Saw joints against adjoining valleys are placed only when a candidate list is
				// given, which PlaceAllHipValleyBirdmouths does only for the birdmouth node type.
				if (valleys != null)
				{
					PlaceValleyJointSaw(beam as BeamAngleValley, valleys, ref placeBM);
				}
				if (placeBM)
				{
					constuctAgainList.Add(beam);
				}
			}
			catch (Exception err)
			{
				Logging.Log(this, err);
			}
		}

		/// <summary>
		/// Builds two vertical cutting planes for where valley b meets valley b1, in world
		/// coordinates. It returns false only on an exception.
		/// </summary>
		private bool GetValleyJointPlanes(BeamAngleValley b, BeamAngleValley b1, ref PlanePN p, ref PlanePN p1)
        {
			try
			{
				CyRoofEdge red = b1.roofEdgeReference as CyRoofEdge;
				Vector3 v = ((Vector3)red).Clone() as Vector3;
				Vector3 v2 = red.P2.Clone() as Vector3;
				// Endpoints are ordered so v is the lower end; the same ordering is used in
				// PlaceValleyJointSaw.
				if (v.z > v2.z)
				{
					Vector3 vs = v;
					v = v2;
					v2 = vs;
				}
				RayXYZ ra = new RayXYZ(true, v, v2);
				eRefPageTyp eR = NcPage.GetBottomPage(b.Bough);
				eRefPageTyp eV = NcPage.GetBottomPage(b1.Bough);
				NcPage nP1 = new NcPage(b.Bough, eR, true);
				NcPage nP2 = new NcPage(b1.Bough, eV, true);
				// pl and pl2 are the two XZ planes of b's bottom page, offset by plus and minus
				// half its sizeY.
				PlanePN pl = nP1.GetPlaneXZ(0.5 * nP1.sizeY);
				PlanePN pl2 = nP1.GetPlaneXZ(-0.5 * nP1.sizeY);
				ra.InterSection(pl);
				ra.InterSection(pl2);
				PlanePN pl3 = null;
				Vector3 v3 = nP1.matrixInvers.MultPoint(v);
				Vector3 v4 = nP1.matrixInvers.MultPoint(v2);
				// The side plane is chosen by which side of b's page the lower edge end lies on in
				// local Y. It is then taken into page-local coordinates.
				if (v3.y > 0.0)
				{
					pl3 = pl * nP1.matrixInvers;
				}
				else
				{
					pl3 = pl2 * nP1.matrixInvers;
				}
				// The rays along b1's two sides at ±half its sizeY are brought into b's frame and
				// hit with the chosen side plane. v5 and v6 are those hits, mapped back to world.
				RayXYZ ro = nP2.GetRay(0.5 * nP2.sizeY, 0.0) * nP1.matrixInvers;
				RayXYZ ro2 = nP2.GetRay(-0.5 * nP2.sizeY, 0.0) * nP1.matrixInvers;
				RayXYZ ra2 = ra * nP1.matrixInvers;
				Vector3 v5 = ro.InterSection(pl3);
				Vector3 v6 = ro2.InterSection(pl3);
				v5 = nP1.matrix.MultPoint(v5);
				v6 = nP1.matrix.MultPoint(v6);
				Vector3 vr = v2 - v6;
				Vector3 vi = v2 - v5;
				// Each normal is the XY direction toward v2 rotated 90° with z dropped, so the
				// planes are vertical. Example: vr (3,4,·) gives normal (−0.8,0.6,0).
				p = new PlanePN(v6, Vector3.Normalize(new Vector3(0.0 - vr.y, vr.x, 0.0)));
				p1 = new PlanePN(v5, Vector3.Normalize(new Vector3(0.0 - vi.y, vi.x, 0.0)));
				// When the lower end is off b's page origin in X, one plane is rebuilt
				// perpendicular in XY to the other. Its point becomes where a ray from v2 along
				// the other normal meets the side plane.
				if (Util.Abs(v3.x) > 0.001)
				{
					if (v3.x * (double)Math.Sign(v3.y) < 0.0)
					{
						RayXYZ r = new RayXYZ(false, v2, p1.Normal);
						p.Normal.x = 0.0 - p1.Normal.y;
						p.Normal.y = p1.Normal.x;
						p.Point = r.InterSection(pl3 * nP1.matrix);
					}
					else
					{
						RayXYZ r = new RayXYZ(false, v2, p.Normal);
						p1.Normal.x = p.Normal.y;
						p1.Normal.y = 0.0 - p.Normal.x;
						p1.Point = r.InterSection(pl3 * nP1.matrix);
					}
				}
				return true;
			}
			catch (Exception err)
			{
				Logging.Log(this, err);
				return false;
			}
		}

		/// <summary>
		/// A null bV, a null edge reference or an edge of type 7 places nothing. So does finding no
		/// partner valley or no planes.
		/// </summary>
		private void PlaceValleyJointSaw(BeamAngleValley bV, BaseObjectCollList valleys, ref bool placed)
		{
			try
			{
				if (bV == null)
				{
					return;
				}
				CyRoofEdge red = bV.roofEdgeReference as CyRoofEdge;
				if ((Vector3)red != null && !red.IsTyp(7))
				{
					Vector3 v = ((Vector3)red).Clone() as Vector3;
					Vector3 v2 = red.P2.Clone() as Vector3;
					if (v.z > v2.z)
					{
						Vector3 vs = v;
						v = v2;
						v2 = vs;
					}
					BeamAngleValley bV3 = null;
					// The partner is the first valley whose edge has an endpoint within 0.001 of
					// bV's lower end. Items that are not BeamAngleValley, such as valley boards,
					// are skipped.
					foreach (IBaseObject item in valleys)
					{
						AECNcNodeElement a = (AECNcNodeElement)item;
						BeamAngleValley bV2 = a as BeamAngleValley;
						if (bV2 != null && bV2.roofEdgeReference != null)
						{
							CyRoofEdge ed = bV2.roofEdgeReference as CyRoofEdge;
							if (((Vector3)ed).GetDistanceTo(v) < 0.001 || ed.P2.GetDistanceTo(v) < 0.001)
							{
								bV3 = bV2;
								break;
							}
						}
					}
					if (bV3 == null)
					{
						return;
					}
					CyRoofEdge ed2 = bV3.roofEdgeReference as CyRoofEdge;
					v = ((Vector3)ed2).Clone() as Vector3;
					v2 = ed2.P2.Clone() as Vector3;
					if (v.z > v2.z)
					{
						Vector3 vs = v;
						v = v2;
						v2 = vs;
					}
					PlanePN p = new PlanePN();
					PlanePN p2 = new PlanePN();
					if (!GetValleyJointPlanes(bV, bV3, ref p, ref p2))
					{
						return;
					}
					// The planes and the partner's upper end are shifted up by the roof level Z
					// before use on the beams.
					double levelZ = roof.GetLevelZ();
					p.Point.z += levelZ;
					p2.Point.z += levelZ;
					v2.z += levelZ;
					PlanePN p3 = p.Clone() as PlanePN;
					PlanePN p4 = p2.Clone() as PlanePN;
					// The cloned planes are flipped to face up the partner edge. Only these clones
					// go to bV's birdmouth event; the saw on the partner uses the unflipped
					// planes.
					Vector3 v3 = Vector3.Normalize(v2 - v);
					if (Vector3.DotProduct(v3, p3.Normal) < 0.0)
					{
						p3.Normal *= -1.0;
					}
					if (Vector3.DotProduct(v3, p4.Normal) < 0.0)
					{
						p4.Normal *= -1.0;
					}
					CncSaws.CNC_PlaceSaw(bV3.Bough, v2, p, p2, 0.0, false);
					AECEventArgs aa = new AECEventArgs(new ParaBirdmouthEvent(bV, p3, p4, null, true)
					{
						isAutoCnc = true
					}, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
					AECEvents.FireOnPlaceCnc(this, aa);
				}
			}
			catch (Exception err)
			{
				Logging.Log(this, err);
			}
		}

		/// <summary>
		/// AngelAndValleySetReferences runs before any placement. Node type 10019 beams are handled
		/// first and alone get saw joints against the other hip, valley and valley-board beams in
		/// bCL.
		/// </summary>
		private void PlaceAllHipValleyBirdmouths(BaseObjectCollList purlins)
		{
			try
			{
				AngelAndValleySetReferences();
				BaseObjectCollList bJ = roof.FindChildren(typeof(BeamAngleValley), true);
				BaseObjectCollList birdMNodes = new BaseObjectCollList();
				BaseObjectCollList bCL = new BaseObjectCollList();
				foreach (IBaseObject item in bJ)
                {
					BeamAngleValley bAV = (BeamAngleValley)item;
					if (bAV.Bough.Typ == 10019)
					{
						birdMNodes.Add(bAV);
					}
					else
					{
						bCL.Add(bAV);
					}
				}
				// Valley boards join only the second pass, so they get purlin birdmouths but no
				// valley saw joints.
				bCL.AddRange(roof.FindChildren(typeof(BeamValleyBoard), true));
				foreach (IBaseObject item in birdMNodes)
				{
					AECNcNodeElement bM = (AECNcNodeElement)item;
					if (!bM.IsManuel(ComponentManuelFlags.removed_CNC))
					{
						PlaceHipValleyBirdmouths(bM, purlins, bCL);
					}
				}
				// Beams flagged as manually removed for CNC are skipped in both passes.
				foreach (IBaseObject item in bCL)
				{
					AECNcNodeElement bM = (AECNcNodeElement)item;
					if (!bM.IsManuel(ComponentManuelFlags.removed_CNC))
					{
						PlaceHipValleyBirdmouths(bM, purlins, null);
					}
				}
			}
			catch (Exception err)
			{
				Logging.Log(this, err);
			}
		}
	}
}
