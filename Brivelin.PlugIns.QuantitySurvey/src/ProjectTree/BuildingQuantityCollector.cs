/*
 * Builds a nested quantity report of buildings, their stories and each story's element lists, all
 * in the constructor. It rebuilds a project tree, optionally limited to chosen buildings, and
 * walks its building, story and element levels, collecting flat AnyBaseInformation records from
 * each node's QuantityNode. It then folds that flat list into BuildingQuantityInformation objects
 * by the type name in each record's first feature. The folding works only because the walk emits a
 * building before its stories and a story before its elements, so each record attaches to the most
 * recent building or story seen.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Devices;
using Brivelin.CyCore.Geometry;
using Brivelin.CyCore.Geometry.Geom;
using Brivelin.CyCore.Geometry.Shapes;
using Brivelin.CyCore.Styles;
using Brivelin.PlugIns;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using QuantityHelpers;

namespace ProjectTree
{
    /// <summary>
    /// Осуществляет вывод списка элементов выбранных зданий
    /// </summary>
    internal class BuildingQuantityCollector
    {
        /// <summary>
        /// A non-empty chosenBuildings limits the tree to those entries, and an empty list means
        /// all buildings; the list must not be null, since its Count is read first.
        /// </summary>
        public BuildingQuantityCollector (List<string> chosenBuildings)
        {
            // Flat record list in tree order; the grouping step below depends on that order.
            var listaOfAny = new List<AnyBaseInformation>();

            var treeView = new ProjectTreeView ();
            #region    Формирование строительного дерева проекта
            if (chosenBuildings.Count > 0) {
                treeView.RebuildProjectTree (ProjectTreeView.DisplayOption.Tree, chosenBuildings);
            }
            else
            {
                treeView.RebuildProjectTree (ProjectTreeView.DisplayOption.Tree);
            }

            // Parent records are created before their children are walked, so each building record
            // precedes its stories and each story record precedes its elements. Only element nodes
            // two levels below a story are read; the tags of the intermediate nodes are ignored.
            foreach (TreeNode nodeBuilding in treeView.Nodes) {
                var tree = nodeBuilding.Tag as ProjectNodeTag;
                if (tree != null) {
                    var qualBuildingNode =
                    tree.QualNode as QuantityNode;
                    if (qualBuildingNode != null) {
                        // AddUnit is false at every level. OutDataList is cleared before each
                        // GetQuantities so that a reused node does not carry earlier output.
                        qualBuildingNode.AddUnit = false;
                        var building = tree.BaseObj as BaseObject;

                        qualBuildingNode.OutDataList.Clear ();
                        qualBuildingNode.GetQuantities (building);
                        qualBuildingNode.CreateElementInfo (listaOfAny);

                        foreach (TreeNode nodeStory in nodeBuilding.Nodes) {
                            var treeStor = nodeStory.Tag as ProjectNodeTag;
                            if (treeStor != null) {
                                var qualStoryNode =
                                treeStor.QualNode as QuantityNode;
                                if (qualStoryNode != null) {
                                    qualStoryNode.AddUnit = false;
                                    var story = treeStor.BaseObj as BaseObject;

                                    qualStoryNode.OutDataList.Clear ();
                                    qualStoryNode.GetQuantities (story);
                                    qualStoryNode.CreateElementInfo (listaOfAny);

                                    foreach (TreeNode nodeChild in nodeStory.Nodes) {
                                        foreach (TreeNode nodeChName in nodeChild.Nodes) {
                                            var treeChild = nodeChName.Tag as ProjectNodeTag;
                                            if (treeChild != null) {
                                                var qualChildNode =
                                                treeChild.QualNode as QuantityNode;
                                                if (qualChildNode != null) {
                                                    qualChildNode.AddUnit = false;
                                                    var child =
                                                    treeChild.BaseObj as BaseObject;

                                                    qualChildNode.OutDataList.Clear ();
                                                    qualChildNode.GetQuantities (child);
                                                    qualChildNode.CreateElementInfo (listaOfAny);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region Заполнение BuildingDetailsInformationList
            // Placeholders: records that arrive before any BBuilding or BStory go into these
            // objects, which are never added to BuildingQuantityInfoList.
            BuildingQuantityInfoList = new List<BuildingQuantityInformation> ();
            var buildInfo = new BuildingQuantityInformation ();
            var stInfo = new StoryQuantityInformation ();
            {
                //Все списки
                foreach (AnyBaseInformation anyBaseInformation in listaOfAny) {
                    // The first feature is compared with type names to pick the target list. A
                    // record with an empty FeatureList would throw here, and names not listed fall
                    // through the switch and are dropped.
                    var inputLine = anyBaseInformation.FeatureList [0];
                    switch (inputLine) {
                    // Each building gets a fresh story list and becomes the target for the BStory
                    // records that follow. Trace: BBuilding, BStory, BaseWall, BaseDoor, BStory,
                    // BRoom gives one building with two stories, with the wall and door in the
                    // first story and the room in the second.
                    case "BBuilding":
                        buildInfo = new BuildingQuantityInformation (anyBaseInformation);
                        buildInfo.StoryQuantityInfoList = new List<StoryQuantityInformation> ();
                        BuildingQuantityInfoList.Add (buildInfo);
                        break;
                    // stInfo is not reset by a new BBuilding, so element records that follow a
                    // building before its first BStory go to the previous building's last story.
                    case "BStory":
                        stInfo = new StoryQuantityInformation (anyBaseInformation);
                        buildInfo.StoryQuantityInfoList.Add (stInfo);
                        break;
                    case "BRoom":
                        var roomInfo = new BaseInformationRoom (anyBaseInformation);
                        // Room, wall, ceiling, foundation and strip foundation records also have
                        // their layers or wall faces grouped by LayerInfoSplitter from the same
                        // source record.
                        LayerInfoSplitter.GroupRoomFloorLayers (roomInfo.FloorLayerInfoList, anyBaseInformation);
                        LayerInfoSplitter.GroupRoomWallFaces (roomInfo.WallFacesInfoList, anyBaseInformation);
                        stInfo.RoomDetailsInformationList.Add (roomInfo);
                        break;
                    case "BaseWall":
                        var wallInfo = new BaseInformationWall (anyBaseInformation);
                        LayerInfoSplitter.GroupWallLayers (wallInfo.LayerInfoList, anyBaseInformation);
                        stInfo.WallDetailsInformationList.Add (wallInfo);
                        break;
                    case "BaseDoor":
                        var doorInfo = new BaseInformationDoor (anyBaseInformation);
                        stInfo.DoorDetailsInformationList.Add (doorInfo);
                        break;
                    case "BaseWindowConstruction":
                        var winConInfo = new BaseInformationWinCon (anyBaseInformation);
                        stInfo.WinConDetailsInformationList.Add (winConInfo);
                        break;
                    case "BaseWindow":
                        var winInfo = new BaseInformationWin (anyBaseInformation);
                        stInfo.WinDetailsInformationList.Add (winInfo);
                        break;
                    case "BaseSupport":
                        var suppInfo = new BaseInformationSupport (anyBaseInformation);
                        stInfo.SuppDetailsInformationList.Add (suppInfo);
                        break;
                    case "BaseCeiling":
                        var ceilInfo = new BaseInformationCeiling (anyBaseInformation);
                        LayerInfoSplitter.GroupCeilingLayers (ceilInfo.CeilLayerInfoList, anyBaseInformation);
                        stInfo.CeilDetailsInformationList.Add (ceilInfo);
                        break;
                    case "BaseChimney":
                        var chimInfo = new BaseInformationChimney (anyBaseInformation);
                        stInfo.ChimDetailsInformationList.Add (chimInfo);
                        break;
                    // Both roof shape type names go to the same roof list.
                    case "BaseRoofShape":
                    case "BaseRoofShapeEx":
                        var roofInfo = new BaseInformationRoof (anyBaseInformation);
                        stInfo.RoofDetailsInformationList.Add (roofInfo);
                        break;
                    case "BaseFoundation":
                        var FoundationInfo = new BaseInformationFoundation (anyBaseInformation);
                        LayerInfoSplitter.GroupFoundationLayers (FoundationInfo.FoundationLayerInfoList, anyBaseInformation);
                        stInfo.FoundationDetailsInformationList.Add (FoundationInfo);
                        break;
                    case "BaseStripFoundation":
                        var stripFoundationInformation = new BaseInformationStripFoundation (anyBaseInformation);
                        LayerInfoSplitter.GroupStripFoundationLayers (stripFoundationInformation.LayerInfoList, anyBaseInformation);
                        stInfo.StripFoundationDetailsInformationList.Add (stripFoundationInformation);
                        break;
                    }
                }
            }
            #endregion

        }
        /// <summary>
        /// Set only by the constructor; it holds one entry per BBuilding record, in tree order.
        /// </summary>
        internal List<BuildingQuantityInformation> BuildingQuantityInfoList { get; private set; }
    }
}
