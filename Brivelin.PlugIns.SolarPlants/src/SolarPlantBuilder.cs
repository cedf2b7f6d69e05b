/*
 * Creates solar installations in a document: one method places a pitched-roof plant on a roof
 * crease, the other a flat-roof solar area over a polygon contour. Both take the property list
 * kept in Application.BaseProps for the element type, add the entries they need when that list is
 * empty, set values on them and then build and insert the element. The roof path takes the roof
 * out of the views, adds the plant as a child and inserts it inside an undo entry, then puts the
 * roof back. The flat path inserts the area first, then swaps in new row properties and sets up
 * the grid between InitializeUpdate and FinalizeUpdate.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.PlugIns.SolarPlants.Plants;
using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.SolarPlants
{
    public class SolarPlantBuilder : ISolarPlantBuilder
    {
        /// <summary>
        /// With x of 0 the plant is asked for its maximum module count and y is unused. A positive
        /// x gives an explicit CountX by CountY grid centred on the crease's first surface, with
        /// modules optionally removed from row 0.
        /// </summary>
        public void BuildRoofPlant(Document doc, RoofCrease roofCrease, int x, int y, int numberOfModulesToRemove)
        {
            BasePropertiesCollList basePropertiesCollList = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarPlant), 0);
            // The three objects are added only when the list is empty. A list that has other
            // entries but lacks one of them reaches the null check below and returns without
            // building anything.
            if (basePropertiesCollList.Count == 0)
            {
                basePropertiesCollList.Add(new BaseSolarPlantProperties());
                basePropertiesCollList.Add(new BaseSolarPanelProperties(typeof(BaseSolarPlant), 0));
                basePropertiesCollList.Add(new RoofMountingProfileSystemProperties());
            }
            BaseSolarPlantProperties baseSolarPlantProperties = (basePropertiesCollList.GetTypedObject(typeof(BaseSolarPlantProperties)) as BaseSolarPlantProperties);
            if (baseSolarPlantProperties != null)
            {
                baseSolarPlantProperties.AreaBorder = 0.2;
                baseSolarPlantProperties.FixOffset = false;
                baseSolarPlantProperties.MaxModules = (x == 0);
            }
            BaseSolarPanelProperties baseSolarPanelProperties = (basePropertiesCollList.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties);
            RoofMountingProfileSystemProperties roofMountingProfileSystemProperties = (basePropertiesCollList.GetTypedObject(typeof(RoofMountingProfileSystemProperties)) as RoofMountingProfileSystemProperties);
            // A missing property object ends the method silently, with nothing inserted and no
            // views touched.
            if (baseSolarPlantProperties == null || baseSolarPanelProperties == null || roofMountingProfileSystemProperties == null)
            {
                return;
            }
            roofMountingProfileSystemProperties.CalculateOptLaying = true;
            // The plant is built without parents and at the zero vector, and its roof and crease
            // are set on the next lines.
            BaseSolarPlant baseSolarPlant = new BaseSolarPlant(doc, null, null, Vector3.zeroVector, basePropertiesCollList, true);
            baseSolarPlant.AutoValidateRoofCrease = false;
            baseSolarPlant.SetParentRoof(roofCrease.ParentRoof);
            baseSolarPlant.SetParentRoofCrease(roofCrease);
            baseSolarPlant.PanelProps.Orientation = PanelOrientation.Landscape;
            roofMountingProfileSystemProperties.CrossProfileDirection = MountingDirection.None;
            // This runs after the orientation and cross-profile direction are set, so it receives
            // those values.
            roofMountingProfileSystemProperties.UpdateProperties(baseSolarPlant.PanelProps, baseSolarPlant.PlantProps);
            // Only the first surface of the crease is used, and its centre places the plant.
            Poly3 poly = roofCrease.GetSurfaces()[0];
            if (x > 0)
            {
                baseSolarPlantProperties.CountX = x;
                baseSolarPlantProperties.CountY = y;
                // Reset clears any earlier transform so the rotation and the move start from
                // identity.
                baseSolarPlant.Transformation.Reset();
                baseSolarPlant.Transformation.RotateZ(baseSolarPlant.RefNormalRotationZ);
                baseSolarPlant.Transformation.Move(poly.GetCenter());
                for (int i = 0; i < baseSolarPlantProperties.CountX; i++)
                {
                    for (int j = 0; j < baseSolarPlantProperties.CountY; j++)
                    {
                        // Every field in the CountX by CountY range loses the AttachmentOfflimits
                        // bit and keeps its other flags, so all fields start out usable before the
                        // removals below.
                        int fieldFlags = (int)baseSolarPlantProperties.MountingGrid[i, j];
                        if (Brivelin.CyUtil.FlagSet.AnyFlagsSet(fieldFlags, MountingGridFieldFlags.AttachmentOfflimits))
                        {
                            // Removes the AttachmentOfflimits bit tested just above from the field.
                            Brivelin.CyUtil.FlagSet.RemoveFlag(ref fieldFlags, (int)MountingGridFieldFlags.AttachmentOfflimits);
                            baseSolarPlantProperties.MountingGrid[i, j] = ((MountingGridFieldFlags)fieldFlags);
                        }
                    }
                }
                if (numberOfModulesToRemove > 0)
                {
                    // The last numberOfModulesToRemove columns of row 0 are marked off limits.
                    // With a first dimension of 5 and 2 to remove, k runs over 3 and 4.
                    for (int k = baseSolarPlantProperties.MountingGrid.GetLength(0) - numberOfModulesToRemove; k < baseSolarPlantProperties.MountingGrid.GetLength(0); k++)
                    {
                        baseSolarPlantProperties.MountingGrid[k, 0] = MountingGridFieldFlags.AttachmentOfflimits;
                    }
                }
            }
            // The update runs after the grid edits so the layout reflects them.
            baseSolarPlant.UpdateSolarPlant(true);
            // The returned flag records whether this call disabled the view managers, and they are
            // re-enabled only in that case.
            bool viewMansDisabled = doc.DisableAllViewMans(ViewManEnableToggleFlags.Graphic);
            try
            {
                // The roof leaves the views before the child is added and is put back in the inner
                // finally, even when the insert throws.
                doc.ViewManRemove(roofCrease.ParentRoofElement);
                roofCrease.ParentRoofElement.AddChildElement(baseSolarPlant, false);
                doc.DocUndoManager.OpenEntry(UndoManager.UndoType.Create, ResourceHelper.GetString("strSolarPanelPlural"));
                try
                {
                    doc.Insert(baseSolarPlant, roofCrease.ParentRoofElement.Foil, ResourceHelper.GetString("strSolarPanelPlural"));
                }
                finally
                {
                    doc.DocUndoManager.CloseEntry();
                    doc.ViewManInsert(roofCrease.ParentRoofElement);
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and not rethrown, so the caller sees no error. If the insert
                // throws, the undo entry is still closed and the roof put back into the views.
                Logging.Log("SolarPlantBuilder.BuildRoofPlant", exception);
            }
            finally
            {
                if (viewMansDisabled)
                {
                    doc.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// The first contour of poly becomes the outer boundary and every further contour a hole.
        /// If position or either direction is null, the grid falls back to a corner point of the
        /// outline with the X and Y unit axes.
        /// </summary>
        public void BuildFlatRoofPlant(Document doc, Poly3Ex poly, Vector3 position, Vector3 xDirection, Vector3 yDirection)
        {
            BasePropertiesCollList basePropertiesCollList = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea), 0);
            if (basePropertiesCollList.Count == 0)
            {
                basePropertiesCollList.Add(new SolarAreaProperties());
            }
            SolarAreaProperties solarAreaProperties = (basePropertiesCollList.GetTypedObject(typeof(SolarAreaProperties)) as SolarAreaProperties);
            // Without SolarAreaProperties in the list, nothing is built or inserted.
            if (solarAreaProperties != null)
            {
                // Clearing first keeps contours from an earlier call from piling up.
                solarAreaProperties.Contour.Contours.Clear();
                solarAreaProperties.Contour.AddContour(poly.Contours[0]);
                if (poly.ContourCount > 1)
                {
                    for (int i = 1; i < poly.ContourCount; i++)
                    {
                        solarAreaProperties.Contour.AddHole(poly.Contours[i]);
                    }
                }
                BaseSolarArea baseSolarArea = new BaseSolarArea(doc, basePropertiesCollList);
                // Each call resets the current flat system path to the default before the module
                // type is taken from it.
                SolarPlants.CurrentFlatSystemPath = SolarPlants.DefaultFlatSystemPath;
                baseSolarArea.Props.ModuleType = SolarPlants.CurrentFlatSystemPath;
                doc.Insert(baseSolarArea, Application.ActiveFoil, string.Empty);
                // Row properties already on the area are removed so that only the new copy added
                // below stays.
                if (baseSolarArea.RowProperties != null)
                {
                    baseSolarArea.Properties.Remove(baseSolarArea.RowProperties);
                }
                baseSolarArea.InitRows();
                // When the list holds no GenericFlatProperties, a new instance is used instead.
                GenericFlatProperties genericFlatProperties = (Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea), 0).GetTypedObject(typeof(GenericFlatProperties)) as GenericFlatProperties) ?? new GenericFlatProperties(typeof(BaseSolarArea), 0);
                baseSolarArea.SetPlantProperties(genericFlatProperties);
                SolarModulRowProperties defaultRowProperties = (Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex).GetTypedObject(typeof(SolarModulRowProperties)) as SolarModulRowProperties) ?? new SolarModulRowProperties(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex);
                // A new object takes the default values, so the edits below go to this copy and
                // not to the object found in the list.
                SolarModulRowProperties rowProperties = new SolarModulRowProperties(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex);
                rowProperties.CopyValuesFrom(defaultRowProperties);
                rowProperties.UseCommonRowDistance = true;
                rowProperties.DistanceToNext = 0.9973;
                baseSolarArea.Properties.Add(rowProperties);
                baseSolarArea.Props.Grid = new GenericFlatGrid(baseSolarArea, genericFlatProperties.FieldSize);
                // The result of InitializeUpdate is handed to FinalizeUpdate, and the grid is set
                // up between the two calls.
                bool initialized = baseSolarArea.InitializeUpdate();
                // x and y come from two different minimum points, so the result is the lower-left
                // corner of the bounding box and need not be a vertex. For a triangle (0,2),
                // (3,0), (4,4) it is (0,0).
                double x = solarAreaProperties.Contour[0].GetPointMin(AxisType.X).x;
                double y = solarAreaProperties.Contour[0].GetPointMin(AxisType.Y).y;
                // If the contour yields no plane, the XY plane is used.
                Plane plane = solarAreaProperties.Contour[0].GetPolygonPlane() ?? Plane.planeXY;
                Vector3 pointInPlane = plane.GetPointInPlane(x, y);
                // All three values must be present. If any one is null, all three are replaced by
                // the fallback.
                if (position != null && xDirection != null && yDirection != null)
                {
                    baseSolarArea.Props.Grid.Initialize(plane, position, xDirection, yDirection);
                }
                else
                {
                    baseSolarArea.Props.Grid.Initialize(plane, pointInPlane, new Vector3(1.0, 0.0, 0.0), new Vector3(0.0, 1.0, 0.0));
                }
                baseSolarArea.FinalizeUpdate(initialized);
            }
        }

        /// <summary>
        /// The body is empty, so the wind and snow load data are ignored.
        /// </summary>
        public void SetLocationData(Document activeDocument, BaseWindLoadData windloadData, BaseSnowLoadData snowLoadData)
        {
        }
    }
}
