namespace FenviVan.MelvaTix.IxreTia
{
    using System;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct;
    using Brivelin.CyNcStruct.CAM;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using Brivelin.CyUtil;
    using FenviVan.MelvaTix.Elements.Beams;
    using FenviVan.MelvaTix.Elements.Roof;

    /// <summary>
    /// Fasst alle Funktionalität zusammen, die man benötigt um die Sparren und Formbalken eines Daches voll zuschneiden zu können.
    /// </summary>
    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// Schneidet den Sparren vom transformierten Sparrenblatt ausgehend vorne ab.
        /// </summary>
        /// <remarks>
        /// <para>Nur in der DLL benutzte Funktion.</para>
        /// <para>Die Liste Rays stellt die Abschnitte des transformierten Sparrengrundrisses dar, in welche das Sparrenblatt unterteilt wird. Sollte das
        /// Sparrenblatt nicht unterteilt werden, handelt es sich bei der Liste nur um 1 Element ("grosser-Bereich"-Struktur,"oberer-Transformierter-Gratsparren").
        /// Die einzelnen Abschnitte können jeweils eine entsprechende CutType haben. Den einzelnen Abschnitte wird anhand der Kreuzungspunkte der Schnittpunkte der 
        /// Schnittebene mit jeweils gegenüberliegendes Paar von Ecken (of BeamСut) ermittelt. Weil diese Ecken natürlich, nachdem der Sparren transformiert wird,
        /// zusammenfallen können, werden hier die IDs der entsprechenden Ecken verglichen.</para>
        /// </remarks>
        /// <param name="prevCrease">The crease data obj.</param>
        /// <param name="rayEdge">The crease edge ray.</param>
        /// <param name="ncNodes">A coll. with <see cref="T:Brivelin.CyNcStruct.NcNode" /> to place the plane onto.</param>
        /// <param name="Offset">An offset (height).</param>
        /// <param name="doubleRoof">1 if the roof has a double roof.</param>
        /// <returns>True on success.</returns>
        private bool CutRaftersAtEdge(Crease prevCrease, CyRoofEdge rayEdge, NcBaseObjCollection ncNodes, double Offset, bool doubleRoof)
        {
            CyRoofEdgeInfo eInfo;

            try
            {
                // An empty node collection counts as success because there is nothing to cut. A
                // missing edge info counts as failure.
                if (ncNodes.Count < 1)
                {
                    return true;
                }
                eInfo = rayEdge.Info;
                if (eInfo == null)
                {
                    return false;
                }
                switch (eInfo.TypeID)
                {
                    case 1:
                        {
                            RayXYZ ray = null;
                            CreasePairConnInfo axis = null;
                            Vector3 planeNormal = null;
                            Vector3 Norm2Plane = null;
                            Vector3 Norm1Plane = null;
                            double projection = 0.0;
                            if (prevCrease.GetRafterHeadPlaneDirs(ref planeNormal, ref Norm2Plane, ref Norm1Plane))
                            {
                                double cutOffset = 0.0;
                                if (prevCrease.Rafter.CutType1 == eRafterCutType.eCT_VertCuted)
                                {
                                    cutOffset = 0.0;
                                }
                                foreach (NcNode ncNode in ncNodes)
                                {
                                    if (CreasePairConnInfo.FromNode(ncNode, out ray, out axis))
                                    {
                                        Vector3 sawPoint = null;
                                        Vector3 edgePoint = null;
                                        // A node is cut here only if this edge is its begin or end
                                        // edge. Nodes that reach this method without touching the
                                        // edge are skipped.
                                        if (rayEdge == axis.mEdgeOnBegin)
                                        {
                                            // The saw reference point lies 10 units before the
                                            // rafter start, against the plan direction, so it is
                                            // always outside the rafter body. Example: Org (0,0,0)
                                            // and Dir (4,0,0) give a saw point at (-10,0,0).
                                            sawPoint = new Vector3(ray.Org - (Vector3.Normalize(ray.Dir) * 10.0));
                                            edgePoint = new Vector3(ray.Org);
                                        }
                                        else
                                        {
                                            if (!(rayEdge == axis.mEdgeOnEnd))
                                            {
                                                continue;
                                            }
                                            // At the end edge, the saw reference point lies 10
                                            // units past Org + Dir. Example: Org (0,0,0) and Dir
                                            // (4,0,0) give (14,0,0), while the cut plane itself
                                            // passes through the end point (4,0,0).
                                            sawPoint = new Vector3((ray.Org + ray.Dir) + (Vector3.Normalize(ray.Dir) * 10.0));
                                            edgePoint = ray.Org + ray.Dir;
                                        }
                                        PlanePN sawPlane = null;
                                        PlanePN sawPlane2 = null;
                                        if (doubleRoof)
                                        {
                                            sawPlane = new PlanePN(edgePoint, prevCrease.GetRafterDoubleRoofCut());
                                            // The plane point and the saw point are both raised by
                                            // Offset. CutRafters passes the roof level Z, the same
                                            // height RaiseRafterNodesToRoofLevel adds to every rafter node, so plane and
                                            // node stay at the same height.
                                            sawPlane.Point.z += Offset;
                                            sawPoint.z += Offset;
                                            // For a double roof, the cut projection comes from the
                                            // crease. Otherwise projection stays 0.0.
                                            projection = prevCrease.DoubleRoofCutProjection;
                                        }
                                        else
                                        {
                                            sawPlane = new PlanePN(edgePoint - (planeNormal * cutOffset), planeNormal);
                                            sawPlane.Point.z += Offset;
                                            sawPoint.z += Offset;
                                            if (Norm1Plane != null)
                                            {
                                                // The second saw plane is built only when the crease
                                                // delivers a third direction. Without Norm1Plane the
                                                // head is cut with one plane.
                                                sawPlane2 = new PlanePN(sawPlane.Point + Norm2Plane, Norm1Plane);
                                            }
                                        }
                                        CncSaws.CNC_PlaceSaw(ncNode, sawPoint, sawPlane, sawPlane2, projection, false);
                                    }
                                }
                            }
                        }
                        break;

                    case 5:
                    case 10:
                        {
                            CyRoofSurface neighbourSurface = eInfo.NeighbourSurface;
                            if (neighbourSurface == null)
                            {
                                return true;
                            }
                            double rafterHeight = 0.0;
                            CyRoofCreaseBase crease = neighbourSurface.Crease;
                            if ((crease != null) && (prevCrease.CreaseReference != null))
                            {
                                // The rafter height offsets the cut only when the neighbour crease
                                // is both further along Y and steeper, or both nearer and flatter.
                                // In all other cases the cut stays at height 0.0.
                                if ((crease.Pos.y > prevCrease.CreaseReference.Pos.y) && (crease.Pitch > prevCrease.CreaseReference.Pitch))
                                {
                                    rafterHeight = prevCrease.Rafter.Height;
                                }
                                if ((crease.Pos.y < prevCrease.CreaseReference.Pos.y) && (crease.Pitch < prevCrease.CreaseReference.Pitch))
                                {
                                    rafterHeight = prevCrease.Rafter.Height;
                                }
                                // A dormer shed on either side overrides the choice above. The
                                // height then always comes from the neighbour crease's rafter,
                                // because later assignments replace earlier ones.
                                if ((crease is CyDormerCreaseShed) && (crease.CreaseDataReference != null))
                                {
                                    rafterHeight = (crease.CreaseDataReference as RoofCrease).Rafter.Height;
                                }
                                if ((prevCrease.CreaseReference is CyDormerCreaseShed) && (crease.CreaseDataReference != null))
                                {
                                    rafterHeight = (crease.CreaseDataReference as RoofCrease).Rafter.Height;
                                }
                            }
                            // The section plane is the neighbour surface's own plane through its
                            // first point, so the rafter is cut flush against that face.
                            PlanePN section = new PlanePN(neighbourSurface.Points[0].Clone() as Vector3, neighbourSurface.GetPolygonPlane().Normal, null);
                            this.CutRafterNodesAtPlane(rayEdge, ncNodes, section, null, rafterHeight, Offset);
                            break;
                        }

                    case 2:
                        {
                            Vector3 edgeVector = new Vector3(rayEdge.P2 - rayEdge);
                            PlanePN ridgePlane = null;
                            double projection = prevCrease.ParentSection.RafterRidgeCutProjection;
                            if (prevCrease.RafterRidgeType == eRafterRidgeType.BIRDSMOUTH)
                            {
                                // (-y, x, 0) turns the plan edge direction by 90°
                                // counter-clockwise, which gives a vertical plane through the
                                // edge. Example: edge (3,4,0) gives normal (-0.8,0.6,0).
                                ridgePlane = new PlanePN(new Vector3(rayEdge), Vector3.Normalize(new Vector3(-edgeVector.y, edgeVector.x, 0.0)));
                                this.CutRafterNodesAtPlane(rayEdge, ncNodes, ridgePlane, null, projection, Offset);
                            }
                            else if (prevCrease.RafterRidgeType == eRafterRidgeType.EXACT)
                            {
                                // An exact ridge cut is delegated together with the crease data.
                                // Only the birdsmouth case uses the section's ridge cut
                                // projection.
                                this.CutRafterNodesAtExactRidge(prevCrease, rayEdge, ncNodes, Offset);
                            }
                            break;
                        }

                    case 3:
                        {
                            Vector3 edgeVector = new Vector3(rayEdge.P2 - rayEdge);
                            // Same vertical plane through the edge as for the ridge, with no extra
                            // projection.
                            PlanePN section = new PlanePN(new Vector3(rayEdge), Vector3.Normalize(new Vector3(-edgeVector.y, edgeVector.x, 0.0)));
                            this.CutRafterNodesAtPlane(rayEdge, ncNodes, section, null, 0.0, Offset);
                            break;
                        }

                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        {
                            // If a node is found for this edge, the cut plane is taken from that
                            // node's geometry. Otherwise the code falls back to the vertical plane
                            // through the edge.
                            NcNode info = this.GetEdgeBeamNode(rayEdge);
                            if (info != null)
                            {
                                PlanePN sectionPlane = null;
                                switch (info.Typ)
                                {
                                    case 10021:
                                        {
                                            int bottomPage = (int)NcPage.GetBottomPage(info);
                                            NcPage page = new NcPage(info, NcPage.Page(bottomPage), false);
                                            // For this node type the cut lies in the XY plane at
                                            // the top of the bottom page (sizeZ).
                                            sectionPlane = page.GetPlaneXY(page.sizeZ);
                                            break;
                                        }
                                    case 10024:
                                        if (eInfo.ParentSurface == null)
                                        {
                                            // Without a parent surface, the plane is taken from
                                            // the crease matrix applied to a reference plane at z
                                            // = 1 with an X normal.
                                            sectionPlane = prevCrease.GetMatrix() * new PlanePN(new Vector3(0.0, 0.0, 1.0), new Vector3(1.0, 0.0, 0.0));
                                            sectionPlane.Point.z -= roof.GetLevelZ();
                                        }
                                        else
                                        {
                                            sectionPlane = new PlanePN(eInfo.ParentSurface.Points[0].Clone() as Vector3, eInfo.ParentSurface.GetPolygonPlane().Normal, null);
                                            sectionPlane.Point.z -= roof.GetLevelZ();
                                        }
                                        break;

                                    default:
                                        {
                                            NcPage sidePage = new NcPage(info, eRefPageTyp.SIDE_X, true);
                                            Vector3 nodeAxis = ((NcNode)ncNodes[0]).Matrix.MultNormalNotNormalize(new Vector3(1.0, 0.0, 0.0));
                                            double offsetY = 0.0;
                                            Vector3 localAxis = sidePage.matrixInvers.MultNormalNotNormalize(nodeAxis);
                                            // The side face to cut against is chosen from the sign
                                            // of the rafter axis in the page's local Y. Type 10020
                                            // uses the opposite sign rule from all other types, so
                                            // the cut lands on the face turned towards the rafter.
                                            if (((info.Typ == 10020) && (localAxis.y < 0.0)) || ((info.Typ != 10020) && (localAxis.y > 0.0)))
                                            {
                                                // Half the page width moves the plane from the page
                                                // centre to one side face. Example: sizeY 0.12 gives
                                                // ±0.06.
                                                offsetY = -0.5 * sidePage.sizeY;
                                            }
                                            else
                                            {
                                                offsetY = 0.5 * sidePage.sizeY;
                                            }
                                            // A rafter axis pointing downwards mirrors the chosen
                                            // side. The -0.001 tolerance keeps near-horizontal
                                            // axes from flipping.
                                            if (nodeAxis.z < -0.001)
                                            {
                                                offsetY *= -1.0;
                                            }
                                            sectionPlane = sidePage.GetPlaneXZ(offsetY);
                                            break;
                                        }
                                }
                                if (sectionPlane != null)
                                {
                                    // The roof level is removed here, unless type 10024 already
                                    // removed it, because CutRafterNodesAtPlane raises the plane again by Offset.
                                    if (info.Typ != 10024)
                                    {
                                        sectionPlane.Point.z -= roof.GetLevelZ();
                                    }
                                    this.CutRafterNodesAtPlane(rayEdge, ncNodes, sectionPlane, null, 0.0, Offset);
                                }
                            }
                            else
                            {
                                Vector3 edgeVector = new Vector3(rayEdge.P2 - rayEdge);
                                PlanePN section = new PlanePN(new Vector3(rayEdge), Vector3.Normalize(new Vector3(-edgeVector.y, edgeVector.x, 0.0)));
                                this.CutRafterNodesAtPlane(rayEdge, ncNodes, section, null, 0.0, Offset);
                            }
                            break;
                        }

                    case 12:
                        {
                            Matrix34 matrix = prevCrease.GetMatrix();
                            Vector3 normal = matrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
                            // The cut normal is perpendicular both to the edge and to the crease's
                            // local Z, so the plane contains the edge and that axis.
                            Vector3 sectionNormal = Vector3.CrossProduct(Vector3.Normalize(rayEdge.P2 - rayEdge), normal);
                            // A near-zero cross product means the edge runs along the crease Z
                            // axis. No plane is defined then, and no cut is made.
                            if (sectionNormal.Length > 0.00001)
                            {
                                PlanePN section = new PlanePN(new Vector3(rayEdge), sectionNormal);
                                this.CutRafterNodesAtPlane(rayEdge, ncNodes, section, null, 0.0, Offset);
                            }
                            break;
                        }

                    default:
                        {
                            Vector3 edgeVector = new Vector3(rayEdge.P2 - rayEdge);
                            PlanePN section = new PlanePN(new Vector3(rayEdge), Vector3.Normalize(new Vector3(-edgeVector.y, edgeVector.x, 0.0)));
                            this.CutRafterNodesAtPlane(rayEdge, ncNodes, section, null, 0.0, Offset);
                            break;
                        }
                }
                return true;

            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false, so one failing edge does not stop
                // the caller's loop.
                Logging.Log(this, ex);
                return false;
            }
        }

