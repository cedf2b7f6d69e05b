/*
 * Builds a cutting solid from a sheet cladding roof surface and lays out rows of sheet profile
 * elements on a crease. ConstructSolidGeometry extrudes the surface outline vertically, widened 10
 * units past its z range at each end, and subtracts an extruded prism for each hole.
 * CreateSheetProfileElements chooses default properties and a material index from the crease's
 * current profile data. It maps the surface into crease space and places one ray per profile width
 * across the surface's bounding box. Each ray is then turned into a profile element in global
 * coordinates. Both methods read RoofSurface, which falls back to the parent's surface while its
 * own field is null.
 */
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using System;
using System.Runtime.Serialization;

namespace FenviVan.MelvaTix.Elements.Roof.Cladding
{
    [Serializable]
    public class SheetCladdingAreaElement : BaseRoofSurface, IAECTreeElement
    {
        #region IAECTreeElement

        /// <summary>
        /// Set by ConstructSolidGeometry; null when there is no surface, when the outline has fewer
        /// than three points after cleanup, or when any step throws.
        /// </summary>
        private Solid mDiffSolid;

        public Solid DiffSolid { get { return mDiffSolid; } }

        public SheetCladdingAreaElement(Document doc, SheetCladdingAreaProperties props, CyRoofSurface surPoly)
            : base(doc, props,surPoly)
        {

        }

        public SheetCladdingAreaElement(SheetCladdingAreaElement src)
            : base(src)
        {
        }
        /// <summary>
        /// Deserialization Constructor
        /// </summary>
        public SheetCladdingAreaElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
        #region ISerializable Members

        /// <summary>
        /// Serialization
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /*************************************************************************/
        #region ICloneable

        /// <summary>
        /// Clones the sheet element
        /// </summary>
        public override object Clone()
        {
            // The copy gets a fresh objectGuid, so it is a distinct object and not a second
            // reference to the same identity.
            return new SheetCladdingAreaElement(this) { objectGuid = Guid.NewGuid()};
        }

        /// <summary>
        /// Clones the sheet element
        /// </summary>
        public override object CloneUndo()
        {
            // Unlike Clone, no new objectGuid is assigned here.
            return CloneWithChildren(null, true, null, true) as SheetCladdingAreaElement;
        }

        #endregion

        #endregion

        #region SheetLikeElement

        public override CyRoofSurface RoofSurface
        {
            get 
            {
                // The first read with a null field stores the parent's RoofSurface in the field,
                // so later reads return the stored value without asking the parent again. Setting
                // null makes the next read look it up again.
                if (mCyRoofSurface == null)
                {
                    BaseRoofSurface parent = Parent as BaseRoofSurface;
                    if (parent != null)
                    {
                        mCyRoofSurface = parent.RoofSurface;
                    }
                }
                return mCyRoofSurface; 
            }
            set { mCyRoofSurface = value; }
        }

        public override void ConstructSolidGeometry()
        {
            try
            {
                mDiffSolid = null;
                // Reading RoofSurface may pull the surface from the parent roof surface.
                if (RoofSurface != null)
                {
                    BBox3 bb = RoofSurface.GetBBox();
                    double ylb = bb.min.z;
                    double ylt = bb.max.z;
                    // The prism reaches 10 below and 10 above the surface, so it encloses every
                    // surface point in z. For z from 0 to 300, the footprint sits at -10 and the
                    // sweep height is 320.
                    ylb -= 10;  //minimale Anarbeitung
                    ylt += 10;
                    Poly3 pt3 = new Poly3();
                    // Every point is dropped to the same z, so the footprint is the outline's
                    // projection onto the xy plane.
                    foreach (Vector3 v in RoofSurface.Points)
                    {
                        pt3.Points.Add(new Vector3(v.x, v.y, ylb));
                    }
                    pt3.RemoveUnnecessaryPoints();
                    // Fewer than three points after cleanup cannot bound an area, so the method
                    // returns with mDiffSolid still null.
                    if (pt3.Points.Count < 3)
                    {
                        return;
                    }
                    mDiffSolid = new Solid();
                    mDiffSolid.Sweep(pt3, new Vector3(0, 0, ylt - ylb));

                    if (RoofSurface.Holes != null)
                    {
                        // Hole prisms are one unit taller at each end, so they pass through the
                        // top and bottom faces of the outer prism. For the range -10 to 310 this
                        // becomes -11 to 311.
                        ylb--;
                        ylt++;

                        foreach (Poly3 hole in RoofSurface.Holes)
                        {

                            Poly3 ph3 = new Poly3();
                            foreach (Vector3 v in hole.Points)
                            {
                                ph3.Points.Add(new Vector3(v.x, v.y, ylb));
                            }
                            ph3.RemoveUnnecessaryPoints();
                            // A degenerate hole is skipped on its own, and the remaining holes are
                            // still subtracted.
                            if (ph3.Points.Count < 3)
                                continue;
                            Solid solidHElem = new Solid();
                            solidHElem.Sweep(ph3, new Vector3(0, 0, ylt - ylb));
                            mDiffSolid = Solid.Difference(mDiffSolid, solidHElem);
                        }
                    }
                }
            }
            catch
            {
                // A failure in sweep or difference leaves no solid at all instead of a partly cut
                // one.
                mDiffSolid = null;
            }
        }

