/*
 * Handles the result of a roof-surface selection to edit battens and eaves boards, following the
 * same pattern as the hall purlin tool. The picked surface leads up to its crease, section and
 * roof element, and a dialog edits the matching crease in the shape or dormer properties. Accepted
 * values are copied into the live crease, and the owning roof shape is rebuilt and its tree
 * updated. A dormer uses its own properties for the dialog, while the buffer and the rebuild
 * belong to the roof shape that contains it. When CntMaxFaces is 99999, the default-section values
 * go to every non-verge crease, and each crease keeps its own batten ProjectionAbout.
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
    /// Tool that edits the battens and eaves boards of the selected roof creases.
    /// </summary>
    public class ToolInsertRoofBattens : Tool
    {
        public string statusText = "TODO !";

        public ToolInsertRoofBattens(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
      : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        public override void OnDataReceived(Result result)
        {
            base.OnDataReceived(result);
            try
            {
                // Any resulting object other than ToolSelectRoofSurfaces is ignored.
                if (resultingObject is ToolSelectRoofSurfaces)
                {
                    ToolSelectRoofSurfaces tsrs = (ToolSelectRoofSurfaces)resultingObject;
                    int faceCntMax = tsrs.CntMaxFaces;
                    // Only CntMaxFaces values 1 and 99999 lead to an edit; every other value
                    // leaves the roof unchanged.
                    switch (faceCntMax)
                    {
                        default:
                            break;
                        case 1:
                            // only first surface in one chain 
                            FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface brs = tsrs.CurrRoofSurface.Tag as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                            // Each parent is found by type and cast with `as`; a null anywhere
                            // makes the next call throw inside the try, and the handler then ends
                            // without changes.
                            FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease brc1 = brs.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease;
                            FenviVan.MelvaTix.Elements.Roof.BaseRoofSection brsec1 = brc1.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofSection;
                            AECRoofElement aecrse1 = brsec1.FindParent(typeof(AECRoofElement)) as AECRoofElement;

                            // These positions index the dialog's section and crease lists; for the
                            // second crease of the first section, sectionIndex is 0 and
                            // creaseIndex is 1.
                            Brivelin.CyCore.Collections.BaseObjectCollList creases = brsec1.FindChildren(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease), false);
                            Brivelin.CyCore.Collections.BaseObjectCollList sections = aecrse1.FindChildren(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection), false);
                            int creaseIndex = creases.IndexOf(brc1);
                            int sectionIndex = sections.IndexOf(brsec1);

                            // Roof shapes and dormer shapes take different paths; any other
                            // element type does nothing.
                            if (aecrse1 is FenviVan.MelvaTix.Elements.Roof.BaseRoofShape)
                            {
                                var theshape = aecrse1 as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                                // The shape is deep-cloned into TheRoofBuffer only when no buffer
                                // exists yet, so an earlier buffer survives.
                                if (theshape.ShapeProps.TheRoofBuffer == null)
                                {
                                    theshape.ShapeProps.TheRoofBuffer = theshape.CloneWithChildren(null, true, null, true) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                                }

                                // Unlike the hall purlin dialog, this dialog also receives the
                                // picked surface.
                                if (PlugIns.RoofConsEx.RoofProfile.RoofBattensForm.CallRoofBattensDialog(brs, theshape.ShapeProps, sectionIndex, creaseIndex))
                                {
                                    var crs = theshape.ShapeProps.RoofSections[sectionIndex].RoofCreases[creaseIndex] as FenviVan.MelvaTix.IxreTia.Crease;
                                    // Battens and eaves board are both copied from the edited
                                    // crease entry into the live crease's existing objects.
                                    brc1.CreaseProperties.Data.Battens.CopyValues(crs.Battens);
                                    brc1.CreaseProperties.Data.EavesBoard.CopyValues(crs.EavesBoard);
                                    updateShape(aecrse1);
                                }
                            }
                            else if (aecrse1 is FenviVan.MelvaTix.Elements.Roof.BaseDormerShape)
                            {
                                var theDormer = aecrse1 as FenviVan.MelvaTix.Elements.Roof.BaseDormerShape;
                                // The buffer used for a dormer is the buffer of the roof shape
                                // that contains it.
                                var theshape = theDormer.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                                if (theDormer != null)
                                {
                                    if (theshape.ShapeProps.TheRoofBuffer == null)
                                    {
                                        theshape.ShapeProps.TheRoofBuffer = theshape.CloneWithChildren(null, true, null, true) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                                    }



                                    // The dormer's own properties feed the dialog, and the edited
                                    // values are read back from them, using indices taken from the
                                    // dormer's sections and creases.
                                    var dshapeProp = theDormer.DormerProperties as FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties;

                                    if (PlugIns.RoofConsEx.RoofProfile.RoofBattensForm.CallRoofBattensDialog(brs, dshapeProp, sectionIndex, creaseIndex))
                                    {

                                        var crs = dshapeProp.RoofSections[sectionIndex].RoofCreases[creaseIndex] as FenviVan.MelvaTix.IxreTia.Crease;
                                        brc1.CreaseProperties.Data.Battens.CopyValues(crs.Battens);
                                        brc1.CreaseProperties.Data.EavesBoard.CopyValues(crs.EavesBoard);
                                        // The containing roof shape is passed because updateShape
                                        // rebuilds the structure only for a BaseRoofShape; passing
                                        // the dormer would only update its tree.
                                        updateShape(aecrse1.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape);
                                    }
                                }
                            }
                            break;
                        case 99999:
                            FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface brsall = tsrs.CurrRoofSurface.Tag as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                            FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease brc1All = brsall.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease;
                            // The shape is found directly from the crease, without the section
                            // step used in the single-crease branch.
                            var theshapeAll = brc1All.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                            if (theshapeAll != null)
                            {
                                // Any stored buffer is discarded before the dialog, which edits
                                // the default section.
                                theshapeAll.ShapeProps.TheRoofBuffer = null;
                                // Section -1 and crease 0 are passed, and the result is then taken
                                // from the first crease of DefaultSection.
                                if (PlugIns.RoofConsEx.RoofProfile.RoofBattensForm.CallRoofBattensDialog(brsall, theshapeAll.ShapeProps, -1, 0))
                                {
                                    var crs = theshapeAll.ShapeProps.DefaultSection.RoofCreases[0] as FenviVan.MelvaTix.IxreTia.Crease;
                                    // The true flag gathers creases throughout the shape; verge
                                    // creases are left as they are.
                                    foreach (var crease in theshapeAll.FindChildren(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease), true))
                                    {
                                        var rc = (FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease)crease;
                                        if (rc.CreaseProperties.Data.IsVerge == false)
                                        {
                                            // Each crease's ProjectionAbout is saved before the
                                            // copy and restored after it, so the batten values
                                            // come from the default crease while the projection
                                            // stays per crease. For example, a crease with its own
                                            // ProjectionAbout keeps that value.
                                            var pa = rc.CreaseProperties.Data.Battens.ProjectionAbout;
                                            rc.CreaseProperties.Data.Battens.CopyValues(crs.Battens);
                                            rc.CreaseProperties.Data.Battens.ProjectionAbout = pa;
                                            rc.CreaseProperties.Data.EavesBoard.CopyValues(crs.EavesBoard);
                                        }
                                    }
                                    // The buffer is cleared here and again inside updateShape.
                                    theshapeAll.ShapeProps.ClearBuffer();
                                    updateShape(theshapeAll);
                                }
                            }
                            break;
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
            // The view managers are re-enabled in finally only if DisableAllViewMans returned
            // true, and that happens even when the rebuild throws.
            bool enab = false;
            try
            {
                enab = document.DisableAllViewMans(Brivelin.CyCore.ViewManEnableToggleFlags.UpdateViewsOnEnable);
                var roofShape = baseObj as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                if (roofShape != null)
                {
                    // Non-shape elements skip the buffer clear and the property copy, and only
                    // have their tree updated with NoUndo.
                    roofShape.ShapeProps.ClearBuffer();
                    roofShape.CopySectionPropertiesToTheRoofShapeStructure(roofShape.ShapeProps);
                }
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