        /// <summary>
        /// Liefert alle Sparren eines Dachs inclusive deren Projektionsrichtung.
        /// </summary>
        /// <remarks>
        /// Die projizierten Sparren sind modifiziert um 90° um ihre Längsachse rotiert.
        /// </remarks>
        /// <param name="creaseElement">The current element.</param>
        /// <param name="rafters">A coll. with <see cref="T:FenviVan.MelvaTix.Elements.Beams.BeamRafter" /> to transform.</param>
        /// <returns>
        /// Alle Sparren eines Dachs inclusive deren Projektionsrichtung.
        /// </returns>
        internal RayXYZArray GetRafterPlanDirections(BaseRoofCrease creaseElement, BaseObjectCollList rafters)
        {
            RayXYZArray planRays = new RayXYZArray();
            if (rafters == null)
            {
                return planRays;
            }
            if (rafters.Count < 1)
            {
                return planRays;
            }
            // The crease transformation data is built on demand before its matrix yz is used.
            if (creaseElement.yy == null)
            {
                creaseElement.ComputeCreaseFrame();
            }
            PlanePN section = new PlanePN(new Vector3(), new Vector3(0.0, 0.0, 1.0));
            Vector3 xAxis = new Vector3(1.0, 0.0, 0.0);
            foreach (IBaseObject baseObject in rafters)
            {
                BeamRafter rafter = (BeamRafter)baseObject;
                RafterAxisProps data = new RafterAxisProps();
                data.parentBeam = rafter;
                Matrix34 matrix = rafter.Bough.ComputeGlobalMatrix() * creaseElement.yz;
                RayXYZ ray = new RayXYZ(false, matrix.Origin, matrix.MultNormalNotNormalize(xAxis), data);
                // Dropping z before normalising makes Dir a unit vector in plan. Example: (3,0,4)
                // becomes (1,0,0).
                ray.Dir.z = 0.0;
                ray.Dir.Normalize();
                // Origins already within 0.00001 of z = 0 are kept as they are. If no intersection
                // is found, the unprojected origin is kept.
                if (Math.Abs(ray.Org.z) > 0.00001)
                {
                    Vector3 axis = matrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
                    Vector3 intersection = section.Intersection(ray.Org, ray.Org + axis);
                    if (intersection != null)
                    {
                        ray.Org.CopyValuesFrom(intersection);
                    }
                }
                planRays.Add(ray);
            }
            return planRays;
        }

