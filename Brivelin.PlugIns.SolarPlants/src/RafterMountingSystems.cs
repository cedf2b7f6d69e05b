/*
 * Places the mounting profiles and roof anchors for a roof solar plant whose profiles rest on
 * rafters, through a singleton created on first use. InitializeContext must run first: it hands
 * the panel, plant and profile properties and the rafter axes to the base class, and it keeps the
 * profile properties, which SystemType reads to choose a layout. ComputeMountingResult resets the
 * recorded anchor distances, recomputes the plant bounds and calls one placement routine for the
 * chosen layout. The two double-profile routines build axes for each module field of the plant
 * grid, merge them into profiles and add anchors. They then scan where profiles of the two
 * directions cross, and SetOverhangInfo keeps the largest gap between crossings in the profile
 * properties. ComputeModuleClampPositions reads the profiles held in mountingResult, so it belongs
 * after ComputeMountingResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.Plants;

namespace Brivelin.PlugIns.SolarPlants
{
    /// <summary>
    /// Implementation of the rafter mounting system.
    /// </summary>
    public class RafterMountingSystems : BaseRafterMountingSystems
    {
        #region Members

        /// <summary>
        /// Extended mounting properties.
        /// </summary>
        private BaseRoofSolarPlantProperties roofProfileProps;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static RafterMountingSystems mInstance;

        /// <summary>
        /// Lock object.
        /// </summary>
        private static readonly object sync = new object();

        #endregion

        #region Construction

        /// <summary>
        /// This implementation must have at least one default protected constructor
        /// in order to be instantiated by the Singleton framework.
        /// </summary>
        protected RafterMountingSystems()
            : base()
        {
            // NOP.
        }

        #endregion

        #region Properties

        /// <summary>
        /// True once the base context holds panel and plant properties, rafter axes, mounting data
        /// and a result object; roofProfileProps is not part of this check.
        /// </summary>
        internal bool Initialized
        {
            get
            {
                // Each of these five fields must be non-null for the instance to count as
                // initialized.
                return panelProps != null && plantProps != null && rafterAxes != null &&
                    mountingData != null && mountingResult != null;
            }
        }

        /// <summary>
        /// Chooses the layout from the profile direction and from which of ProfileH and ProfileV
        /// the mounting data defines; it dereferences roofProfileProps and mountingData, so
        /// InitializeContext must have run.
        /// </summary>
        protected override MountingSystemType SystemType
        {
            get
            {
                // With a horizontal direction and no ProfileV the layout is the single horizontal
                // one, whatever ProfileH holds.
                if (roofProfileProps.ProfileDirection == MountingDirection.Horizontal && mountingData.ProfileV == null)
                {
                    return MountingSystemType.MountingProfileSystem;
                }
                if (roofProfileProps.ProfileDirection == MountingDirection.Vertical && mountingData.ProfileH == null)
                {
                    return MountingSystemType.MountingProfileSystemVerti;
                }
                if (roofProfileProps.ProfileDirection == MountingDirection.Horizontal && mountingData.ProfileH != null && mountingData.ProfileV != null)
                {
                    return MountingSystemType.DoubleMountingProfileSystemH;
                }
                if (roofProfileProps.ProfileDirection == MountingDirection.Vertical && mountingData.ProfileH != null && mountingData.ProfileV != null)
                {
                    return MountingSystemType.DoubleMountingProfileSystemV;
                }
                // Reached when the direction is neither Horizontal nor Vertical, or when the
                // profile for the chosen direction is missing but the cross profile exists, for
                // example Horizontal with ProfileV set and ProfileH null.
                return MountingSystemType.MountingProfileSystemOpti;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the context in the base class and keeps the roof profile properties, which
        /// SystemType, the plant bounds and the anchor distance recording all read.
        /// </summary>
        public void InitializeContext(BaseSolarPanelProperties solarPanelProps, BaseSolarPlantProperties solarPlantProps,
            BaseRoofSolarPlantProperties roofSolarProfileProps, Line3List localRafterAxes, double plantDepthOffset)
        {
            base.InitializeContext(solarPanelProps, solarPlantProps, roofSolarProfileProps, localRafterAxes, plantDepthOffset);
            this.roofProfileProps = roofSolarProfileProps;
        }

        public override void ComputeMountingResult(Poly2 currentMountingArea)
        {
            // The base computation runs before the plant bounds and properties are refreshed here,
            // and before the placement routine that uses them.
            base.ComputeMountingResult(currentMountingArea);
            ComputePlantBounds();
            roofProfileProps.UpdateProperties(panelProps, plantProps, true);
            // Both real anchor distances start at zero, because SetOverhangInfo only ever raises
            // them; across one run they end up holding the largest gap of any profile.
            roofProfileProps.RealAnchorDistanceLower = 0.0;
            roofProfileProps.RealAnchorDistanceUpper = 0.0;
            switch (SystemType)
            {
                case MountingSystemType.MountingProfileSystem:
                    ComputeHorizontalProfileSystem();
                    break;

                case MountingSystemType.MountingProfileSystemVerti:
                    StandardVerticalMounted(0.5, mountingData.MaxAnchorDistanceVert);
                    break;

                case MountingSystemType.DoubleMountingProfileSystemH:
                    ComputeDoubleHorizontalProfileSystem();
                    break;

                case MountingSystemType.DoubleMountingProfileSystemV:
                    ComputeDoubleVerticalProfileSystem();
                    break;

                // The MountingProfileSystemOpti layout falls through to here: it is only logged,
                // and no profiles are placed.
                default:
                    Logging.Log(this, "Mounting system not implemented.");
                    break;
            }
        }

        public void ComputeModuleClampPositions()
        {
            // Height at which the clamps sit: the negative panel depth, minus the parent depth
            // offset, plus the anchor height and the depth of the mounting construction.
            double vertRasterStart = -((BaseRoofPanelProperties)panelProps).Depth - parentDepthOffset + mountingData.AnchorHeight + mountingData.MountingConstructionDepth;
            // Layouts whose upper profiles run horizontally get clamps along
            // mountingResult.ProfileAxesH; the two layouts with vertical upper profiles use the
            // vertical clamp routine.
            switch (SystemType)
            {
                case MountingSystemType.MountingProfileSystem:
                case MountingSystemType.DoubleMountingProfileSystemV:
                    ComputeModuleClampsHori(vertRasterStart, mountingResult.ProfileAxesH);
                    break;

                case MountingSystemType.MountingProfileSystemVerti:
                case MountingSystemType.DoubleMountingProfileSystemH:
                    ComputeModuleClampsVert(vertRasterStart);
                    break;

                default:
                    Logging.Log(this, "ModuleClamps computation not implemented.");
                    break;
            }
        }

        /// <summary>
        /// Places horizontal profiles on a horizontal mounting.
        /// </summary>
        private void ComputeHorizontalProfileSystem()
        {
            // Without a mounting area or its bounds nothing is placed and the result stays as the
            // base computation left it.
            if (mountingArea == null || areaBounds == null)
            {
                return;
            }
            StandardHorizontalMounted(0.5, mountingData.MaxAnchorDistanceHori, -1);
        }

        /// <summary>
        /// Places horizontal and vertical profiles on a horizontal mounting.
        /// </summary>
        private void ComputeDoubleHorizontalProfileSystem()
        {
            // At least two rafters are required here, because the rafter spacing is derived from
            // them.
            if (mountingArea == null || areaBounds == null || rafterAxes.Count < 2)
            {
                return;
            }
            // vertRasterStart is the anchor level, half a panel depth below the plant plane and
            // shifted by the parent depth offset; every axis built below lies at vertRasterEnd,
            // one anchor height above it.
            double vertRasterStart = -0.5 * ((BaseRoofPanelProperties)panelProps).Depth - parentDepthOffset;
            double plantHeight = plantProps.GetRealPlantHeight(panelProps);
            double vertRasterEnd = vertRasterStart + mountingData.AnchorHeight;
            int minProfileCount = (int)Math.Ceiling((plantHeight - 2 * mountingData.MinExtensionVert) / mountingData.MaxAnchorDistanceVert);
            int maxProfileCount = (int)Math.Ceiling((plantHeight - 2 * mountingData.MaxExtensionVert) / mountingData.MaxAnchorDistanceVert);
            double activeMaxVertExtension = (minProfileCount > maxProfileCount) ? mountingData.MaxExtensionVert : mountingData.MaxExtensionVert / 2;
            // Distance from a field's bottom edge to its first horizontal axis: the maximum
            // vertical extension minus the minimum one.
            double tempMinVertExtension = mountingData.MaxExtensionVert - mountingData.MinExtensionVert;
            double vertAnchorRaster = mountingData.MaxAnchorDistanceVert;
            // gridFields is indexed as [column][row]: there is one PlantGridField for every grid
            // cell, whether or not it holds a module.
            List<List<PlantGridField>> gridFields = new List<List<PlantGridField>>(plantProps.CountY);
            // Begin values start at the grid size and end values at zero, so the scan below
            // shrinks them to the bounding box of the cells that hold modules.
            int fieldXBegin = plantProps.CountX, fieldYBegin = plantProps.CountY;
            int fieldXEnd = 0, fieldYEnd = 0;
            for (int col = 0; col < plantProps.CountX; col++)
            {
                List<PlantGridField> column = new List<PlantGridField>(plantProps.CountX);
                for (int row = 0; row < plantProps.CountY; row++)
                {
                    if (plantProps.GridFieldHasModule(col, row))
                    {
                        if (fieldXBegin > col)
                        {
                            fieldXBegin = col;
                        }
                        if (fieldYBegin > row)
                        {
                            fieldYBegin = row;
                        }
                        if (fieldXEnd < col)
                        {
                            fieldXEnd = col;
                        }
                        if (fieldYEnd < row)
                        {
                            fieldYEnd = row;
                        }
                    }
                    column.Add(new PlantGridField(col, row));
                }
                gridFields.Add(column);
            }
            // The span from the left edge of the first module to the right edge of its cell, gap
            // included, is only used to get the rafter spacing back through actualDistance.
            double firstPosition = plantProps.GetGridFieldCenter(panelProps, fieldXBegin, fieldYBegin).x - ((BaseRoofPanelProperties)panelProps).Width / 2;
            double lastPosition = firstPosition + ((BaseRoofPanelProperties)panelProps).Width + plantProps.DistanceX;
            double actualDistance;
            GetRafterPositions(firstPosition, lastPosition, mountingData.MaxExtensionHori, out actualDistance);
            // Turns the horizontal anchor limit into the largest whole number of rafter spacings
            // that fits. Example: a limit of 1.5 and a spacing of 0.7 give a ratio of 2.14,
            // floored to 2, so the factor becomes 1.4.
            double horiProfileFactor = mountingData.MaxAnchorDistanceHori / actualDistance;
            // If the limit is smaller than one rafter spacing, the factor becomes 1.
            if (horiProfileFactor < 1)
            {
                horiProfileFactor = 1;
            }
            else
            {
                horiProfileFactor = actualDistance * Math.Floor(horiProfileFactor);
            }
            // This overwrites MaxExtensionHori on the shared mounting data. The example factor 1.4
            // gives 0.25 * 1.4 = 0.35, and anything above 2 gives 0.5. GetRafterPositions above
            // still used the old value; the edge checks and anchor placement below use the new
            // one.
            if (horiProfileFactor <= 1)
            {
                mountingData.MaxExtensionHori = 0.15 * horiProfileFactor;
            }
            else if (horiProfileFactor <= 2)
            {
                mountingData.MaxExtensionHori = 0.25 * horiProfileFactor;
            }
            else
            {
                mountingData.MaxExtensionHori = 0.5;
            }
            double lastPos = -0.5 * plantHeight + activeMaxVertExtension;
            Line3List profileAxesV = new Line3List();
            // Columns form the outer loop and rows the inner one, so lastPos carries the vertical
            // raster from one row to the next inside a column.
            for (int x = fieldXBegin; x <= fieldXEnd; x++)
            {
                for (int y = fieldYBegin; y <= fieldYEnd; y++)
                {
                    PlantGridField field = gridFields[x][y];
                    SetNearbyFields(field, gridFields);
                    bool fieldActive = plantProps.GridFieldHasModule(x, y);
                    // Neighbour flags only look at whether a module is present; a cell outside the
                    // grid counts as inactive.
                    bool leftFieldActive = x > 0 && plantProps.GridFieldHasModule(x - 1, y);
                    bool rightFieldActive = plantProps.CountX > x + 1 && plantProps.GridFieldHasModule(x + 1, y);
                    // An upper cell that is recorded as an invalid field is treated as empty, so
                    // this field may get its own top profile.
                    bool upperFieldActive = plantProps.CountY > y + 1 && plantProps.GridFieldHasModule(x, y + 1) && !FindInvalidField(new int[] { x, y + 1 });
                    bool bottomFieldActive = y > 0 && plantProps.GridFieldHasModule(x, y - 1);
                    double fieldYBottom = plantProps.GetGridFieldCenter(panelProps, x, y).y - ((BaseRoofPanelProperties)panelProps).Height / 2;
                    // The top of the cell includes the vertical gap to the next row, so the raster
                    // runs through the gap as well.
                    double fieldYTop = plantProps.GetGridFieldCenter(panelProps, x, y).y + ((BaseRoofPanelProperties)panelProps).Height / 2 + plantProps.DistanceY;
                    double fieldXLeft = plantProps.GetGridFieldCenter(panelProps, x, y).x - ((BaseRoofPanelProperties)panelProps).Width / 2;
                    // With width W and ratio r, tempModuleToRafter is W(1-r)/2 and
                    // rafterDefaultRatio is W(1+r)/2. Example: W=1.0 and r=0.6 give 0.2 and 0.8,
                    // so a lone profile spans the middle 60 % of the module.
                    double rafterDefaultRatio = mountingData.DistanceRatioHori * ((BaseRoofPanelProperties)panelProps).Width + (((BaseRoofPanelProperties)panelProps).Width - mountingData.DistanceRatioHori * ((BaseRoofPanelProperties)panelProps).Width) / 2;
                    double tempModuleToRafter = (((BaseRoofPanelProperties)panelProps).Width - mountingData.DistanceRatioHori * ((BaseRoofPanelProperties)panelProps).Width) / 2;
                    double leftPos = fieldXLeft;
                    // Only a field on a left edge shifts its start. Top-aligned profiles reach
                    // past the module by half the profile width plus the minimum overhang;
                    // otherwise the start is inset to the default ratio.
                    if (!leftFieldActive)
                    {
                        if (mountingData.IsProfileTopAligned)
                        {
                            leftPos -= mountingData.ProfileWidthH / 2 + mountingData.MinExtensionHori;
                        }
                        else
                        {
                            leftPos += tempModuleToRafter;
                        }
                    }
                    double rightPos;
                    // A field on a right edge ends at the default ratio unless profiles are
                    // top-aligned. In every other case the profile runs to the right edge of the
                    // cell, including the horizontal gap, so it joins the neighbour's profile when
                    // merged.
                    if (!rightFieldActive && !mountingData.IsProfileTopAligned)
                    {
                        rightPos = fieldXLeft + rafterDefaultRatio;
                    }
                    else
                    {
                        rightPos = fieldXLeft + ((BaseRoofPanelProperties)panelProps).Width + plantProps.DistanceX;
                    }
                    // The first row of the bounding box starts the raster afresh at the bottom
                    // edge plus tempMinVertExtension.
                    if (y == fieldYBegin)
                    {
                        lastPos = fieldYBottom + tempMinVertExtension;
                        field.AddAxis(new Line3(leftPos, lastPos, vertRasterEnd, rightPos, lastPos, vertRasterEnd), !fieldActive);
                    }
                    // Adds an axis every vertAnchorRaster while it still fits under the cell top,
                    // continuing from the position left by the row below.
                    while (lastPos + vertAnchorRaster <= fieldYTop)
                    {
                        lastPos += vertAnchorRaster;
                        field.AddAxis(new Line3(leftPos, lastPos, vertRasterEnd, rightPos, lastPos, vertRasterEnd), !fieldActive);
                    }
                    if (y == fieldYEnd)
                    {
                        // Free distance between the last axis and the preferred top position.
                        // Example: top 2.0, tempMinVertExtension 0.3 and last axis 1.5 leave 0.2.
                        // This is less than half a raster of 1.0, so the closing axis goes to the
                        // top minus MinExtensionVert.
                        double tmpTopDist = fieldYTop - tempMinVertExtension - lastPos;
                        if (tmpTopDist > 0)
                        {
                            lastPos = ((tmpTopDist < vertAnchorRaster / 2) ? (fieldYTop - mountingData.MinExtensionVert) : (fieldYTop - tempMinVertExtension));
                            field.AddAxis(new Line3(leftPos, lastPos, vertRasterEnd, rightPos, lastPos, vertRasterEnd), !fieldActive);
                        }
                    }
                    // A field with a module but an empty cell below it, inside the bounding box,
                    // needs its own lower profile near its bottom edge.
                    if ((y != fieldYBegin) && !bottomFieldActive && fieldActive)
                    {
                        double baseUpperOverhang = fieldYBottom + tempMinVertExtension;
                        // The lower profile is added only when the field has no axes yet or its
                        // first axis lies above the preferred bottom position.
                        if (field.Axes.Count == 0 || (field.Axes[0].p1.y > baseUpperOverhang))
                        {
                            // If the first axis is already within half a raster of the preferred
                            // position, the new profile moves down to the bottom plus
                            // MinExtensionVert; otherwise it uses MaxExtensionVert less
                            // MinExtensionHori.
                            double tmpLowerOverhang = ((field.Axes.Count > 0) && (field.Axes[0].p1.y - baseUpperOverhang) < vertAnchorRaster / 2) ? (fieldYBottom + mountingData.MinExtensionVert) : (fieldYBottom + mountingData.MaxExtensionVert - mountingData.MinExtensionHori);
                            // If the last profile of the cell below ends no more than 0.1 under
                            // this field's bottom, this field may reuse that height so the two
                            // rows line up.
                            if (gridFields[x][y - 1].Axes.Count > 0 && gridFields[x][y - 1].LastAxis.p1.y > fieldYBottom - 0.1)
                            {
                                // Having no module to the right already counts as a right-hand
                                // field; otherwise up to four columns to the right in the row
                                // below are searched for a field that is not virtual.
                                bool rightFieldExists = !rightFieldActive;
                                if (!rightFieldExists)
                                {
                                    for (int xN = 1; xN < 5; xN++)
                                    {
                                        if (xN + x > fieldXEnd)
                                        {
                                            break;
                                        }
                                        if (!gridFields[x + xN][y - 1].IsVirtual)
                                        {
                                            rightFieldExists = true;
                                            break;
                                        }
                                    }
                                }
                                if (rightFieldExists)
                                {
                                    Line3 tmpAxis = new Line3(leftPos, gridFields[x][y - 1].LastAxis.p1.y, vertRasterEnd, rightPos, gridFields[x][y - 1].LastAxis.p1.y, vertRasterEnd);
                                    // The lower row's height is taken only if the base class does
                                    // not report that axis as invalid for this field.
                                    if (!FindInvalidAxis(tmpAxis, x, y, true))
                                    {
                                        tmpLowerOverhang = gridFields[x][y - 1].LastAxis.p1.y;
                                    }
                                }
                            }
                            // Inserted at index 0 so the field's axes stay ordered from bottom to
                            // top, which the Axes[0] and LastAxis reads rely on.
                            field.Axes.Insert(0, new Line3(leftPos, tmpLowerOverhang, vertRasterEnd, rightPos, tmpLowerOverhang, vertRasterEnd));
                        }
                    }
                    // This mirrors the bottom case for a field with a module whose upper cell is
                    // empty or invalid, excluding the last row of the bounding box.
                    if ((y != fieldYEnd && !upperFieldActive) && fieldActive)
                    {
                        double tempMaxOverhang = 0.0;
                        if (field.Axes.Count > 0)
                        {
                            tempMaxOverhang = fieldYTop - tempMinVertExtension - field.LastAxis.p1.y;
                        }
                        if (field.Axes.Count == 0 || tempMaxOverhang > 0.0)
                        {
                            // A gap larger than half a raster gets a profile at the preferred top
                            // position; a smaller gap puts it at the top minus MinExtensionHori.
                            double tmpPos = (tempMaxOverhang > vertAnchorRaster / 2) ? fieldYTop - tempMinVertExtension : fieldYTop - mountingData.MinExtensionHori;
                            bool rightFieldExists = false;
                            double tempTopPos = tmpPos;
                            // If the neighbouring field that the base class linked as LastFieldX
                            // has a last axis at or above this height (within 1e-5), its height is
                            // used so the profiles align.
                            if (field.LastFieldX != null && field.LastFieldX.LastAxis != null && field.LastFieldX.LastAxis.p1.y - tmpPos > -0.00001)
                            {
                                tempTopPos = field.LastFieldX.LastAxis.p1.y;
                                rightFieldExists = true;
                            }
                            if (!rightFieldExists && (lastPos + vertAnchorRaster) < fieldYTop + 0.1)
                            {
                                for (int xN = 1; xN < 5; xN++)
                                {
                                    if (x + xN > fieldXEnd)
                                    {
                                        break;
                                    }
                                    if (plantProps.GridFieldHasModule(x + 1, y + 1))
                                    {
                                        rightFieldExists = true;
                                        tempTopPos = lastPos + vertAnchorRaster;
                                        break;
                                    }
                                }
                            }
                            if (rightFieldExists)
                            {
                                Line3 tmpAxis = new Line3(leftPos, tempTopPos, vertRasterEnd, rightPos, lastPos + vertAnchorRaster, vertRasterEnd);
                                if (!FindInvalidAxis(tmpAxis, x, y, true))
                                {
                                    tmpPos = tempTopPos;
                                }
                            }
                            // The top profile is appended last, so it stays the field's LastAxis.
                            field.Axes.Add(new Line3(leftPos, tmpPos, vertRasterEnd, rightPos, tmpPos, vertRasterEnd));
                        }
                    }
                    // For a field on a left or right edge, the base class checks the field's axes
                    // against the rafters within the current MaxExtensionHori, and its answer
                    // decides whether the field stays active.
                    if ((!leftFieldActive || !rightFieldActive) && fieldActive)
                    {
                        if (!leftFieldActive)
                        {
                            fieldActive = FindInvalidPositionsH(rafterAxes, field.Axes, x, y, mountingData.MaxExtensionHori, true);
                        }
                        if (!rightFieldActive)
                        {
                            fieldActive = FindInvalidPositionsH(rafterAxes, field.Axes, x, y, mountingData.MaxExtensionHori, false);
                        }
                    }
                    // Fields without a module, or rejected by the edge checks, become virtual;
                    // later neighbour searches and the merge step read this flag.
                    field.IsVirtual = !fieldActive;
                    // The vertical profiles for this field are gathered now and merged after the
                    // loop.
                    profileAxesV.AddRange(AddVerticalModuleProfiles(field, x, y, vertRasterEnd, fieldYBottom, fieldYTop));
                }
            }
            // The horizontal field axes are merged across the grid and passed to anchor placement
            // with the updated MaxExtensionHori.
            AddAnchorsHorizontalAndAxes(MergeAxes(gridFields, false), vertRasterStart, 1, mountingData.MaxExtensionHori, false);
            // Merging joins the vertical pieces built per field into continuous profiles before
            // they are copied into the result.
            profileAxesV = Line3List.MergeLines(profileAxesV, true, true);
            foreach (Line3 axis in profileAxesV)
            {
                mountingResult.ProfileAxesV.Add(new Line3(axis));
            }
            // The loop variable profileH walks the vertical profiles, and profileV walks the
            // horizontal ones.
            foreach (Line3 profileH in mountingResult.ProfileAxesV)
            {
                List<double> anchorPositions = new List<double>();
                foreach (Line3 profileV in mountingResult.ProfileAxesH)
                {
                    // A horizontal profile crosses the vertical one when its height lies within
                    // the vertical profile's span and its x range covers the vertical profile's x.
                    if (profileV.p1.y >= profileH.p1.y && profileV.p1.y <= profileH.p2.y && profileV.p1.x <= profileH.p1.x && profileV.p2.x >= profileH.p1.x)
                    {
                        anchorPositions.Add(profileV.p1.y);
                    }
                }
                // The crossing heights become the anchor positions of this vertical profile; their
                // largest gap is recorded as the upper-layer anchor distance.
                SetOverhangInfo(false, anchorPositions, profileH.p1.y, profileH.p2.y, mountingData.ProfileWidthV / 2);
            }
        }

        /// <summary>
        /// Places vertical profiles on selected rafters and horizontal module profiles across them,
        /// then records the largest anchor gap along each horizontal profile. It returns early
        /// without an area, bounds, grid cells or rafters.
        /// </summary>
        private void ComputeDoubleVerticalProfileSystem()
        {
            if (mountingArea == null || areaBounds == null)
            {
                return;
            }
            // Same levels as the horizontal variant: anchors at vertRasterStart, and every axis at
            // vertRasterEnd one anchor height above.
            double vertRasterStart = -0.5 * ((BaseRoofPanelProperties)panelProps).Depth - parentDepthOffset;
            double vertRasterEnd = vertRasterStart + mountingData.AnchorHeight;
            double tempMinVertExtension = mountingData.MaxExtensionVert - mountingData.MinExtensionVert;
            List<double> profileVPositions = new List<double>();
            // An empty grid stops here before any field is read.
            if (plantProps.CountX == 0 || plantProps.CountY == 0)
            {
                return;
            }
            // The bounding box of the cells holding modules is found in the same way as in the
            // horizontal double system.
            int fieldXBegin = plantProps.CountX, fieldYBegin = plantProps.CountY;
            int fieldXEnd = 0, fieldYEnd = 0;
            List<List<PlantGridField>> gridFields = new List<List<PlantGridField>>(plantProps.CountX);
            Line3List profileAxesH = new Line3List();
            for (int col = 0; col < plantProps.CountX; col++)
            {
                List<PlantGridField> column = new List<PlantGridField>(plantProps.CountX);
                for (int row = 0; row < plantProps.CountY; row++)
                {
                    if (plantProps.GridFieldHasModule(col, row))
                    {
                        if (fieldXBegin > col)
                        {
                            fieldXBegin = col;
                        }
                        if (fieldYBegin > row)
                        {
                            fieldYBegin = row;
                        }
                        if (fieldXEnd < col)
                        {
                            fieldXEnd = col;
                        }
                        if (fieldYEnd < row)
                        {
                            fieldYEnd = row;
                        }
                    }
                    column.Add(new PlantGridField(col, row));
                }
                gridFields.Add(column);
            }
            double firstPosition = plantProps.GetGridFieldCenter(panelProps, fieldXBegin, fieldYBegin).x - ((BaseRoofPanelProperties)panelProps).Width / 2;
            // The rafter span runs from the left edge of the first module to the right edge of the
            // last column, measured in row 0.
            double lastPosition = plantProps.GetGridFieldCenter(panelProps, fieldXEnd, 0).x + ((BaseRoofPanelProperties)panelProps).Width / 2;
            double actualDistance;
            List<double> rafterPositions = GetRafterPositions(firstPosition, lastPosition, mountingData.MaxExtensionHori, out actualDistance);
            if (rafterPositions.Count == 0)
            {
                return;
            }
            // vertAnchorRaster counts rafters, not a distance: every n-th rafter gets a vertical
            // profile. Example: an anchor limit of 2.0 and a spacing of 0.8 give 2.5, floored to
            // 2.
            int vertAnchorRaster = (int)Math.Floor(mountingData.MaxAnchorDistanceHori / actualDistance);
            if (vertAnchorRaster < 1)
            {
                vertAnchorRaster = 1;
            }
            // Positions are rounded so that the Contains checks compare equal values. If the first
            // rafter lies left of the plant and another exists, the second rafter is taken as the
            // first profile position.
            profileVPositions.Add(CyMath.Util.Round(rafterPositions[(rafterPositions[0] < firstPosition && rafterPositions.Count > 1) ? 1 : 0]));
            // The stepping starts one step further when the first rafter was skipped. Example: 7
            // rafters, the first outside, and n=2 give profiles at indices 1, 3 and 5, and the
            // last rafter 6 is added below.
            int rafterIndex = rafterPositions[0] < firstPosition ? (vertAnchorRaster + 1) : vertAnchorRaster;
            while (rafterIndex < rafterPositions.Count)
            {
                // The last rafter is left out in the loop, because it is always added after it.
                if (rafterIndex < rafterPositions.Count - 1 && !profileVPositions.Contains(CyMath.Util.Round(rafterPositions[rafterIndex])))
                {
                    profileVPositions.Add(CyMath.Util.Round(rafterPositions[rafterIndex]));
                }
                rafterIndex += vertAnchorRaster;
            }
            if (!profileVPositions.Contains(CyMath.Util.Round(rafterPositions[rafterPositions.Count - 1])))
            {
                profileVPositions.Add(CyMath.Util.Round(rafterPositions[rafterPositions.Count - 1]));
            }
            // tempLeftPos holds the x of the most recently placed vertical axis and carries across
            // rows and columns.
            double tempLeftPos = 0.0;
            for (int x = fieldXBegin; x <= fieldXEnd; x++)
            {
                // The column's left edge is taken in the first row of the bounding box; its right
                // edge includes the horizontal gap.
                double fieldXLeft = plantProps.GetGridFieldCenter(panelProps, x, fieldYBegin).x - ((BaseRoofPanelProperties)panelProps).Width / 2;
                double fieldXRight = fieldXLeft + ((BaseRoofPanelProperties)panelProps).Width + plantProps.DistanceX;
                // Only the rafters that GetCurrentRafters returns for this column are considered
                // when placing axes in it.
                List<double> currentRafters = GetCurrentRafters(fieldXLeft, fieldXRight, rafterPositions);
                for (int y = fieldYBegin; y <= fieldYEnd; y++)
                {
                    int indexShift = 0;
                    double fieldYBottom = plantProps.GetGridFieldCenter(panelProps, x, y).y - ((BaseRoofPanelProperties)panelProps).Height / 2;
                    double fieldYTop = fieldYBottom + ((BaseRoofPanelProperties)panelProps).Height + plantProps.DistanceY;
                    PlantGridField field = gridFields[x][y];
                    bool fieldActive = plantProps.GridFieldHasModule(x, y);
                    bool leftFieldActive = x > 0 && plantProps.GridFieldHasModule(x - 1, y);
                    bool rightFieldActive = plantProps.CountX > x + 1 && plantProps.GridFieldHasModule(x + 1, y);
                    double lowestPos = fieldYBottom;
                    double highestPos = fieldYTop;
                    // A field on the left edge always gets an axis on a rafter, using the second
                    // rafter when it lies within tempMinVertExtension of the field's left edge.
                    if ((x == fieldXBegin || !leftFieldActive) && currentRafters.Count > 1)
                    {
                        if (currentRafters[1] < (fieldXLeft + tempMinVertExtension))
                        {
                            indexShift = 1;
                        }
                        // After this, indexShift points to the rafter after the one just used.
                        tempLeftPos = currentRafters[indexShift++];
                        field.AddAxis(new Line3(tempLeftPos, lowestPos, vertRasterEnd, tempLeftPos, highestPos, vertRasterEnd), !fieldActive);
                    }
                    // Rafters inside the column that were chosen as profile positions get
                    // full-height axes, and indexShift moves past each one used.
                    for (int pz = indexShift; pz < currentRafters.Count && currentRafters[pz] < fieldXRight; pz++)
                    {
                        if (profileVPositions.Contains(currentRafters[pz]))
                        {
                            indexShift = pz;
                            tempLeftPos = currentRafters[indexShift++];
                            field.AddAxis(new Line3(tempLeftPos, lowestPos, vertRasterEnd, tempLeftPos, highestPos, vertRasterEnd), !fieldActive);
                        }
                    }
                    // A field on the right edge whose last axis stops more than
                    // tempMinVertExtension short of the cell's right edge needs one more axis on
                    // the next rafter.
                    if ((x == fieldXEnd || !rightFieldActive) && fieldActive && tempLeftPos < fieldXRight - tempMinVertExtension)
                    {
                        // If no rafter is left in the column, the field is recorded as invalid and
                        // made virtual, and no horizontal profiles are added for it.
                        if (indexShift >= currentRafters.Count)
                        {
                            AddInvalidField(new int[] { x, y });
                            field.IsVirtual = true;
                            continue;
                        }
                        field.AddAxis(new Line3(currentRafters[indexShift], lowestPos, vertRasterEnd, currentRafters[indexShift], highestPos, vertRasterEnd), !fieldActive);
                    }
                    // For edge fields whose outer axis lies outside the cell, the base class's
                    // invalid-axis check decides whether the field stays active.
                    if ((!leftFieldActive || !rightFieldActive) && fieldActive)
                    {
                        if (!leftFieldActive && field.Axes.Count > 0 && field.Axes[0].p1.x < fieldXLeft)
                        {
                            fieldActive = !FindInvalidAxis(field.Axes[0], x, y, false);
                        }
                        if (!rightFieldActive && field.Axes.Count > 0 && field.LastAxis.p1.x > fieldXRight)
                        {
                            fieldActive = !FindInvalidAxis(field.LastAxis, x, y, false);
                        }
                    }
                    field.IsVirtual = !fieldActive;
                    profileAxesH.AddRange(AddHorizontalModuleProfiles(field, x, y, vertRasterEnd, fieldYBottom, fieldYTop));
                }
            }
            // The vertical field axes are merged across the grid into continuous profiles.
            Line3List mergedProfileAxesV = MergeAxes(gridFields, true);
            // Top-aligned profiles are lengthened at both ends by the minimum vertical overhang
            // plus half the profile width.
            if (mountingData.IsProfileTopAligned)
            {
                foreach (Line3 profile in mergedProfileAxesV)
                {
                    profile.p1.y -= mountingData.MinExtensionVert + mountingData.ProfileWidthV / 2; ;
                    profile.p2.y += mountingData.MinExtensionVert + mountingData.ProfileWidthV / 2; ;
                }
            }
            // Vertical anchors are spaced by MaxAnchorDistanceVert along the merged vertical
            // profiles.
            AddAnchorsVerticalAndAxes(mergedProfileAxesV, vertRasterStart, mountingData.MaxAnchorDistanceVert, false);
            profileAxesH = Line3List.MergeLines(profileAxesH, false, true);
            // Each merged horizontal profile is lengthened by MinExtensionHori at both ends before
            // it enters the result.
            foreach (Line3 profile in profileAxesH)
            {
                profile.p1.x -= mountingData.MinExtensionHori;
                profile.p2.x += mountingData.MinExtensionHori;
                mountingResult.ProfileAxesH.Add(profile);
            }
            // The loop variable profileV walks the horizontal profiles, and profileH walks the
            // vertical ones.
            foreach (Line3 profileV in mountingResult.ProfileAxesH)
            {
                List<double> anchorPositions = new List<double>();
                foreach (Line3 profileH in mountingResult.ProfileAxesV)
                {
                    // A vertical profile counts as a crossing when its x lies within the
                    // horizontal profile and its span covers the horizontal profile's height.
                    if (profileH.p1.x >= profileV.p1.x && profileH.p1.x <= profileV.p2.x && profileH.p1.y <= profileV.p1.y && profileH.p2.y >= profileV.p2.y)
                    {
                        anchorPositions.Add(profileH.p1.x);
                    }
                }
                // The crossing x positions serve as anchor points, and their largest gap is
                // recorded as the upper-layer anchor distance.
                SetOverhangInfo(false, anchorPositions, profileV.p1.x, profileV.p2.x, mountingData.ProfileWidthH / 2);
            }
        }

        /// <summary>
        /// Access to the singleton instance.
        /// </summary>
        internal new static RafterMountingSystems Instance
        {
            get
            {
                // The instance is created on first access; later calls return the same object.
                if (mInstance == null)
                {
                    Instantiate(typeof(RafterMountingSystems));
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Instantiates <paramref name="singletonType"/>.
        /// </summary>
        /// <remarks>
        /// Only protected and private default constructors are allowed with this Singleton framework.
        /// </remarks>
        /// <param name="singletonType">Type of the singleton.</param>
        /// <exception cref="BaseInvalidOperationException">Can be raised if singleton instance could not be instantiated.</exception>
        private static void Instantiate(Type singletonType)
        {
            // The null check is repeated inside the lock, so two threads racing on first access
            // still create only one instance.
            lock (sync)
            {
                if (mInstance == null)
                {
                    // GetConstructors without binding flags returns only public constructors, so
                    // any public constructor makes singleton use fail here.
                    ConstructorInfo[] constructorInfos = singletonType.GetConstructors();
                    if (constructorInfos.Length > 0)
                    {
                        throw new BaseInvalidOperationException(string.Format("{0} has at least one accessible constructor! This makes singleton behavior impossible.", singletonType.Name));
                    }
                    // If this point is reached constructorInfos is empty, so there should be no public constructor.
                    // However the default constructor may be protected or private, too.
                    mInstance = (RafterMountingSystems)Activator.CreateInstance(singletonType, true);
                }
            }
        }

        /// <summary>
        /// After the base bounds are computed, a vertical bottom profile with a vertical cross
        /// direction moves the bounds right onto a rafter.
        /// </summary>
        protected override void ComputePlantBounds()
        {
            base.ComputePlantBounds();
            if (roofProfileProps is RoofMountingProfileSystemProperties && mountingData.IsProfileVerticalBottom && ((RoofMountingProfileSystemProperties)roofProfileProps).CrossProfileDirection == MountingDirection.Vertical && (rafterAxes.Count > 0))
            {
                for (int i = 0; i < rafterAxes.Count; i++)
                {
                    // The first rafter in list order whose x lies right of the bounds' minimum
                    // decides the shift. Example: min.x 0.3 and rafters at 0.0 and 0.6 move the
                    // bounds right by 0.3.
                    if (rafterAxes[i].p1.x > plantBounds.min.x)
                    {
                        // Only x moves; the y position of the bounds is kept.
                        plantBounds.Translate(rafterAxes[i].p1.x - plantBounds.min.x, 0);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Records the largest gap between neighbouring anchor positions as the real anchor
        /// distance of the given layer. The list is sorted in place.
        /// </summary>
        protected override void SetOverhangInfo(bool lowerLayer, List<double> anchorPositions, double firstPos, double lastPos, double offset)
        {
            // With no anchors nothing is recorded; a single anchor gives a gap of 0.
            if (anchorPositions.Count == 0)
            {
                return;
            }
            // Sorting makes adjacent entries neighbours. Example: 2.0, 0.2 and 1.4 sort to 0.2,
            // 1.4 and 2.0, with gaps of 1.2 and 0.6, so 1.2 is kept.
            anchorPositions.Sort();
            double maxOver = 0.0;
            for (int i = 0; i < anchorPositions.Count - 1; i++)
            {
                double tempPos = anchorPositions[i];
                if (Brivelin.CyMath.Util.Abs(anchorPositions[i + 1] - tempPos) > maxOver)
                {
                    maxOver = Brivelin.CyMath.Util.Abs(anchorPositions[i + 1] - tempPos);
                }
            }
            // The stored value only grows, so calls for several profiles leave the maximum over
            // all of them.
            if (lowerLayer)
            {
                if (roofProfileProps.RealAnchorDistanceLower < maxOver)
                {
                    roofProfileProps.RealAnchorDistanceLower = maxOver;
                }
            }
            else if (roofProfileProps.RealAnchorDistanceUpper < maxOver)
            {
                roofProfileProps.RealAnchorDistanceUpper = maxOver;
            }
        }
        #endregion
    }
}
