/*
 * Turns the roof shapes and loose beams held by TimberListData into the story, part, material and
 * beam tree that the base AEC report writer exports. Write fetches the data from Props and builds
 * the tree through GetTimberList. In default mode it asks for a target file before handing over to
 * the base writer. GetTimberList breaks each roof shape into a structure tree and timber parts,
 * collects the loose purlins, rafters, tie pieces and angle/valley beams into one extra part, and
 * finally sums length, surface and volume per material. Parts are filed under stories and beams
 * under materials by case-insensitive name matches.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Interop;

using Brivelin.CyUtil;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;

using Brivelin.PlugIns.RoofConstruction;
using ResourceHelper = Brivelin.PlugIns.RoofConstruction.ResourceHelper;
using Strings = Brivelin.PlugIns.RoofConstruction.Resources.Strings;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;

using System.Linq;

namespace DormerShapeTools
{
    class TimberListReportWriter : AECReportWriter
    {
        public TimberListReportWriter(ReportData reportProps, bool oldVersion)
            : base(reportProps, oldVersion)
        {
        }

        public override ExportError Write(ExportMode exportMode)
        {
            TimberListData exportData = this.Props as TimberListData;
            if (exportData == null)
            {
                return ExportError.Error_Invalid_Data;
            }

            // Stores the tree in the inherited genericExportList field for base.Write; a null tree
            // means GetTimberList caught an exception.
            genericExportList = this.GetTimberList(exportData);
            if (genericExportList == null)
            {
                return ExportError.Error_Invalid_Data;
            }


            // Only the default mode prompts for a file; cancelling that prompt ends the export as
            // a user abort without writing.
            if (exportMode == ExportMode.Mode_Default)
            {
                if (!this.GetExportFile())
                {
                    return ExportError.Error_User_Aborted;
                }
            }
            return base.Write(exportMode);
        }

        public List<WoodenListStory> GetTimberList(TimberListData exportData)
        {
            try
            {
                List<WoodenListStory> timberListStories = new List<WoodenListStory>();

                foreach(IBaseObject obj in exportData.RoofCollection)
                {
                    // A collection entry that is not a BaseRoofShape makes this cast throw, which
                    // drops the whole list and returns null.
                    BaseRoofShape roofShape = (BaseRoofShape)obj;
                    NcTree roofStructure = ((AECRoofElement)roofShape).CreateRoofStructureTree();

                    // One-based position of the shape in the collection, so the first roof is
                    // labelled with 1.
                    int index = exportData.RoofCollection.IndexOf(roofShape) + 1;

                    WoodenListPart part = new WoodenListPart(ResourceHelper.GetString("strWoodenPartListRoof") + " " + index.ToString(), ((AECRoofElement)roofShape).ParentStory.DialogTitle);

                    // A roof whose structure yields no solids is left out of the list entirely,
                    // though its number is still used up.
                    if (roofStructure.CreateSolids(null) != null)
                    {
                        BuildListForRoofShape(roofShape, roofStructure, part);

                        AddPartToStoryList(timberListStories, part, part.story); 
                    }
                    
                }

                // Misc parts 
                if (exportData.BeamPurlins.Count > 0 || exportData.BeamTiePieces.Count > 0 || exportData.BeamRafters.Count > 0 || exportData.BeamAngleValleys.Count > 0)
                {
                    // All loose beams go into a single part filed under the common story.
                    WoodenListPart miscPart = new WoodenListPart(Strings.strMiscellaneousWoodBeams, Strings.strCommon);
                    BuildListForMiscParts(miscPart, exportData);

                    AddPartToStoryList(timberListStories, miscPart, Strings.strCommon);
                }


                // Totals are added last, after every part is complete, because they are
                // accumulated from the final beam rows.
                addTotalsToBeamList(timberListStories);

                return timberListStories;

            }
            catch (Exception ex)
            {
                // Only the stack trace is logged; the caller sees null and reports invalid data.
                Logging.Log(this, ex.StackTrace, LoggingType.Information);

                return null;
            }
        }

        #region Claculate

        /// <summary>
        /// Fills one part from the four loose beam lists in turn. All four share the part's
        /// material list, so for example a purlin and a rafter of the same material, name and size
        /// merge into one row.
        /// </summary>
        private void BuildListForMiscParts(WoodenListPart structPart, TimberListData exportData)
        {
            try
            {
                if (exportData.BeamPurlins.Count > 0)
                {
                    int index = 1;

                    foreach (BeamPurlin beamPurlin in exportData.BeamPurlins)
                    {
                        WoodenListBeam beam = new WoodenListBeam(beamPurlin.DialogTitle);

                        // First throws when a purlin has no beam properties; this method's catch
                        // then skips the remaining groups, and the part keeps what was added so
                        // far.
                        BaseNcBeamProperties beamProp = beamPurlin.Properties.OfType<BaseNcBeamProperties>().First();
                        
                        // Adds 0.005 to the property length. Width and thickness are stored scaled
                        // by 100, while surface and volume use the unscaled values.
                        beam.length = beamProp.Length + 0.005;
                        beam.width = beamProp.Width * 100;
                        beam.thickness = beamProp.Height * 100;
                        beam.totalLen = beam.length;

                        // Full box surface 2(wh + wl + hl). For width 0.1, height 0.2 and property
                        // length 3.995, the length becomes 4.0, the surface 2(0.02 + 0.4 + 0.8) =
                        // 2.44 and the volume 0.1 * 0.2 * 4.0 = 0.08.
                        beam.surface = 2 * (beamProp.Width * beamProp.Height + beamProp.Width * beam.length + beamProp.Height * beam.length);
                        beam.volume = beamProp.Width * beamProp.Height * beam.length;
                        beam.count = 1;
                        // The running index is only a placeholder; positions are rewritten after
                        // sorting.
                        beam.position = index;
                        
                        AddBeamProfileToMaterial(structPart.materials, beam, beamProp.Material.Name);
                        index++;
                    }

                    // Sorting and renumbering repeat after each of the four groups, re-sorting
                    // earlier rows together with the new ones; position ends as the one-based
                    // index within the material.
                    structPart.SortWooden();
                    foreach (WoodenListMaterial material in structPart.materials)
                    {
                        foreach (WoodenListBeam beam in material.beams)
                        {
                            beam.position = material.beams.IndexOf(beam) + 1;
                        }                        
                    }
                }
                if (exportData.BeamRafters.Count > 0)
                {
                    int index = 1;

                    foreach (BeamRafter beamRafter in exportData.BeamRafters)
                    {
                        WoodenListBeam beam = new WoodenListBeam(beamRafter.DialogTitle);

                        BaseNcBeamProperties beamProp = beamRafter.Properties.OfType<BaseNcBeamProperties>().First();

                        beam.length = beamProp.Length + 0.005;
                        beam.width = beamProp.Width * 100;
                        beam.thickness = beamProp.Height * 100;
                        beam.totalLen = beam.length;

                        beam.surface = 2 * (beamProp.Width * beamProp.Height + beamProp.Width * beam.length + beamProp.Height * beam.length);
                        beam.volume = beamProp.Width * beamProp.Height * beam.length;

                        beam.count = 1;
                        beam.position = index;

                        AddBeamProfileToMaterial(structPart.materials, beam, beamProp.Material.Name);
                        index++;
                    }

                    structPart.SortWooden();
                    foreach (WoodenListMaterial material in structPart.materials)
                    {
                        foreach (WoodenListBeam beam in material.beams)
                        {
                            beam.position = material.beams.IndexOf(beam) + 1;
                        }
                    }
                }
                if (exportData.BeamTiePieces.Count > 0)
                {
                    int index = 1;

                    foreach (BeamTiePiece beamTiePiece in exportData.BeamTiePieces)
                    {
                        WoodenListBeam beam = new WoodenListBeam(beamTiePiece.DialogTitle);

                        BaseNcBeamProperties beamProp = beamTiePiece.Properties.OfType<BaseNcBeamProperties>().First();

                        beam.length = beamProp.Length + 0.005;
                        beam.width = beamProp.Width * 100;
                        beam.thickness = beamProp.Height * 100;
                        beam.totalLen = beam.length;

                        beam.surface = 2 * (beamProp.Width * beamProp.Height + beamProp.Width * beam.length + beamProp.Height * beam.length);
                        beam.volume = beamProp.Width * beamProp.Height * beam.length;
                        beam.count = 1;
                        beam.position = index;

                        AddBeamProfileToMaterial(structPart.materials, beam, beamProp.Material.Name);
                        index++;
                    }

                    structPart.SortWooden();
                    foreach (WoodenListMaterial material in structPart.materials)
                    {
                        foreach (WoodenListBeam beam in material.beams)
                        {
                            beam.position = material.beams.IndexOf(beam) + 1;
                        }
                    }
                }
                if (exportData.BeamAngleValleys.Count > 0)
                {
                    int index = 1;

                    foreach (BeamAngleValley beamAngleValley in exportData.BeamAngleValleys)
                    {
                        // Looks for BeamAngleProperties first, then tries the valley properties
                        // through an as-cast. A beam with neither is skipped and does not advance
                        // the index.
                        BeamAngleProperties beamProp = beamAngleValley.Properties.OfType<BeamAngleProperties>().FirstOrDefault() ?? beamAngleValley.Properties.OfType<BeamAngleValleyProperties>().FirstOrDefault() as BeamAngleProperties;
                        if (beamProp != null)
                        {
                            WoodenListBeam beam = new WoodenListBeam(beamAngleValley.DialogTitle);

                            beam.length = beamProp.Length + 0.005;
                            beam.width = beamProp.Width * 100;
                            beam.thickness = beamProp.Height * 100;
                            beam.totalLen = beam.length;

                            beam.surface = 2 * (beamProp.Width * beamProp.Height + beamProp.Width * beam.length + beamProp.Height * beam.length);
                            beam.volume = beamProp.Width * beamProp.Height * beam.length;
                            beam.count = 1;
                            beam.position = index;

                            AddBeamProfileToMaterial(structPart.materials, beam, beamProp.Material.Name);
                            index++;
                        }
                    }

                    structPart.SortWooden();
                    foreach (WoodenListMaterial material in structPart.materials)
                    {
                        foreach (WoodenListBeam beam in material.beams)
                        {
                            beam.position = material.beams.IndexOf(beam) + 1;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Information);

            }

        }

        /// <summary>
        /// Adds every beam's total length, surface and volume onto its material's sums. The sums
        /// are not reset here; they start from zero because GetTimberList creates new material
        /// objects on each call.
        /// </summary>
        private void addTotalsToBeamList(List<WoodenListStory> struTimberList)
        {
            try
            {
                foreach (WoodenListStory structStory in struTimberList)
                {
                    foreach (WoodenListPart structPart in structStory.parts)
                    {
                        foreach (WoodenListMaterial material in structPart.materials)
                        {
                            foreach (WoodenListBeam beam in material.beams)
                            {
                                material.sumLen += beam.totalLen;
                                material.sumSur += beam.surface;
                                material.sumVol += beam.volume;
                            }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Information);

            }

        }          

        /// <summary>
        /// Breaks one roof's structure tree into timber parts and turns each into a beam row under
        /// its material ID. Unlike the loose beams, equal rows are not merged here; each timber
        /// part carries its own count.
        /// </summary>
        private void BuildListForRoofShape(BaseRoofShape baseRoofShape, NcTree roofStructure,WoodenListPart part)
        {
            try
            {
                // A null collection leaves the part without materials, but the caller still files
                // the part.
                TimberPartCollection timberList = new TimberList(roofStructure).Create();


                if (timberList != null)
                {
                    int position = 1;

                    foreach (TimberPart timberPart in timberList)
                    {                        
                        WoodenListBeam beam = new WoodenListBeam(timberPart.NodeRef.Name);

                        // Size.x is used as the length and gets the same 0.005 added. For Size
                        // (2.995, 0.1, 0.2) and Cnt 3, length is 3.0, total length 9.0 and volume
                        // 0.1 * 0.2 * 9.0 = 0.18.
                        double len = timberPart.Size.x + 0.005;
                        double totalLen = len * timberPart.Cnt;


                        beam.width = timberPart.Size.y * 100;
                        beam.thickness = timberPart.Size.z * 100;
                        beam.length = len;
                        beam.totalLen = totalLen;
                        // Surface comes from the part's own SurfaceValue per piece times the
                        // count, not from the box formula used for loose beams.
                        beam.surface = timberPart.SurfaceValue * timberPart.Cnt;
                        beam.volume = timberPart.Size.y * timberPart.Size.z * totalLen;
                        beam.count = timberPart.Cnt;
                        beam.position = position;

                        AddBeamToMaterialList(part.materials, beam, timberPart.MatID);

                        position++;
                    }


                    // Renumbers after sorting so positions run 1, 2, 3 and so on within each
                    // material, in name order.
                    part.SortWooden();
                    foreach (WoodenListMaterial material in part.materials)
                    {
                        foreach (WoodenListBeam beam in material.beams)
                        {
                            beam.position = material.beams.IndexOf(beam) + 1;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Information);

            }
        }
     
        /// <summary>
        /// Appends the part to the first story whose name matches case-insensitively, or else
        /// starts a new story at the end, so stories appear in the order first met.
        /// </summary>
        private void AddPartToStoryList(List<WoodenListStory> list, WoodenListPart parts, string story)
        {
            foreach (WoodenListStory li in list)
            {
                if (string.Compare(li.name, story, true) == 0)
                {
                    li.parts.Add(parts);
                    return;
                }
            }

            WoodenListStory s = new WoodenListStory(story);
            s.parts.Add(parts);
            list.Add(s);
        }

        /// <summary>
        /// Same lookup as for stories, keyed on the material name; the beam is always appended,
        /// even if an equal row already exists.
        /// </summary>
        private void AddBeamToMaterialList(List<WoodenListMaterial> list, WoodenListBeam beam , string material)
        {
            foreach (WoodenListMaterial li in list)
            {
                if (string.Compare(li.name, material, true) == 0)
                {
                    li.beams.Add(beam);
                    return;
                }
            }

            WoodenListMaterial m = new WoodenListMaterial(material);
            m.beams.Add(beam);
            list.Add(m);
        }

        #endregion

        /// <summary>
        /// Files a loose beam under its material. It merges the beam into an existing row when name
        /// (ignoring case), length, width and thickness agree within 1e-05.
        /// </summary>
        private void AddBeamProfileToMaterial(List<WoodenListMaterial> list, WoodenListBeam beam, string matName)
        {
            WoodenListMaterial material = list.FirstOrDefault(a => string.Compare(a.name, matName, true) == 0);

            if (material == null)
            {
                material = new WoodenListMaterial(matName);
                material.beams.Add(beam);
                list.Add(material);
            }
            else
            {
                bool found = false;
                foreach (WoodenListBeam listBeam in material.beams)
                {
                    if (string.Compare(listBeam.name, beam.name, true) == 0 && Math.Abs(listBeam.length - beam.length) < 1e-05
                        && Math.Abs(listBeam.width - beam.width) < 1e-05 && Math.Abs(listBeam.thickness - beam.thickness) < 1e-05)
                    {
                        // The merged beam is counted into the row and then dropped. Width and
                        // thickness are divided by 100 to undo the scaling. Two equal beams of
                        // length 4.0, width 10 and thickness 20 give count 2, total length 8.0 and
                        // volume 0.08 + 0.1 * 0.2 * 4.0 = 0.16.
                        listBeam.count++;
                        listBeam.totalLen += beam.length;
                        listBeam.surface += 2 * ((beam.width / 100) * (beam.thickness / 100) + (beam.width / 100) * beam.length + (beam.thickness / 100) * beam.length);
                        listBeam.volume += (beam.width / 100) * (beam.thickness / 100) * beam.length;
                        found = true;
                        // found Profile 
                    }
                }

                if (!found)
                {
                    // new Profile add
                    material.beams.Add(beam);
                }
            }
        }
    }


}
