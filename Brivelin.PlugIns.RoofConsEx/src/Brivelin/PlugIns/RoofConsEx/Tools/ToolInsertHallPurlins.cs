/*
 * Handles the result of a roof-surface selection to edit hall purlins. It walks from the picked
 * surface up to its crease, section and roof element, opens the hall purlin dialog on the roof
 * shape's properties, and copies the accepted purlin values back into the crease data. When
 * CntMaxFaces is 1, only the picked crease is changed. When it is 99999, the dialog edits the
 * first crease of the default section, and those values go to every crease not flagged as verge.
 * updateShape then rebuilds the shape structure from the section properties and refreshes the
 * element tree while the view managers are disabled.
 */
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath.Geo3D;
using DortaRo.Common.Tools.Roof;
using System;

namespace Brivelin.PlugIns.RoofConsEx.Tools
{
    /// <summary>
    /// Tool that edits the hall purlins of the selected roof creases.
    /// </summary>
    public class ToolInsertHallPurlins : Tool
    {
        public string statusText = "TODO !";

        public ToolInsertHallPurlins(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
      : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        public override void OnDataReceived(Result result)
        {
            base.OnDataReceived(result);
            try
            {
                // Only results from ToolSelectRoofSurfaces are handled; any other resulting object
                // leaves the roof untouched.
                if (resultingObject is ToolSelectRoofSurfaces)
                {
                    ToolSelectRoofSurfaces tsrs = (ToolSelectRoofSurfaces)resultingObject;
                    int faceCntMax = tsrs.CntMaxFaces;
                    // CntMaxFaces selects the branch; any value other than 1 or 99999 falls to
                    // default and changes nothing.
                    switch (faceCntMax)
                    {
                        default:
                            break;
                        case 1:
                            {
                                // only first surface in one chain 
                                FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface brs = tsrs.CurrRoofSurface.Tag as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                                // Each step climbs one level with FindParent and an `as` cast, so
                                // a missing or differently typed parent yields null and the
                                // following call throws inside the surrounding try, ending the
                                // handler without changes.
                                FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease brc1 = brs.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease;
                                FenviVan.MelvaTix.Elements.Roof.BaseRoofSection brsec1 = brc1.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofSection;
                                AECRoofElement aecrse1 = brsec1.FindParent(typeof(AECRoofElement)) as AECRoofElement;
                                // The crease's position among its section's creases and the
                                // section's position among the element's sections address the
                                // matching entry in
                                // ShapeProps.RoofSections[sectionIndex].RoofCreases[creaseIndex];
                                // for example, the third crease of the second section gives
                                // sectionIndex 1 and creaseIndex 2.
                                Brivelin.CyCore.Collections.BaseObjectCollList creases = brsec1.FindChildren(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease), false);
                                Brivelin.CyCore.Collections.BaseObjectCollList sections = aecrse1.FindChildren(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection), false);
                                int creaseIndex = creases.IndexOf(brc1);
                                int sectionIndex = sections.IndexOf(brsec1);
                                // Only roof elements that are a BaseRoofShape are edited; other
                                // AECRoofElement types skip the dialog.
                                var theshape = aecrse1 as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                                if (theshape != null)
                                {
                                    // A deep clone of the shape is stored in TheRoofBuffer only
                                    // when the buffer is empty, so an existing buffer is kept
                                    // across repeated edits.
                                    if (theshape.ShapeProps.TheRoofBuffer == null)
                                    {
                                        theshape.ShapeProps.TheRoofBuffer = theshape.CloneWithChildren(null, true, null, true) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                                    }

                                    // The crease data is touched only when the dialog returns
                                    // true; otherwise the roof stays as it was.
                                    if (PlugIns.RoofConsEx.RoofProfile.HallPurlinsForm.CallHallPurlinDialog(theshape.ShapeProps, sectionIndex, creaseIndex))
                                    {
                                        // The edited values are read from the shape properties at
                                        // the same section and crease indices and copied into the
                                        // live crease's existing HallPurlins object.
                                        var crs = theshape.ShapeProps.RoofSections[sectionIndex].RoofCreases[creaseIndex] as FenviVan.MelvaTix.IxreTia.Crease;
                                        brc1.CreaseProperties.Data.HallPurlins.CopyValues(crs.HallPurlins);
                                        updateShape(aecrse1);
                                    }
                                }
                                break;
                            }

                        case 99999:
                            {
                                FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface brs = tsrs.CurrRoofSurface.Tag as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                                FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease brc1 = brs.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease;
                                FenviVan.MelvaTix.Elements.Roof.BaseRoofSection brsec1 = brc1.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofSection;
                                AECRoofElement aecrse1 = brsec1.FindParent(typeof(AECRoofElement)) as AECRoofElement;
                                var theshape = aecrse1 as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                                if (theshape != null)
                                {
                                    // Unlike the single-crease branch, this one discards any
                                    // stored buffer before opening the dialog.
                                    theshape.ShapeProps.TheRoofBuffer = null;
                                    // The dialog gets section -1 and crease 0, and the result is
                                    // then read from the first crease of DefaultSection rather
                                    // than from RoofSections.
                                    if (PlugIns.RoofConsEx.RoofProfile.HallPurlinsForm.CallHallPurlinDialog(theshape.ShapeProps, -1, 0))
                                    {
                                        var crs = theshape.ShapeProps.DefaultSection.RoofCreases[0] as FenviVan.MelvaTix.IxreTia.Crease;

                                        // The true flag collects creases across the whole roof
                                        // element; creases with IsVerge set keep their own purlin
                                        // values.
                                        foreach (var crease in aecrse1.FindChildren(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease), true))
                                        {
                                            var rc = (FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease)crease;
                                            if (rc.CreaseProperties.Data.IsVerge == false)
                                            {
                                                rc.CreaseProperties.Data.HallPurlins.CopyValues(crs.HallPurlins);
                                            }
                                        }
                                        // The buffer is cleared here and again inside updateShape
                                        // before the structure is rebuilt.
                                        theshape.ShapeProps.ClearBuffer();
                                        updateShape(aecrse1);
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The Roofshape was updated and must be inserted into the Document again 
        /// </summary>
        /// <param name="baseObj"></param>
        private void updateShape(AECRoofElement baseObj)
        {
            // enab records what DisableAllViewMans returned, and the views are re-enabled in
            // finally only when it is true, so they come back even if the rebuild throws.
            bool enab = false;
            try
            {
                enab = document.DisableAllViewMans(Brivelin.CyCore.ViewManEnableToggleFlags.UpdateViewsOnEnable);
                var roofShape = baseObj as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                if (roofShape != null)
                {
                    // Only a BaseRoofShape gets its buffer cleared and its section properties
                    // copied into the shape structure; any other element only has its tree
                    // updated.
                    roofShape.ShapeProps.ClearBuffer();
                    roofShape.CopySectionPropertiesToTheRoofShapeStructure(roofShape.ShapeProps);
                }
                // The tree is updated with NoUndo, so this rebuild adds no undo entry of its own.
                baseObj.UpdateTree(Brivelin.CyCore.Document.UndoMode.NoUndo, null, false, true, false);
            }
            catch
            {
            }
            finally
            {
                if (enab)
                {
                    document.EnableAllViewMans(true);
                }
            }
        }
    }
}