        /// <summary>
        /// Getting the space oriented sheet polygon
        /// </summary>
        internal CyRoofSurface getSheetPolygon(BaseRoofShape parent, CyRoofSurface srcPoly, Matrix34 basisMatrix)
        {
            if (srcPoly == null)
                return null;

            // The level height of the roof shape and the given basis are combined into one
            // transform for the surface. The result is tagged with this element so the polygon
            // leads back to it.
            Matrix34 m = Matrix34.Translation(0, 0, parent.GetLevelZ());
            m *= basisMatrix;
            CyRoofSurface s = AECRoofSurface.SurfacePolyCloneFrom(srcPoly,m);
            s.Tag = this;
            return s;
        }

        /// <summary>
        /// Creates the sheet profile element
        /// </summary>
        private SheetBaseElement createProfileElement(Document doc, Matrix34 matrix, double length,
                                    BaseNcBeamProperties props, Poly2 crossSectionPoly, ISheetProfileData profData)
        {
            SheetBaseElement e = null;
            // The types are matched exactly, so a subclass of these data types, or any other type,
            // gives null. The caller skips null results.
            if (profData.GetType() == typeof(TrapezProfileData))
            {
                e = new TrapezoidaleElement(doc, matrix, length,
                    props as TrapezoidaleProperties, crossSectionPoly);
            }
            else if (profData.GetType() == typeof(CorrugatedSheetCladdingData))
            {
                e = new CorrugatedSheetElement(doc, matrix, length,
                    props as CorrugatedProperties, crossSectionPoly);
            }
            else if (profData.GetType() == typeof(StandingSeamData))
            {
                e = new StandingSeamElement(doc, matrix, length,
                    props as StandingSeamProperties, crossSectionPoly);
            }
            return e;
        }

        /// <summary>
        /// Getting the default properties
        /// </summary>
        /// <param name="subType">returns the subtype</param>
        /// <returns></returns>
        private BaseNcBeamProperties getDefaultProfileProperties(ISheetProfileData profData, ref int subType)
        {
            if (profData == null)
                return null;

            if (profData.GetType() == typeof(TrapezProfileData))
            {
                BaseNcBeamProperties props = null;
                // Stored base properties for the element type are used when present; otherwise a
                // new default instance is created.
                props = (TrapezoidaleProperties)Application.BaseProps.FindBaseProperties(typeof(TrapezoidaleElement), 0, typeof(TrapezoidaleProperties));
                if (props == null)
                    props = new TrapezoidaleProperties(typeof(TrapezoidaleElement), true);
                // The sub type set here is used by CreateSheetProfileElements as the index into
                // the parent shape's materials.
                subType = 13;
                return props;
            }
            else if (profData.GetType() == typeof(CorrugatedSheetCladdingData))
            {
                CorrugatedProperties props = null;
                props = (CorrugatedProperties)Application.BaseProps.FindBaseProperties(typeof(CorrugatedSheetElement), 0, typeof(CorrugatedProperties));
                if (props == null)
                    props = new CorrugatedProperties(typeof(CorrugatedSheetElement), true);
                subType = 14;
                return props;
            }
            else if (profData.GetType() == typeof(StandingSeamData))
            {
                // The lookup is keyed on the element type, as in the other branches.
                StandingSeamProperties props = (StandingSeamProperties)Application.BaseProps.FindBaseProperties(typeof(StandingSeamElement), 0, typeof(StandingSeamProperties));
                if (props == null)
                    props = new StandingSeamProperties(typeof(StandingSeamElement), true);
                subType = 15;
                return props;
            }
            // For unrecognised data, subType is left unchanged and null tells the caller to
            // produce nothing.
            return null;
        }

