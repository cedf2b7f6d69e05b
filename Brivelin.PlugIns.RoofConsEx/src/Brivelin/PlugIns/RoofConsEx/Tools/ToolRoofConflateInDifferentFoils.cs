/*
 * Merges two roof shapes that a ToolSelectRoofsInDifferentFoils step picked, possibly on different
 * foils, into one BaseRoofMergeGroup placed in this tool's foil. OnDataReceived forwards the first
 * two selected roofs to ConflateRoofs. That method builds the merged group from clones and swaps
 * it into the document only after RebuildSurfaces succeeds. The originals are recorded for undo
 * before removal. Solid view updates stay suspended from the first lookup until the finally block.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyUtil;
using DortaRo.Common.Tools.Roof;
using Cursors = Brivelin.CyCore.Cursors;
using UndoRedo = Brivelin.CyCore.UndoRedo;

namespace Brivelin.PlugIns.RoofConsEx.Tools
{
    public class ToolRoofConflateInDifferentFoils : Tool
    {
        public string statusText = "TODO !";

        public ToolRoofConflateInDifferentFoils(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        public override void OnDataReceived(Result result)
        {
            base.OnDataReceived(result);
            try
            {
                // Only a ToolSelectRoofsInDifferentFoils result starts a merge. Fewer than two
                // entries in roofList make the index throw, and the exception is only logged. The
                // merge result is not checked.
                if(resultingObject is ToolSelectRoofsInDifferentFoils selectRoofsTool)
                    ConflateRoofs(selectRoofsTool.roofList[0],selectRoofsTool.roofList[1]);
               
            }
            catch (System.Exception exc)
            {
                // Only the stack trace is logged.
                Logging.Log(this, exc.StackTrace);
            }
        }

        /// <summary>
        /// Returns true whenever no exception occurs, including when the rebuild fails or both
        /// roofs are already grouped. Returns false only from the catch path.
        /// </summary>
        private bool ConflateRoofs(
            FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof1,
            FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof2)
        {
            Document doc = Document;
            // The returned flag records whether updates were on before this call. The finally
            // block re-enables them only in that case.
            bool originalUpdateEnabled = doc.DisableAllViewMans((Brivelin.CyCore.ViewManEnableToggleFlags.Solid));
            try
            {
                // Each lookup yields null when the roof sits in no merge group. Those two nulls
                // choose one of the branches below.
                var parentGroupOfRoof1 = roof1.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup;
                var parentGroupOfRoof2 = roof2.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup;
                // Left unassigned: each branch that reads it assigns it first.
                FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup bf;
                
                // Neither roof grouped: both are cloned into a new group. Exactly one grouped:
                // that group is cloned and the other roof's clone is added. Both grouped: no
                // branch runs and true is returned with the document unchanged.
                if (parentGroupOfRoof1 == null && parentGroupOfRoof2 == null)
                {
                    var newRoof1 =
                        roof1.CloneWithChildren(null, true
                        , null) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;

                    var newRoof2 =
                        roof2.CloneWithChildren(null, true
                        , null) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;

                    // The group is created on roof1's story, even when roof2 came from another
                    // foil.
                    bf = new FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup(doc, roof1.ParentStory);
                    // OR sets the lowest bit and leaves other bits alone. For example, 4 becomes 5
                    // and 1 stays 1.
                    newRoof1.ShapeProps.IsMergeGroupElement |= 1;
                    newRoof2.ShapeProps.IsMergeGroupElement |= 1;
                    bf.AddChildElement(newRoof1);
                    bf.AddChildElement(newRoof2);
                    // Surfaces are rebuilt on the detached clones first. A false result discards
                    // them without opening an undo entry or touching the document.
                    if (bf.RebuildSurfaces(true, true))
                    {
                        undoText = ResourceHelper.GetString("strAddRoofToConflateGroup");
                        // Both originals are recorded in one MultipleGroup entry while still in
                        // the document, so one undo restores both.
                        doc.DocUndoManager.OpenEntry(UndoRedo.UndoManager.UndoType.MultipleGroup,
                            undoText);
                        doc.DocUndoManager.AddElement(roof1);
                        doc.DocUndoManager.AddElement(roof2);
                        doc.DocUndoManager.CloseEntry();

                        // Removal follows the recording.
                        roof1.RemoveTreeFromDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs);
                        roof2.RemoveTreeFromDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs);

                        // Unlike the merge inside one foil, this branch does not reparent the
                        // BaseRoofWindow children of the clones before building the group's solid.
                        bf.ConstructSolidGeometryEx(true);
                        bf.AddUndoEntry(Document.UndoMode.Add
                            , UndoRedo.UndoManager.UndoType.None);

                        // The group lands in this tool's foil, not in the foils the roofs were
                        // taken from.
                        bf.InsertTreeToDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs
                            , foil, true);
                        Brivelin.CyAEC.AECManager.EnableClipping();
                        // Clipping is turned back on, and the change is reported through the
                        // original roof1.
                        Brivelin.CyAEC.AECManager.ChangeElement(roof1
                            , false);
                    }                    
                }
                else
                {
                    if (parentGroupOfRoof1 != null && parentGroupOfRoof2 == null)
                    {
                        var newRoof2 =
                            roof2.CloneWithChildren(null
                            , true, null
                            ) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                        newRoof2.ShapeProps.IsMergeGroupElement |= 1;

                        // The existing group is cloned with its members, so a failed rebuild
                        // leaves the original group as it was.
                        bf =
                            parentGroupOfRoof1.CloneWithChildren(
                                null,
                                true,
                                null
                                ) as FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup;
                        
                        bf.AddChildElement(newRoof2);
                        if (bf.RebuildSurfaces(true, true))
                        {
                            undoText = ResourceHelper.GetString("strAddRoofToConflateGroup");
                            doc.DocUndoManager.OpenEntry(UndoRedo.UndoManager.UndoType.MultipleGroup,
                                undoText);
                            // The original group is recorded together with roof2, so undo restores
                            // the group without the added roof.
                            doc.DocUndoManager.AddElement(parentGroupOfRoof1);
                            doc.DocUndoManager.AddElement(roof2);
                            doc.DocUndoManager.CloseEntry();

                            roof2.RemoveTreeFromDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs);
                            // The original group is removed, and the clone built above replaces
                            // it.
                            parentGroupOfRoof1.RemoveTreeFromDocument(
                                Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs);

                            bf.ConstructSolidGeometryEx(true);
                            bf.AddUndoEntry(Document.UndoMode.Add
                                , UndoRedo.UndoManager.UndoType.None);

                            bf.InsertTreeToDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs
                                , foil, true);
                            Brivelin.CyAEC.AECManager.EnableClipping();
                            Brivelin.CyAEC.AECManager.ChangeElement(roof2
                                , false);
                        }
                    }
                    else
                    {
                        // If this also fails, both roofs are grouped, and nothing happens.
                        if (parentGroupOfRoof1 == null && parentGroupOfRoof2 != null)
                        {
                            var newRoof1 =
                                roof1.CloneWithChildren(null
                                , true, null
                                ) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShape;
                            newRoof1.ShapeProps.IsMergeGroupElement |= 1;

                            bf =
                                parentGroupOfRoof2.CloneWithChildren(
                                    null,
                                    true,
                                    null
                                    ) as FenviVan.MelvaTix.Elements.Roof.BaseRoofMergeGroup;
                            
                            bf.AddChildElement(newRoof1);
                            if (bf.RebuildSurfaces(true, true))
                            {
                                undoText = ResourceHelper.GetString("strAddRoofToConflateGroup");
                                doc.DocUndoManager.OpenEntry(UndoRedo.UndoManager.UndoType.MultipleGroup,
                                    undoText);
                                doc.DocUndoManager.AddElement(parentGroupOfRoof2);
                                doc.DocUndoManager.AddElement(roof1);
                                doc.DocUndoManager.CloseEntry();

                                
                                roof1.RemoveTreeFromDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs);
                                parentGroupOfRoof2.RemoveTreeFromDocument(
                                    Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs);

                                bf.ConstructSolidGeometryEx(true);
                                bf.AddUndoEntry(Document.UndoMode.Add
                                    , UndoRedo.UndoManager.UndoType.None);

                                bf.InsertTreeToDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs
                                    , foil, true);
                                Brivelin.CyAEC.AECManager.EnableClipping();
                                Brivelin.CyAEC.AECManager.ChangeElement(roof1
                                    , false);
                            }
                        }
                    }

                }
                // Also reached when no branch changed anything.
                return true;
            }
            catch (System.Exception exc)
            {
                Logging.Log(this, exc.StackTrace);
            }
            finally
            {
                // Restores view updates on every exit path, including after an exception.
                if (originalUpdateEnabled)
                    doc.EnableAllViewMans(true);
            }

            return false;
        }
    }
}