        /// <summary>
        /// Liefert Infos zum Schnitt aller Sparrenblätter mit ihren Projektionsstrahlen.
        /// </summary>
        /// <remarks>
        /// <para>Transformiert die Sparren auf die XY-Ebene. Projiziert die Sparren an der für sie typischen Projektionsrichtung. Liefert für den Schnitt jedes
        /// Projektionsstrahl mit der 0-Ebene die zugehörigen Infos der Strahlen.</para>
        /// </remarks>
        /// <param name="creaseElement">The current element.</param>
        /// <param name="rafters">A coll. with <see cref="T:FenviVan.MelvaTix.Elements.Beams.BeamRafter" /> to transform.</param>
        /// <returns>Alle Sparren eines Dachs inclusive deren Projektionsstrahlen und den Schnittpunkten mit der 0-Ebene.</returns>
        internal RayXYZArray ProjectRaftersToPlan(BaseRoofCrease creaseElement, BaseObjectCollList rafters)
        {
            RayXYZArray planRays = new RayXYZArray();
            if (rafters == null)
            {
                return planRays;
            }
            if (rafters.Count < 1)
            {
                return planRays;
            }
            if (creaseElement.yy == null)
            {
                creaseElement.ComputeCreaseFrame();
            }
            PlanePN section = new PlanePN(new Vector3(), new Vector3(0.0, 0.0, 1.0));
            foreach (IBaseObject baseObject in rafters)
            {
                BeamRafter rafter = (BeamRafter)baseObject;
                RafterAxisProps data = new RafterAxisProps();
                data.parentBeam = rafter;
                Matrix34 matrix = rafter.Bough.ComputeGlobalMatrix() * creaseElement.yz;
                // The rafter length comes from its first parameter and is clamped to at least
                // 0.001, so Dir never has zero length. Example: a length of 0 gives Dir length
                // 0.001 before the matrix.
                Vector3 length = new Vector3(Util.Max(rafter.Bough.Parameter[0].mVal.dVal, 0.001), 0.0, 0.0);
                RayXYZ ray = new RayXYZ(false, matrix.Origin, matrix.MultNormalNotNormalize(length), data);
                if (Math.Abs(ray.Org.z) > 0.00001)
                {
                    Vector3 axis = matrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
                    Vector3 intersection = section.Intersection(ray.Org, ray.Org + axis);
                    if (intersection != null)
                    {
                        ray.Org.CopyValuesFrom(intersection);
                    }
                }
                // The end point is also dropped onto z = 0 along local Z, so Dir spans the
                // rafter's plan footprint instead of its sloped length.
                if (Math.Abs(ray.Dir.z) > 0.00001)
                {
                    Vector3 upAxis = matrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
                    Vector3 end = ray.End;
                    Vector3 endIntersection = section.Intersection(end, end + upAxis);
                    if (endIntersection != null)
                    {
                        ray.Dir = endIntersection - ray.Org;
                    }
                }
                planRays.Add(ray);
            }
            return planRays;
        }