        /// <summary>
        /// Creates the roof crease profile element collection
        /// </summary>
        public BaseObjectCollList CreateSheetProfileElements(BaseRoofCrease creaseEle)
        {
            try
            {
                Matrix34 mtxSpace = creaseEle.SpaceMatrix;
                Matrix34 mtxInvSpace = creaseEle.InverseSpaceMatrix;

                BaseObjectCollList eles = new BaseObjectCollList();

                // The roof shape supplies the level height and the materials, so without one the
                // result is an empty list.
                BaseRoofShape parent = creaseEle.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                if (parent == null)
                {
                    return new BaseObjectCollList();
                }
                // This starting value is never used as an index: when props is not null,
                // getDefaultProfileProperties has overwritten it.
                int subType = 1;
                BaseNcBeamProperties props = getDefaultProfileProperties(creaseEle.CreaseProperties.Data.CurrentSheetProfileData, ref subType);

                if (props == null)
                {
                    return new BaseObjectCollList();
                }

                // When the crease has no space matrices, its global matrix and that matrix's
                // inverse take their place.
                if (mtxSpace == null || mtxInvSpace == null)
                {
                    mtxSpace = creaseEle.GetGlobalMatrix();
                    mtxInvSpace = Matrix34.Invert(mtxSpace);
                }

                // hole die breite und spacese
                ISheetProfileData profData = creaseEle.CreaseProperties.Data.CurrentSheetProfileData;
                double elementSpace = profData.ElementWidth;

                //-- Cross section Poly
                Poly2 crossSectionPoly = profData.CreateCrossSectionPoly();

                // A cross section with fewer than three points cannot be swept, so no elements are
                // made.
                if (crossSectionPoly.PointCount < 3)
                    return eles;

                //-- Platte in Aufrissansicht
                CyRoofSurface surPoly = getSheetPolygon(parent, RoofSurface, mtxInvSpace);
                // The bounding box is in crease space, so its width runs across the crease. A null
                // surface throws here and ends in the empty result of the catch.
                BBox3 bb3 = surPoly.GetBBox();

                //-- Ausdehung in x Richtung ermitteln  maxx |     | | | | |min x----------------
                //-- Es muss sicher gestellt sein, dass links und rechts der Platte
                //-- je zumindest eine halbe Trapezblechbreite Platz sind

                // middle point of sheet bounding box
                Vector3 ptCenter = new Vector3(bb3.min.x + 0.5 * bb3.Width, 0, 0);

                //-- Anzahl der Profile links und rechts vom Mittelpunkt
                //==========================================
                int nbrLeftRight = (int)(0.5 * (bb3.Width - elementSpace) / elementSpace);
                //-- Startpunkt fuer links mit sicherheitschecks---------------
                //==========================================
                double ratangx = ptCenter.x - nbrLeftRight * elementSpace;
                // If half a width of surface is left uncovered on the left, one more profile is
                // added on each side. Width 1000 and space 200: nbrLeftRight is 2 and the first
                // ray is at min+100, so strips of 200 cover min to max with 5 rays. Width 1100:
                // nbrLeftRight starts at 2 and the first ray is at min+150, leaving 50 > 0.002. So
                // nbrLeftRight becomes 3, the first ray moves to min-50, and 7 rays cover min-150
                // to min+1250.
                if (ratangx - 0.5 * elementSpace > bb3.min.x + 0.002)   //ev. passend einschieben
                {
                    nbrLeftRight++;    // einen Block mehr dazu
                    ratangx -= elementSpace; // const
                }

                //total number of trapezoidal corrugations on this level
                int nCorrugations = 2 * nbrLeftRight + 1;

                // Each ray is built from a start at the box's minimum y and the offset (0, Depth,
                // 0), at successive x positions one element width apart.
                Brivelin.CyNcStruct.Lib3D.RayXYZArray ptlr = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
                double dx = ratangx;
                for (int i = 0; i < nCorrugations; i++)
                {
                    ptlr.Add(new Brivelin.CyNcStruct.Lib3D.RayXYZ(dx, bb3.min.y, 0, 0, bb3.Depth, 0));   //i. Ray links-rechts          ------------->
                    dx += elementSpace;
                }

                //-- Hoehe der Trapezblechebene ergibt sich aus Unterkante  der Crease
                double dz = surPoly.Points[0].z + 0.5 * profData.LedgeHeight;

                // dz is the first surface point's z plus half the ledge height. With z 0 and ledge
                // height 40, rays sit at 20.
                RayXYZArray raysList = ptlr;
                if (raysList != null)
                {
                    foreach (Brivelin.CyNcStruct.Lib3D.RayXYZ r in raysList.Rays)
                    {
                        r.Org.z = dz;
                        // Ray ends are mapped from crease space back to global coordinates with
                        // the space matrix, the inverse of the transform used for surPoly.
                        Vector3 globalStart = mtxSpace.MultPoint(r.Org);
                        Vector3 globalEnd = mtxSpace.MultPoint(r.End);
                        Matrix34 m = Matrix34.FromTwoPoints(globalStart, globalEnd);
                        // Each element gets its own clone of the properties, so setting width,
                        // height and material does not change the shared defaults.
                        BaseNcBeamProperties p = props.Clone()
                                                            as BaseNcBeamProperties;
                        p.Width = elementSpace;
                        p.Height = profData.LedgeHeight;
                        //take the dachholz color
                        if (parent != null)
                        {
                            // Material copy errors, such as a missing index or a non-AECMaterial
                            // entry, are ignored, and the element keeps the material from its
                            // default properties.
                            try
                            {
                                (p.Materials[0] as AECMaterial).CopyValuesFrom(
                                    (parent.ShapeProps).Materials[subType] as AECMaterial);
                            }
                            catch
                            {
                            }
                        }
                        // Element length is the global distance between the ray ends. A null
                        // result comes from an unsupported profile data type and is left out.
                        SheetBaseElement elem = createProfileElement(creaseEle.Document, m, globalStart.GetDistanceTo(globalEnd), p,
                                                                crossSectionPoly, profData);
                        if (elem != null)
                        {
                            eles.Add(elem);
                        }
                    }
                }
                return eles;
            }
            catch
            {
                // Any exception discards the elements built so far and returns an empty list.
                return new BaseObjectCollList();
            }
        }
        #endregion

    }
}
