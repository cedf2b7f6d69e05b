/*
 * Links roof edges to the beams built along them and rebuilds those beams. CollectEdgeRays gathers
 * the edge rays of every roof surface below the roof, tags each ray's direction with its surface
 * and sorts the rays by the edge info's TypeID. Angle valleys are matched to rays by
 * FindNearestRay, which wants a nearby ray within 22.5° of the beam line. Valley boards are
 * matched by FindValleyBoardEdge, which prefers an edge in the board's own roof section. A matched
 * beam is bound both ways, with its Tag holding the edge and the edge info's NcComponent holding
 * the beam's node, and later passes refresh and rebuild its geometry. RebuildBeams creates beams
 * only for edges without an NcComponent, so clearing it first makes those edges candidates again.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyUtil;
using Brivelin.CyGUI;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia {
   public partial class RoofStaticalStructure {
      #region RoofEdgeAdjacency

      /// <summary>
      /// Ermittelt die winkelnächste RoofEdge
      /// </summary>
      internal
      CyRoofEdge FindNearestRoofEdge(Line3 line, RayXYZArray edges, CyRoofEdge exclude) {
         // Both overloads share FindNearestRay and return the roof edge stored in the ray's Tag.
         // They return null when no ray matches or the Tag is not a CyRoofEdge.
         RayXYZ foundEdge = this.FindNearestRay(line, edges, exclude);

         if(foundEdge != null) {
            return foundEdge.Tag as CyRoofEdge;
         }
         return null;
      }

      /// <summary>
      /// Ermittelt die winkelnächste RoofEdge
      /// </summary>
      internal
      CyRoofEdge FindNearestRoofEdge(Line3 line, RayXYZArray edges, CyRoofEdge exclude, ref RayXYZ retRayXYZ) {
         RayXYZ foundEdge = this.FindNearestRay(line, edges, exclude);

         if(foundEdge != null) {
            // retRayXYZ is written only on a match, so on a miss the caller keeps whatever value
            // it passed in.
            retRayXYZ = foundEdge as RayXYZ;
            return foundEdge.Tag as CyRoofEdge;
         }
         return null;
      }

      /// <summary>
      /// Ermittelt die winkelnächste RoofEdge
      /// </summary>
      private
      RayXYZ FindNearestRay(Line3 line, RayXYZArray edges, CyRoofEdge exclude) {
         try {
            RayXYZ currentRay = new RayXYZ(true, line.p1, line.p2);
            // The tolerance starts at a quarter of the beam ray's direction length. Below, it is
            // narrowed to the distance of each accepted candidate, so a later ray replaces the
            // current result only if LineAboutLine accepts it with that tighter bound.
            double approximate = currentRay.Dir.Length / 4.0;
            // dist is filled by LineAboutLine through ref; 1e99 only gives it a starting value.
            double dist = 1e99, angle = 0.0;
            RayXYZ ret = null;

            Vector3 nCurrentRay = Vector3.Normalize(currentRay.Dir);

            foreach(RayXYZ cCompareRay in edges.Rays) {
               // Skips the ray of the excluded edge; FindValleyBoardEdge uses this to look for a
               // second, different edge.
               if((exclude != null) && exclude.Equals(cCompareRay.Tag)) {
                  continue;
               }

               if(RayXYZ.LineAboutLine(currentRay, cCompareRay, approximate, ref dist)) {
                  Vector3 nCompareRay = Vector3.Normalize(cCompareRay.Dir);
                  // The absolute dot product of the unit directions is the cosine of the angle
                  // between the lines, ignoring which way each ray runs, so opposite rays also
                  // give 1.
                  angle = Util.Abs(Vector3.DotProduct(nCurrentRay, nCompareRay));

                  if(angle > 0.1) {
                     //auf die einzelnen Stellen runden.
                     //Rundungsfehler von 0.000000000001 Winkeln führten zu falschen Resultaten
                     if(angle > 0.9999999999) {
                        // Cosines above 0.9999999999 are set to exactly 1, so practically parallel
                        // lines evaluate to an angle of 0°.
                        angle = 1.0;
                     }

                     // Accepts lines at most 22.5° apart, which needs a cosine above about 0.924.
                     // For example 0.95 (about 18.2°) passes and 0.9 (about 25.8°) fails.
                     if(Util.RadiansToDegrees(Util.ACos(angle)) < 22.5) {
                        ret = cCompareRay;
                        approximate = dist;
                     }
                  }
               }
            }

            return ret;
         }
         catch(Exception ex) {
            // Any exception is logged and treated as no match.
            Logging.Log(this, ex);
            return null;
         }
      }

      /// <summary>
      /// Sucht bei einer Anstgratstrecke die Traufkanten
      /// der beiden Dachflächen
      /// </summary>
      private
      CyRoofEdge FindValleyBoardEdge(BeamValleyBoard beam, Line3 line, RayXYZArray edges) {
         RayXYZ tmp = null;

         return this.FindValleyBoardEdge(beam, line, edges, ref tmp);
      }

      /// <summary>
      /// Sucht bei einer Anstgratstrecke die Traufkanten
      /// der beiden Dachflächen
      /// </summary>
      private
      CyRoofEdge FindValleyBoardEdge(BeamValleyBoard beam, Line3 line, RayXYZArray edges, ref RayXYZ firstEdge) {
         try {
            // Finds the edge nearest to the board line, then the nearest edge other than that one.
            RayXYZ e1 = this.FindNearestRay(beam.EdgeCoords, edges, null);
            if(e1 == null) {
               return null;
            }
            RayXYZ e2 = this.FindNearestRay(beam.EdgeCoords, edges, e1.Tag as CyRoofEdge);

            CyRoofEdge rfe1 = e1.Tag as CyRoofEdge;

            if((e1 != null) && (e2 != null)) {
               CyRoofEdge rfe2 = e2.Tag as CyRoofEdge;
               BaseRoofSection sec1 = beam.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;

               // surf2 comes from the Tag that CollectEdgeRays sets on the ray direction. For rays
               // without it, the next call throws and the catch returns null.
               BaseRoofSurface surf2 = e2.Dir.Tag as BaseRoofSurface;
               BaseRoofSection sec2 = surf2.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;

               // When the second edge lies on a surface in the board's own roof section, it wins.
               // Otherwise, or when no second edge exists, the first edge is returned and written
               // to firstEdge.
               if(sec1.Equals(sec2)) {
                  firstEdge = e2;
                  return rfe2;
               }
            }

            firstEdge = e1;
            return rfe1;
         }
         catch(Exception ex) {
            Logging.Log(this, ex);
            return null;
         }
      }

      /// <summary>
      /// Setzt die NcComponent aller Dachkanten zurück
      /// </summary>
      internal
      void ResetNcComponents() {
         // Clears the node stored on every edge of every roof surface found recursively below the
         // roof, so the matching and rebuilding code treats all edges as unassigned.
         BaseObjectCollList cbl = roof.FindChildren(typeof(BaseRoofSurface), true);
         foreach(IBaseObject ibo_cc in cbl) {
            BaseRoofSurface bsf =
               (BaseRoofSurface)ibo_cc;

            if(bsf.RoofSurface != null) {
               foreach(RayXYZ ray in bsf.RoofSurface.GetEdges(true).Rays) {
                  CyRoofEdge ed = ray.Tag as CyRoofEdge;
                  if((ed != null) && (ed.Info != null)) {
                     ed.Info.NcComponent = null;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Builds two ray lists from all roof surface edges that carry edge info. aec gets TypeID 6,
      /// 7 and 8, and rfe gets 8 and 9, so type 8 rays land in both. Returns false only when both
      /// lists are empty.
      /// </summary>
      internal
      bool CollectEdgeRays(out RayXYZArray aec, out RayXYZArray rfe) {
         BaseObjectCollList cbl = roof.FindChildren(typeof(BaseRoofSurface), true);

         aec = new RayXYZArray();
         rfe = new RayXYZArray();

         foreach(IBaseObject ibo_cc in cbl) {
            BaseRoofSurface bsf =
               (BaseRoofSurface)ibo_cc;

            if(bsf.RoofSurface != null) {
               foreach(RayXYZ ray in bsf.RoofSurface.GetEdges(true).Rays) {
                  CyRoofEdge ed = ray.Tag as CyRoofEdge;
                  if((ed != null) && (ed.Info != null)) {
                     CyRoofEdgeInfo inf = ed.Info;

                     // Stores the owning surface on the ray direction's Tag; FindValleyBoardEdge
                     // reads it back to find the edge's roof section.
                     ray.Dir.Tag = bsf;

                     switch(inf.TypeID) {
                        case 6:
                        case 7:
                        case 8:
                           aec.Rays.Add(ray);
                           break;
                     }

                     switch(inf.TypeID) {
                        case 9:
                        case 8:
                           rfe.Rays.Add(ray);
                           break;
                     }
                  }
               }
            }
         }

         // A type 8 ray is counted in both totals.
         if(aec.Count + rfe.Count < 1) {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Hilfsfunktion, welche die Beziehung zwischen bereits erstellten
      /// Anstgratstrecken und RoofEdge herstellt
      /// </summary>
      public
      void AngelAndValleySetReferences() {
         try {
            RayXYZArray rayList1, rayList2;

            if(!CollectEdgeRays(out rayList1, out rayList2)) {
               return;
            }

            // After merging, type 8 rays appear twice in the combined list.
            rayList1.AddRange(rayList2);

            BaseObjectCollList beams = roof.FindChildren(typeof(BeamAngleValley), true);

            // Clears the node of every collected edge first, so edges that no beam matches end up
            // without one.
            foreach(object obj in rayList1.Rays) {
               CyRoofEdge eRFE = ((RayXYZ)obj).Tag as CyRoofEdge;
               if((CyRoofEdge)eRFE != (CyRoofEdge)null) {
                  CyRoofEdgeInfo rfeInfo = eRFE.Info;
                  if(rfeInfo != null) {
                     rfeInfo.NcComponent = null;
                  }
               }
            }

            foreach(IBaseObject ibo_cc in beams) {
               BeamAngleValley b = (BeamAngleValley)ibo_cc;
               // Each angle valley is matched against angle and valley-board edges alike. When
               // several beams match one edge, the last beam's Bough stays in NcComponent.
               CyRoofEdge rfe = this.FindNearestRoofEdge(b.EdgeCoords, rayList1, null);
               if((CyRoofEdge)rfe != (CyRoofEdge)null) {
                  CyRoofEdgeInfo rfeInfo = rfe.Info;

                  if(rfeInfo != null) {
                     // Binds both ways: the beam keeps the edge in roofEdgeReference and Tag, and
                     // the edge info keeps the beam's Bough.
                     b.roofEdgeReference = rfe;
                     b.Tag = rfe;
                     rfeInfo.NcComponent = b.Bough;
                  }
               }
            }
         }
         catch(Exception ex) {
            Logging.Log(this, ex);
         }
      }

      /// <summary>
      /// Überprüft ob das Anstgrat zugehörige Raygrat
      /// nicht bereits einer Anstgratstrecke zugeordnet ist.
      /// </summary>
      /// <param name="pd">Fortschrittsanzeige</param>
      /// <param name="beams">Die zu überprüfenden Bauteile</param>
      internal
      void RefreshBeamReferences(CyProgressDialog pd, BaseObjectCollList beams) {
         // Only beams from the given list are processed. Angle valleys are matched against
         // rayList1 (types 6 to 8) and valley boards against rayList2 (types 8 and 9). pd is only
         // incremented here, its maximum is not set, and no unassigned rays are collected.
         RayXYZArray rayList1, rayList2;

         if(!this.CollectEdgeRays(out rayList1, out rayList2)) {
            return;
         }

         BaseObjectCollList beams1 = new BaseObjectCollList();
         foreach(IBaseObject ibo_cc in beams) {
            AECElement aec_o = (AECElement)ibo_cc;

            if(aec_o is BeamAngleValley) {
               beams1.Add(aec_o);
            }
         }
         this.RefreshReferencesForBeams(beams1, pd, null, null, rayList1);
         beams1 = new BaseObjectCollList();
         foreach(IBaseObject ibo_cc in beams) {
            AECElement aec_o = (AECElement)ibo_cc;

            if(aec_o is BeamValleyBoard) {
               beams1.Add(aec_o);
            }
         }
         this.RefreshReferencesForBeams1(beams1, pd, null, null, rayList2);
      }

      /// <summary>
      /// Processes every angle valley and valley board below the roof, not a given list. Matched
      /// beams are appended to beams. When given, r1 and r2 receive all collected rays minus those
      /// the matched beams claim, leaving the unclaimed ones.
      /// </summary>
      internal
      void RefreshBeamReferences(CyProgressDialog pd, BaseObjectCollList beams, RayXYZArray r1, RayXYZArray r2) {
         try {
            RayXYZArray rayList1, rayList2;

            if(!CollectEdgeRays(out rayList1, out rayList2)) {
               return;
            }

            if(r1 != null)
               r1.AddRange(rayList1);

            if(r2 != null)
               r2.AddRange(rayList2);

            BaseObjectCollList beams2 = roof.FindChildren(typeof(BeamAngleValley), true);
            if(pd != null) {
               pd.OverallText = ResourceHelper.GetString("strRoofStructureProgressAnglerafters");
               // Each of the two refresh methods makes three passes that step the progress once
               // per matched beam, so the maximum allows three steps per collected ray.
               pd.OverallMaximum = 3 * (rayList1.Count + rayList2.Count);
            }

            this.RefreshReferencesForBeams(beams2, pd, beams, r1, rayList1);
            beams2 = roof.FindChildren(typeof(BeamValleyBoard), true);
            this.RefreshReferencesForBeams1(beams2, pd, beams, r2, rayList2);
         }
         catch(Exception ex) {
            Logging.Log(this, ex);
         }
      }

      /// <summary>
      /// Valley-board counterpart of RefreshReferencesForBeams. It matches through
      /// FindValleyBoardEdge and also stores the node on the matched edge's neighbour edges.
      /// </summary>
      private
      void RefreshReferencesForBeams1(BaseObjectCollList cclBeams, CyProgressDialog pd, BaseObjectCollList cclAngles, RayXYZArray rayAngles, RayXYZArray rfes) {
         // Reused across iterations, but only read right after a match, when FindValleyBoardEdge
         // has just set it.
         RayXYZ foundRoofEdgeRay = null;
         BaseObjectCollList cclRes = new BaseObjectCollList();

         foreach(IBaseObject ibo_cc in cclBeams) {
            BeamValleyBoard b = (BeamValleyBoard)ibo_cc;
            CyRoofEdge rfe = this.FindValleyBoardEdge(b, b.EdgeCoords, rfes, ref foundRoofEdgeRay);
            
            if((CyRoofEdge)rfe != (CyRoofEdge)null) {
               // The matched edge is parked on the first end point's Tag until the second pass
               // reads it back.
               b.EdgeCoords.p1.Tag = rfe;
               cclRes.Add(b);
               if(cclAngles != null) {
                  cclAngles.Add(b);
               }
               // Drops the claimed ray and its neighbour edge's ray from rayAngles, so only
               // unclaimed rays remain there.
               RemoveAssignedRays(rayAngles, foundRoofEdgeRay, rfe);
            } else {
               // A board with no matching edge is flagged as geometrically manual and left out of
               // all later passes.
               b.SetManuel(ComponentManuelFlags.geometrical);
            }
         }

         foreach(IBaseObject ibo_cc in cclRes) {
            BeamValleyBoard b = (BeamValleyBoard)ibo_cc;
            CyRoofEdge rfe = b.EdgeCoords.p1.Tag as CyRoofEdge;

            // Boards already flagged as manual keep their own Bough and only publish it on the
            // edge.
            if(b.IsManuel(ComponentManuelFlags.geometrical) == false) {
               NcNode n = b.GetNcNode(rfe);
               if(n != null) {
                  b.Bough = n;

                  // The new node is also stored on each neighbour edge returned for this edge and
                  // its parent surface, so those edges count as assigned as well.
                  Vector3List neighbours = BeamValleyBoard.GetNeighbourEdges(rfe, rfe.Info.ParentSurface);

                  if(neighbours != null) {
                     for(int i = 0; i < neighbours.Count; i++) {
                        CyRoofEdge rfe1 = neighbours[i] as CyRoofEdge;
                        if(rfe1 != (CyRoofEdge)null) {
                           rfe1.Info.NcComponent = n;
                        }
                     }
                  }

                  rfe.Info.NcComponent = n;
                  // When GetNcNode returns null, Tag is not set here, and the next pass refreshes
                  // the board only if Tag already held an edge.
                  b.Tag = rfe;
               }
            } else {
               b.Tag = rfe;
               rfe.Info.NcComponent = b.Bough;
            }

            if(pd != null) {
               ++pd.OverallValue;
            }
         }
         // Runs only after every board is bound, so all edge NcComponents are set before the first
         // RefreshedBeamValleyBoard call.
         foreach(IBaseObject ibo_cc in cclRes) {
            BeamValleyBoard b = (BeamValleyBoard)ibo_cc;
            CyRoofEdge rfe = b.Tag as CyRoofEdge;

            if((rfe != (CyRoofEdge)null) && (b.IsManuel(ComponentManuelFlags.geometrical) == false)) {
               RefreshedBeamValleyBoard(rfe, b);
            }
            if(pd != null) {
               ++pd.OverallValue;
            }
         }
         foreach(IBaseObject ibo_cc in cclRes) {
            BeamValleyBoard b = (BeamValleyBoard)ibo_cc;
            if(b.IsManuel(ComponentManuelFlags.geometrical) == false) {
               // Non-manual nodes are transformed by their own matrix combined with a shift along
               // Z by the roof's level height. ConstructSolidGeometry then runs for every matched
               // board, manual or not.
               b.Bough.TransformCoordinates(true, b.Bough.Matrix * Matrix34.Translation(0, 0, roof.GetLevelZ()));
            }
            b.ConstructSolidGeometry();

            if(pd != null) {
               ++pd.OverallValue;
            }
         }
      }

      /// <summary>
      /// Matches each angle valley to the nearest ray in valleys, then works through the matched
      /// beams in three passes. The passes bind beam and edge, refresh the beam from its edge, then
      /// move the node to roof level and rebuild the solid. Every beam is bound before any is
      /// refreshed, and each pass steps pd once per matched beam.
      /// </summary>
      private
      void RefreshReferencesForBeams(BaseObjectCollList cclBeams, CyProgressDialog pd, BaseObjectCollList cclAngles, RayXYZArray rayAngles, RayXYZArray valleys) {
         RayXYZ foundRoofEdgeRay = null;
         BaseObjectCollList cclRes = new BaseObjectCollList();

         foreach(IBaseObject ibo_cc in cclBeams) {
            BeamAngleValley b = (BeamAngleValley)ibo_cc;
            // foundRoofEdgeRay is only read right after a match, when FindNearestRoofEdge has just
            // set it.
            CyRoofEdge rfe = this.FindNearestRoofEdge(b.EdgeCoords, valleys, null, ref foundRoofEdgeRay);
            
            if((CyRoofEdge)rfe != (CyRoofEdge)null) {
               b.EdgeCoords.p1.Tag = rfe;
               cclRes.Add(b);
               if(cclAngles != null) {
                  cclAngles.Add(b);
               }
               RemoveAssignedRays(rayAngles, foundRoofEdgeRay, rfe);
            } else {
               // Unmatched beams get the geometric manual flag and skip the later passes.
               b.SetManuel(ComponentManuelFlags.geometrical);
            }
         }

         foreach(IBaseObject ibo_cc in cclRes) {
            BeamAngleValley b = (BeamAngleValley)ibo_cc;
            CyRoofEdge rfe = b.EdgeCoords.p1.Tag as CyRoofEdge;

            if(b.IsManuel(ComponentManuelFlags.geometrical) == false) {
               NcNode n = b.GetNcNode(rfe);
               if(n != null) {
                  b.Bough = n;
                  b.Tag = rfe;
                  // Unlike the valley-board variant, only the matched edge itself receives the
                  // node.
                  rfe.Info.NcComponent = n;
               }
            } else {
               b.Tag = rfe;
               rfe.Info.NcComponent = b.Bough;
            }

            if(pd != null) {
               ++pd.OverallValue;
            }
         }
         foreach(IBaseObject ibo_cc in cclRes) {
            BeamAngleValley b = (BeamAngleValley)ibo_cc;
            CyRoofEdge rfe = b.Tag as CyRoofEdge;

            if((rfe != (CyRoofEdge)null) && (b.IsManuel(ComponentManuelFlags.geometrical) == false)) {            
               this.RefreshedBeamAngleValley(rfe, b);
            }
            if(pd != null) {
               ++pd.OverallValue;
            }
         }
         foreach(IBaseObject ibo_cc in cclRes) {
            BeamAngleValley b = (BeamAngleValley)ibo_cc;
            if(b.IsManuel(ComponentManuelFlags.geometrical) == false) {
               b.Bough.TransformCoordinates(true, b.Bough.Matrix * Matrix34.Translation(0, 0, roof.GetLevelZ()));
            }
            b.ConstructSolidGeometry();

            if(pd != null) {
               ++pd.OverallValue;
            }
         }
      }
      /// <summary>
      /// Removes ray b from a, then removes the first ray whose Tag is the very object stored as
      /// c's neighbour edge, compared by reference. Nothing happens when a is null. c.Info must be
      /// non-null, which holds for edges from CollectEdgeRays because it keeps only edges with
      /// info.
      /// </summary>
      private
      static void RemoveAssignedRays(RayXYZArray a, RayXYZ b, CyRoofEdge c) {
         if(a != null) {
            a.Rays.Remove(b);

            if((CyRoofEdge)c.Info.NeighbourEdge != (CyRoofEdge)null) {
               RayXYZ ray = null;
               foreach(RayXYZ d in a.Rays) {
                  if((object)d.Tag == (object)c.Info.NeighbourEdge) {
                     ray = d;
                     break;
                  }
               }
               if(ray != null) {
                  a.Rays.Remove(ray);
               }
            }
         }
      }

      /// <summary>
      /// Full refresh that clears every edge's node first, so edges no beam matches afterwards end
      /// up unassigned.
      /// </summary>
      internal
      void RefreshBeamReferences(CyProgressDialog pd) {
         this.ResetNcComponents();
         this.RefreshBeamReferences(pd, null, null, null);
      }

      #endregion

      /// <summary>
      /// With all filters null, every edge qualifies and every NcComponent is cleared first, so
      /// creation is attempted for all qualifying edges.
      /// </summary>
      internal
      void RebuildBeams() {
         this.RebuildBeams(null, null, null);
      }

      /// <summary>
      /// Es werden Grate, Anstgrate und Docke beim Aufdach neu erzeugt
      /// </summary>
      /// <param name="ignoreArray">Dachkanten, für die Grate und Anstgrate erzeugt werden; null für alle</param>
      internal
      void RebuildBeams(RayXYZArray ignoreArray,RayXYZArray appendArray, BaseObjectCollList children) {
         try {
            // Each property set is looked up for its beam type and created with defaults when none
            // is registered.
            BeamAngleProperties angleProps = (BeamAngleProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BeamAngleValley), 0, typeof(BeamAngleProperties));
            if(angleProps == null) {
               angleProps = new BeamAngleProperties(typeof(BeamAngleValley), true);
            }

            // The valley properties are also looked up under the BeamAngleValley type; both sets
            // go to CreateAngleValley.
            BeamValleyProperties gratProps = (BeamValleyProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BeamAngleValley), 0, typeof(BeamValleyProperties));
            if(gratProps == null) {
               gratProps = new BeamValleyProperties(typeof(BeamAngleValley), true);
            }

            BeamValleyBoardProperties dockProps = (BeamValleyBoardProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BeamValleyBoard), 0, typeof(BeamValleyBoardProperties));
            if(dockProps == null) {
               dockProps = new BeamValleyBoardProperties(typeof(BeamValleyBoard), true);
            }

            BaseObjectCollList all = roof.FindChildren(typeof(BaseRoofSurface), true);

            foreach(IBaseObject ibo_cc in all) {
               BaseRoofSurface rfs = (BaseRoofSurface)ibo_cc;
               CyRoofSurface surface = rfs.RoofSurface;
               // This first pass handles curved surfaces only, whose points are the edges
               // themselves (cast to CyRoofEdge).
               if((surface != null) && surface.IsCurved) {
                  foreach(Vector3 pt in surface.Points) {
                     CyRoofEdge rfe = (CyRoofEdge)pt;
                     CyRoofEdgeInfo rfeInfo = rfe.Info;
                     if((rfeInfo != null) && (rfeInfo.NcComponent == null)) {
                        switch(rfeInfo.TypeID) {
                           case 9:
                              // Applies to a type 9 edge without a node that appendArray contains,
                              // or to any such edge when appendArray is null. The edge is made
                              // active, its neighbour edge inactive, and a valley board is
                              // created.
                              if(ContainsRay(rfe, appendArray)) {
                                 rfeInfo.IsActive = true;

                                 if(rfeInfo.NeighbourEdge != (CyRoofEdge)null) {
                                    rfeInfo.NeighbourEdge.Info.IsActive = false;
                                 }

                                 AECElement a = this.CreateValleyBoard(dockProps, rfs, rfe);
                                 if((children != null) && (a != null)) {
                                    children.Add(a);
                                 }
                              }
                              break;
                        }
                     }
                  }
               }
            }

            foreach(IBaseObject ibo_cc in all) {
               BaseRoofSurface rfs = (BaseRoofSurface)ibo_cc;

               if(rfs.RoofSurface != null) {
                  foreach(RayXYZ rr in rfs.RoofSurface.GetEdges(true).Rays) {
                     CyRoofEdge rfe = rr.Tag as CyRoofEdge;
                     if((rfe == null) || (rfe.Info == null)) {
                        continue;
                     }

                     CyRoofEdgeInfo rfeInfo = rfe.Info;

                     // A null ignoreArray means a full rebuild, so every edge's node is dropped
                     // and all active edges qualify again. With a list, edges that already carry a
                     // node are kept.
                     if(ignoreArray == null) {
                        rfeInfo.NcComponent = null;
                     }

                     if((rfeInfo.IsActive == true) && (rfeInfo.NcComponent == null)) {
                        switch(rfeInfo.TypeID) {
                           case 6:
                           case 7:
                              // ignoreArray acts as an include list: ContainsRay returns true for
                              // null and otherwise only for rays listed in it.
                              if(ContainsRay(rr, ignoreArray)) {
                                 AECElement a = this.CreateAngleValley(angleProps, gratProps, rfs, rfe, rfeInfo);
                                 if((children != null) && (a != null)) {
                                    children.Add(a);
                                 }
                              }
                              break;
                           case 8:
                              // Type 8 edges get an angle valley only when neither the parent nor
                              // the neighbour surface is curved.
                              if(ContainsRay(rr, ignoreArray) && rfeInfo.ParentSurface.IsCurved == false && rfeInfo.NeighbourSurface.IsCurved == false) {
                                 AECElement a = this.CreateAngleValley(angleProps, gratProps, rfs, rfe, rfeInfo);
                                 if((children != null) && (a != null)) {
                                    children.Add(a);
                                 }
                              }
                              break;
                        }
                     }
                     // This check ignores IsActive, so a type 9 edge gets a valley board whether
                     // active or not, provided appendArray contains it or is null.
                     if(rfeInfo.NcComponent == null) {
                        switch(rfeInfo.TypeID) {
                           case 9:
                              if(ContainsRay(rfe, appendArray)) {
                                 AECElement a = this.CreateValleyBoard(dockProps, rfs, rfe);
                                 if((children != null) && (a != null)) {
                                    children.Add(a);
                                 }
                              }
                              break;
                        }
                     }
                  }
               }
            }
         }
         catch(Exception ex) {
            Logging.Log(this, ex);
         }
      }

      /// <summary>
      /// Returns true for a null list. Otherwise origin and direction must match within 1e-5, so a
      /// ray running the opposite way along the same line does not match.
      /// </summary>
      private static
      bool ContainsRay(RayXYZ x, RayXYZArray a) {
         if(a == null) {
            return true;
         }
         foreach(RayXYZ z in a.Rays) {
            if(z.Org.NearEqual(x.Org, 0.00001) && z.Dir.NearEqual(x.Dir, 0.00001)) {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Same test for an edge: the edge point must match a ray's origin and its NextEdge the ray's
      /// End, both within 1e-5.
      /// </summary>
      private static
      bool ContainsRay(CyRoofEdge y, RayXYZArray a) {
         if(a == null) {
            return true;
         }
         foreach(RayXYZ z in a.Rays) {
            if(z.Org.NearEqual(y, 0.00001) && z.End.NearEqual(y.NextEdge, 0.00001)) {
               return true;
            }
         }

         return false;
      }
   }
}