        /// <summary>
        /// Liefert Infos zum Schnitt von Sparren die gerade gekürzt wurden mit ihren Projektionsstrahlen.
        /// </summary>
        /// <remarks>
        /// <para>Ermittelt die Sparren aus <paramref name="raftersOld" />, die in <paramref name="rafters" /> nicht mehr vorkommen, und schneidet diese über
        /// <see cref="M:FenviVan.MelvaTix.IxreTia.RoofStaticalStructure.ComputeRafterCuts(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease,Brivelin.CyCore.Collections.BaseObjectCollList,Brivelin.CyCore.Collections.BaseObjectCollList,Brivelin.CyCore.Collections.BaseObjectCollList,Brivelin.CyNcStruct.Lib3D.RayXYZArray)" /> zu.</para>
        /// </remarks>
        /// <param name="creaseElement">The current element.</param>
        /// <param name="rafters">A coll. with <see cref="T:FenviVan.MelvaTix.Elements.Beams.BeamRafter" /> to transform (already cuted).</param>
        /// <param name="raftersOld">A coll. with <see cref="T:FenviVan.MelvaTix.Elements.Beams.BeamRafter" /> (already cuted).</param>
        /// <param name="rays">A Ray coll. with some rafter info.</param>
        /// <returns>Alle Sparren eines Dachs inclusive deren Projektionsstrahlen und den Schnittpunkten mit der 0-Ebene.</returns>
        internal RayXYZArray ComputeRemovedRafterCuts(BaseRoofCrease creaseElement, BaseObjectCollList rafters, BaseObjectCollList raftersOld, RayXYZArray rays)
        {
            // Both crease preparations run unconditionally, so the matrices reflect the current
            // state even if they were built before.
            creaseElement.ComputeCreaseFrame();
            creaseElement.RefreshCreaseFrame();
            BaseObjectCollList list = new BaseObjectCollList();
            RayXYZArray welt = this.ProjectRaftersToPlan(creaseElement, rafters);
            RayXYZArray oldRays = this.ProjectRaftersToPlan(creaseElement, raftersOld);
            RayXYZArray removedRays = new RayXYZArray();
            foreach (RayXYZ ray in oldRays.Rays)
            {
                // An old rafter is treated as removed only if no new rafter ray matches it and it
                // has not been collected already.
                if ((this.FindSameRay(ray, welt) == null) && (this.FindSameRay(ray, removedRays) == null))
                {
                    bool alreadyCollected = false;
                    RafterAxisProps tag = ray.Tag as RafterAxisProps;
                    foreach (RayXYZ removedRay in removedRays.Rays)
                    {
                        RafterAxisProps removedTag = removedRay.Tag as RafterAxisProps;
                        // A rafter is taken only once even if it yields several rays. Tags with no
                        // parent beam are never treated as duplicates.
                        if ((tag.parentBeam != null) && tag.parentBeam.Equals(removedTag.parentBeam))
                        {
                            alreadyCollected = true;
                            break;
                        }
                    }
                    if (!alreadyCollected)
                    {
                        removedRays.Add(ray);
                    }
                }
            }
            foreach (RayXYZ removedRay in removedRays.Rays)
            {
                RafterAxisProps removedTag = removedRay.Tag as RafterAxisProps;
                list.Add(removedTag.parentBeam);
            }
            // Only the removed rafters are recut. The null old list makes ProjectRaftersToPlan return an empty
            // array, so nothing is filtered out as already cut.
            return this.ComputeRafterCuts(creaseElement, list, null, null, rays);
        }

        /// <summary>
        /// Schneidet die Sparren eines Dachbereichs an den Kanten seiner Dachflächen zu.
        /// </summary>
        /// <remarks>
        /// <para>Ortkanten werden nicht bearbeitet. Sparren, die an Graten bzw. Kehlen geschnitten werden, erhalten die entsprechende Bauteilvariante.</para>
        /// </remarks>
        /// <param name="creaseElement">The current element.</param>
        public void CutRafters(BaseRoofCrease creaseElement)
        {
            try
            {
                bool doubleRoof = false;
                // The crease type CreaseWithoutDoubleRoofCut never gets the double-roof cut, even when the properties ask
                // for one.
                if (creaseElement.CreaseProperties.Data.WithDoubleRoof && !(creaseElement is CreaseWithoutDoubleRoofCut))
                {
                    doubleRoof = true;
                }
                // Verge creases are left uncut, so no variant names change for them.
                if (creaseElement.CreaseProperties.Data.IsVerge)
                {
                    return;
                }
                double levelZ = this.roof.GetLevelZ();
                RayXYZArray rays = creaseElement.ys;
                if ((rays == null) || (rays.Count < 1))
                {
                    return;
                }
                // Each crease edge gathers every rafter node that begins or ends on it, and all of
                // them are cut together in one call to CutRaftersAtEdge.
                foreach (RayXYZ edgeRay in creaseElement.GetEdgeRays(true).Rays)
                {
                    CyRoofEdge edge = edgeRay.Tag as CyRoofEdge;
                    NcBaseObjCollection ncNodes = new NcBaseObjCollection();
                    foreach (RayXYZ rafterRay in rays.Rays)
                    {
                        CreasePairConnInfo axis = CreasePairConnInfo.FromAxis(rafterRay);
                        if (axis != null)
                        {
                            if ((edge == axis.mEdgeOnBegin) || (edge == axis.mEdgeOnEnd))
                            {
                                RafterAxisProps tag = rafterRay.Tag as RafterAxisProps;
                                ncNodes.Add(tag.ncNode);
                                if (edge.Info != null)
                                {
                                    switch (edge.Info.TypeID)
                                    {
                                        case 6:
                                        case 7:
                                            // Hip (6, 7) and valley (8, 9) flags are only ever
                                            // set, never reset. A rafter touching both kinds keeps
                                            // both flags.
                                            tag.isCutedOnHipEdge = true;
                                            break;

                                        case 8:
                                        case 9:
                                            tag.isCutedOnValleyEdge = true;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    this.CutRaftersAtEdge(creaseElement.CreaseProperties.Data, edge, ncNodes, levelZ, doubleRoof);
                }
                foreach (RayXYZ rafterRay in rays.Rays)
                {
                    RafterAxisProps tag = rafterRay.Tag as RafterAxisProps;
                    if ((tag != null) && (tag.parentBeam != null))
                    {
                        // The variant name depends on the flags: both flags give hipAndValleyRafterName, hip only
                        // gives hipRafterName, valley only gives valleyRafterName. A rafter with neither flag keeps its
                        // name.
                        if (tag.isCutedOnHipEdge && tag.isCutedOnValleyEdge)
                        {
                            tag.parentBeam.Bough.Name = hipAndValleyRafterName;
                        }
                        else if (tag.isCutedOnHipEdge && !tag.isCutedOnValleyEdge)
                        {
                            tag.parentBeam.Bough.Name = hipRafterName;
                        }
                        else if (!tag.isCutedOnHipEdge && tag.isCutedOnValleyEdge)
                        {
                            tag.parentBeam.Bough.Name = valleyRafterName;
                        }
                        // The solid is rebuilt for every tagged rafter, even when its name did not
                        // change, so the saw cuts take effect.
                        tag.parentBeam.ConstructSolidGeometry();
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are only logged, so a failure can leave some rafters cut and others
                // not.
                Logging.Log(this, exception);
            }
        }

        /// <summary>
        /// Ermittelt alle Sparren eines Dachs die von 2 Flächen gleichzeitig geschnitten werden.
        /// </summary>
        /// <remarks>
        /// <para>Alle Sparren eines Dachs (transformiert auf die XY-Ebene in der Methode ProjectRaftersToPlan) inclusive deren Projektionsstrahlen und den Schnittpunkten mit der 0-Ebene
        /// werden hinsichtlich des Schnitts an Dachflächen/Serien-Dachflächen betrachtet. Es werden jeweils die Sparrenstücke im Grundriss ermittelt,
        /// die von den Dachflächen/Serien-Dachflächen geeschnitten werden. Die ausgewählten Sparrenstücken liegen zweimal im Grundriss vor, von der jeweils 
        /// entsprechenden Fläche, die geschnitten wird. Anhand der ID des Schnittstrahl wird aber ermittelt, ob es sich hier ein und dasselben Stück vom Sparren handelt 
        /// (Objekt1.Typ=PageID-des-Strahls). Dies erfolgt, da die Ecken des Strahls, im Grundriss betrachtet, unter Umständen zusammenliegen können, so dass eine 
        /// Gleichheit der resultierenden Vektoren folgt. Also werden die ausgewählten Sparrenstücke anhand ihrer ID hinsichtlich der transformierten und der ursprünglichen 
        /// Lage der Strahls verglichen (Objekt1.Typ und Objekt2.Typ). So lässt sich die Ausdehnung der Schnittstrahlen ermitteln, die die ursprünglichen Sparrenlänge darstellen.</para>
        /// <para>Range of use:</para>
        /// <para><list><item>MelvaTix.Roof.RoofStaticalStructure.ComputeRafterCuts</item></list></para>
        /// </remarks>
        /// <param name="roofPart">The current element.</param>
        /// <param name="rays">A Ray coll. with rafters.</param>
        /// <param name="schnittStrahlen">Known intersections.</param>
        /// <param name="Poly3FlaechenListe">A sequential coll. with <see cref="T:Brivelin.CyMath.Geo3D.Poly3" /> to check.</param>
        /// <param name="addAnyway">True to assign the edges of the roof surfaces to the rays.</param>
        /// <returns>The rays with a node, or null if there are none.</returns>
        internal RayXYZArray IntersectRaftersWithSurfaces(BaseRoofCrease roofPart, RayXYZArray rays, RayXYZArray schnittStrahlen, Poly3List Poly3FlaechenListe, bool addAnyway)
        {
            try
            {
                Matrix34 matrixCreaseNodeToWorld = roofPart.CreaseProperties.Data.GetMatrix();
                // With no surfaces there is nothing to intersect, and the method returns null.
                if (Poly3FlaechenListe.Count > 0)
                {
                    RayXYZArray worldRays = new RayXYZArray();
                    foreach (Poly3 poly in Poly3FlaechenListe)
                    {
                        CyRoofSurface surface = (CyRoofSurface)poly;
                        RayXYZArray surfaceRays = roofPart.ClipRaysAtSurface(rays, surface);
                        if (surfaceRays != null)
                        {
                            foreach (RayXYZ ray in surfaceRays.Rays)
                            {
                                // Rays within 0.005 of a known intersection are skipped, so
                                // rafters that were already cut are not added again.
                                if (this.FindSameRay(ray, schnittStrahlen, true, 0.005) == null)
                                {
                                    // The surface ray is moved from crease-node coordinates into
                                    // world coordinates. It gets a fresh tag that keeps only the
                                    // parent beam and records the surface.
                                    RayXYZ worldRay = RayXYZ.TransCoordinates(ray, matrixCreaseNodeToWorld);
                                    RafterAxisProps tag = ray.Tag as RafterAxisProps;
                                    RafterAxisProps data = new RafterAxisProps();
                                    data.parentBeam = tag.parentBeam;
                                    data.parentSurface = surface;
                                    worldRay.Tag = data;
                                    worldRays.Add(worldRay);
                                }
                            }
                        }
                    }
                    rays = worldRays;
                }
                else
                {
                    return null;
                }
                if (rays.Rays.Count < 1)
                {
                    return null;
                }
                // Edges are matched at both ray ends with a 0.001 tolerance. When several surfaces
                // match, the last one wins, because it overwrites the edge references.
                if (addAnyway)
                {
                    foreach (Poly3 poly in roofPart.yv)
                    {
                        CyRoofSurface surface = (CyRoofSurface)poly;
                        foreach (RayXYZ ray in rays.Rays)
                        {
                            CyRoofEdge edge = surface.FindEdge(ray.Org, ray.Dir, 0.001);
                            CyRoofEdge edgeAtEnd = surface.FindEdge(ray.Org + ray.Dir, ray.Dir, 0.001);
                            if ((edge != null) || (edgeAtEnd != null))
                            {
                                (ray.Tag as RafterAxisProps).axisEdgeRefs = new CreasePairConnInfo(edge, edgeAtEnd);
                            }
                        }
                    }
                }
                // Creases without curve points go through CreateRafterNodes, and curved creases go through CreateCurvedRafterNodes.
                // Both are expected to attach the rafter nodes.
                if (roofPart.CreaseProperties.Data.CreaseReference.CurvePoints == null)
                {
                    this.CreateRafterNodes(roofPart, rays);
                }
                else
                {
                    this.CreateCurvedRafterNodes(roofPart, rays);
                }
                RayXYZArray nodeRays = new RayXYZArray();
                // Only rays that received a node are returned, so the callers can use tag.ncNode
                // without a null check.
                foreach (RayXYZ ray in rays.Rays)
                {
                    if ((ray.Tag as RafterAxisProps).ncNode != null)
                    {
                        nodeRays.Add(ray);
                    }
                }
                rays = nodeRays;
                return rays;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
                return null;
            }
        }

        /// <summary>
        /// Sortiert die übergebene Rays-Einträge anhand der Org.x-Werte.
        /// </summary>
        /// <remarks>Nur in DLL benutzte Funktion, sortiert in aufsteigender Folge!</remarks>
        /// <param name="rays">Array with Rays, that item to be of type RayXYZ.</param>
        internal static void SortRaysByX(RayXYZArray rays)
        {
            int count = rays.Count;
            int gap = 0;
            int index = 0;
            int position = 0;
            RayXYZ ray = null;
            gap = count / 2;
            while (gap > 0)
            {
                position = gap;
                while (position < count)
                {
                    index = position - gap;
                    while (index >= 0)
                    {
                        if (!(rays.Item(index).Org.x > rays.Item(index + gap).Org.x))
                        {
                            break;
                        }
                        ray = rays.Item(index);
                        rays.Rays[index] = rays.Rays[index + gap];
                        rays.Rays[index + gap] = ray;
                        index -= gap;
                    }
                    position++;
                }
                gap /= 2;
            }
        }

        /// <summary>
        /// Sortiert die übergebene Rays-Einträge anhand der Org.y-Werte.
        /// </summary>
        /// <remarks>Nur in DLL benutzte Funktion, sortiert in aufsteigender Folge!</remarks>
        /// <param name="rays">Array with Rays, that item to be of type RayXYZ.</param>
        internal static void SortRaysByY(RayXYZArray rays)
        {
            int count = rays.Count;
            int gap = 0;
            int index = 0;
            int position = 0;
            RayXYZ ray = null;
            gap = count / 2;
            while (gap > 0)
            {
                position = gap;
                while (position < count)
                {
                    index = position - gap;
                    while (index >= 0)
                    {
                        if (!(rays.Item(index).Org.y > rays.Item(index + gap).Org.y))
                        {
                            break;
                        }
                        ray = rays.Item(index);
                        rays.Rays[index] = rays.Rays[index + gap];
                        rays.Rays[index + gap] = ray;
                        index -= gap;
                    }
                    position++;
                }
                gap /= 2;
            }
        }

        /// <summary>
        /// Strahlen übergebener Sparren verschieben.
        /// </summary>
        /// <remarks>
        /// <para>Die Nodes der Sparren werden um die Höhe des Dachniveaus in Z-Richtung verschoben.</para>
        /// </remarks>
        /// <param name="Sparren">The <see cref="T:Brivelin.CyNcStruct.Lib3D.RayXYZArray" /> with legacy data.</param>
        internal void RaiseRafterNodesToRoofLevel(RayXYZArray Sparren)
        {
            // Each call appends one more translation by the level Z. Calling it twice on the same
            // nodes raises them twice.
            if (Sparren != null)
            {
                double z = this.roof.GetLevelZ();
                foreach (RayXYZ ray in Sparren.Rays)
                {
                    RafterAxisProps tag = ray.Tag as RafterAxisProps;
                    // Every ray must carry a node here. The movements are applied at once so later
                    // cuts see the raised position.
                    tag.ncNode.Movements.Add(new NcMovementTranslation(new Vector3(0.0, 0.0, z)));
                    tag.ncNode.ComputeMovementsAndParameter();
                }
            }
        }

        /// <summary>
        /// Ermittelt alle Sparren eines Dachs die von 2 Flächen gleichzeitig geschnitten werden.
        /// </summary>
        /// <remarks>
        /// <para>Alle Sparren eines Dachs (transformiert auf die XY-Ebene in der Methode ProjectRaftersToPlan) inclusive deren Projektionsstrahlen und den Schnittpunkten mit der 0-Ebene
        /// werden hinsichtlich des Schnitts an Dachflächen/Serien-Dachflächen betrachtet. Es werden jeweils die Sparrenstücke im Grundriss ermittelt,
        /// die von den Dachflächen/Serien-Dachflächen geeschnitten werden. Die ausgewählten Sparrenstücken liegen zweimal im Grundriss vor, von der jeweils 
        /// entsprechenden Fläche, die geschnitten wird. Anhand der ID des Schnittstrahl wird aber ermittelt, ob es sich hier ein und dasselben Stück vom Sparren handelt 
        /// (Objekt1.Typ=PageID-des-Strahls). Dies erfolgt, da die Ecken des Strahls, im Grundriss betrachtet, unter Umständen zusammenliegen können, so dass eine Gleichheit
        /// der resultierenden Vektoren folgt. Also werden die ausgewählten Sparrenstücken anhand ihrer ID hinsichtlich der transformierten und der ursprünglichen Lage der Strahls
        /// verglichen (Objekt1.Typ und Objekt2.Typ). So lässt sich die Ausdehnung der Schnittstrahlen ermitteln, die die ursprünglichen Sparrenlänge darstellen.</para>
        /// </remarks>
        /// <param name="creaseElement">The current element.</param>
        /// <param name="raftersList">A coll. with <see cref="T:FenviVan.MelvaTix.Elements.Beams.BeamRafter" />.</param>
        /// <param name="oldRafters">A coll. with rafters which were already cut.</param>
        /// <param name="rafterCorrections">A coll. with rafter corrections.</param>
        /// <param name="uniqueRays">A Ray coll. with some rafter info.</param>
        /// <returns>A <see cref="T:Brivelin.CyNcStruct.Lib3D.RayXYZArray" /> with all intersection information.</returns>
        internal RayXYZArray ComputeRafterCuts(BaseRoofCrease creaseElement, BaseObjectCollList raftersList, BaseObjectCollList oldRafters, BaseObjectCollList rafterCorrections, RayXYZArray uniqueRays)
        {
            try
            {
                // An empty rafter list returns null, not an empty array.
                if (raftersList.Count < 1)
                {
                    return null;
                }
                RayXYZArray welt = this.ProjectRaftersToPlan(creaseElement, raftersList);
                RayXYZArray oldRays = this.ProjectRaftersToPlan(creaseElement, oldRafters);
                RayXYZArray sparrenStrahlen = new RayXYZArray();
                foreach (RayXYZ ray in welt.Rays)
                {
                    // Rays are deduplicated exactly among themselves, and within 0.005 against
                    // rafters that were already cut.
                    if ((this.FindSameRay(ray, sparrenStrahlen) == null) && (this.FindSameRay(ray, oldRays, true, 0.005) == null))
                    {
                        sparrenStrahlen.Add(ray);
                    }
                }
                // Rays are sorted by plan x before corrections and surface cuts are applied.
                SortRaysByX(sparrenStrahlen);
                BaseRoofShape roof = this.roof as BaseRoofShape;
                // Corrections are applied unless the roof is a hall construction.
                if (this.roof == null)
                {
                    this.CutRafterRaysAtOpenings(creaseElement, sparrenStrahlen, rafterCorrections, uniqueRays);
                }
                else if (!roof.ShapeProps.IsHallConstruction)
                {
                    this.CutRafterRaysAtOpenings(creaseElement, sparrenStrahlen, rafterCorrections, uniqueRays);
                }
                // Surface edges are always attached to the rays here (addAnyway true), because
                // CutRafters relies on them to find the edges.
                welt = this.IntersectRaftersWithSurfaces(creaseElement, sparrenStrahlen, oldRays, creaseElement.yu, true);
                // The nodes are raised to the roof level last, after all plan-level work on them
                // is done.
                this.RaiseRafterNodesToRoofLevel(welt);

                return welt;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
                return null;
            }
        }

        /// <summary>
        /// Erstellt alle Schnittinformationen für Dachflächen welche von der <see cref="P:FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease.yw" /> edge-Sektion erfasst werden.
        /// </summary>
        /// <remarks>
        /// <para>Erstellt alle resultierenden Schnitte für Dachflächen/Serien-Dachflächen deren Fußpunkt auf dem verwendeten Grenzverlauf liegen.</para>
        /// </remarks>
        /// <param name="creaseElement">The current element.</param>
        /// <param name="rafters">A coll. with <see cref="T:FenviVan.MelvaTix.Elements.Beams.BeamRafter" />.</param>
        /// <returns>An array of <see cref="T:Brivelin.CyNcStruct.Lib3D.RayXYZ" />.</returns>
        internal RayXYZArray ComputeRafterCuts(BaseRoofCrease creaseElement, BaseObjectCollList rafters)
        {
            // Cuts all given rafters with no already-cut list, no corrections and no reference
            // rays.
            return this.ComputeRafterCuts(creaseElement, rafters, null, null, null);
        }
    }
}
