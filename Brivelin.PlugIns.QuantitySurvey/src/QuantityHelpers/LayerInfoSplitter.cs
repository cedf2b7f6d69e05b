/*
 * Cuts a flat FeatureList of strings into typed layer records. Each method walks the list, and a
 * marker entry starts a group of a fixed size for its record type: eight for wall layers, five for
 * floor, ceiling and foundation layers, four for room wall faces and eight for strip foundation
 * layers. A full group becomes one record and the scan then waits for the next marker.
 */
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuantityHelpers
{
    internal static class LayerInfoSplitter
    {
        /// <summary>
        /// Wall rows hold eight base entries plus eight per layer, each layer starting with
        /// "wallLayer"; a two-layer wall gives 24 entries and two BaseInformationWallLayer records.
        /// </summary>
        internal static void GroupWallLayers(List<BaseInformationWallLayer> baseInformationWallLayerList, AnyBaseInformation anyBaseInformation)
        {
            // A list of exactly eight entries is skipped outright; for a wall row this means it
            // has no layers.
            if (anyBaseInformation.FeatureList.Count == 8)
            {
                return;
            }

            bool wallLayerListOccured = false;     
            AnyBaseInformation tempBaseInformation = new AnyBaseInformation();

            // Entries before the first marker are ignored. A group still short of its size when
            // the list ends is dropped, and a marker met inside a group is collected as an
            // ordinary entry.
            foreach (string element in anyBaseInformation.FeatureList)
            {
                if (element.Equals("wallLayer"))
                {
                    wallLayerListOccured = true;
                }

                if (wallLayerListOccured)
                {
                    tempBaseInformation.FeatureList.Add(element);
                    // Once the group is full the flag resets, so the next group needs its own
                    // marker; the same temporary buffer is cleared and refilled.
                    if (tempBaseInformation.FeatureList.Count == 8)
                    {
                        BaseInformationWallLayer baseInformationWallLayer = new BaseInformationWallLayer(tempBaseInformation);
                        baseInformationWallLayerList.Add(baseInformationWallLayer);

                        tempBaseInformation.FeatureList.Clear();
                        wallLayerListOccured = false;
                    }
                }
            }
        }

        /// <summary>
        /// Floor groups are the "Floor" marker plus four entries, and the match is exact.
        /// </summary>
        internal static void GroupRoomFloorLayers(List<BaseInformationRoomFloorLayer> baseInformationRoomFloorLayerList, AnyBaseInformation anyBaseInformation)
        {
            if (anyBaseInformation.FeatureList.Count == 8)
            {
                return;
            }

            bool roomFloorListOccured = false;
            AnyBaseInformation tempBaseInformation = new AnyBaseInformation();

            foreach (string element in anyBaseInformation.FeatureList)
            {
                if (element.Equals("Floor"))
                {
                    roomFloorListOccured = true;
                }
                if (roomFloorListOccured)
                {
                    tempBaseInformation.FeatureList.Add(element);
                    if (tempBaseInformation.FeatureList.Count == 5)
                    {
                        BaseInformationRoomFloorLayer baseInformationRoomFloorLayer = new BaseInformationRoomFloorLayer(tempBaseInformation);
                        baseInformationRoomFloorLayerList.Add(baseInformationRoomFloorLayer);

                        tempBaseInformation.FeatureList.Clear();
                        roomFloorListOccured = false;
                    }
                }
            }
        }

        /// <summary>
        /// A group starts at any entry that contains the localized strWallOnly text anywhere in it,
        /// not only an exact match, and holds four entries.
        /// </summary>
        internal static void GroupRoomWallFaces(List<BaseInformationRoomWallFaces> baseInformationRoomWallList, AnyBaseInformation anyBaseInformation)
        {
            if (anyBaseInformation.FeatureList.Count == 8)
            {
                return;
            }

            bool roomFloorListOccured = false;
            AnyBaseInformation tempBaseInformation = new AnyBaseInformation();

            foreach (string element in anyBaseInformation.FeatureList)
            {
                if (element.IndexOf(ResourceHelper.GetString("strWallOnly")) > -1)
                {
                    roomFloorListOccured = true;
                }
                if (roomFloorListOccured)
                {
                    tempBaseInformation.FeatureList.Add(element);
                    if (tempBaseInformation.FeatureList.Count == 4)
                    {
                        BaseInformationRoomWallFaces baseInformationRoomWallFaces = new BaseInformationRoomWallFaces(tempBaseInformation);
                        baseInformationRoomWallList.Add(baseInformationRoomWallFaces);

                        tempBaseInformation.FeatureList.Clear();
                        roomFloorListOccured = false;
                    }
                }
            }
        }

        /// <summary>
        /// Ceiling groups are "ceilLayer" plus four entries.
        /// </summary>
        internal static void GroupCeilingLayers(List<BaseInformationCeilingLayer> baseInformationCeilingLayerList, AnyBaseInformation anyBaseInformation)
        {
            if (anyBaseInformation.FeatureList.Count == 8)
            {
                return;
            }

            bool ceilingLayerListOccured = false;
            AnyBaseInformation tempBaseInformation = new AnyBaseInformation();

            // Null entries are filtered out first, so they neither start a group nor count toward
            // its size.
            foreach (string element in anyBaseInformation.FeatureList.Where(e => e != null))
            {
                if (element.Equals("ceilLayer"))
                {
                    ceilingLayerListOccured = true;
                }
                if (ceilingLayerListOccured)
                {
                    tempBaseInformation.FeatureList.Add(element);
                    if (tempBaseInformation.FeatureList.Count == 5)
                    {
                        BaseInformationCeilingLayer BaseInformationCeilingLayer = new BaseInformationCeilingLayer(tempBaseInformation);
                        baseInformationCeilingLayerList.Add(BaseInformationCeilingLayer);

                        tempBaseInformation.FeatureList.Clear();
                        ceilingLayerListOccured = false;
                    }
                }
            }
        }

        /// <summary>
        /// Foundation groups are "foundationLayer" plus four entries, with null entries skipped as
        /// for ceilings.
        /// </summary>
        internal static void GroupFoundationLayers(List<BaseInformationFoundationLayer> baseInformationFoundationLayerList, AnyBaseInformation anyBaseInformation)
        {
            if (anyBaseInformation.FeatureList.Count == 8)
            {
                return;
            }

            bool foundationLayerListOccured = false;
            AnyBaseInformation tempBaseInformation = new AnyBaseInformation();

            foreach (string element in anyBaseInformation.FeatureList.Where(e => e != null))
            {
                if (element.Equals("foundationLayer"))
                {
                    foundationLayerListOccured = true;
                }
                if (foundationLayerListOccured)
                {
                    tempBaseInformation.FeatureList.Add(element);
                    if (tempBaseInformation.FeatureList.Count == 5)
                    {
                        BaseInformationFoundationLayer baseInformationFoundationLayer = new BaseInformationFoundationLayer(tempBaseInformation);
                        baseInformationFoundationLayerList.Add(baseInformationFoundationLayer);

                        tempBaseInformation.FeatureList.Clear();
                        foundationLayerListOccured = false;
                    }
                }
            }
        }

        /// <summary>
        /// Strip foundation groups are "stripFoundationLayer" plus seven entries, eight in all,
        /// with null entries skipped.
        /// </summary>
        internal static void GroupStripFoundationLayers(List<BaseInformationStripFoundationLayer> baseInformationStripFoundationLayerList, AnyBaseInformation anyBaseInformation)
        {
            if (anyBaseInformation.FeatureList.Count == 8)
            {
                return;
            }

            bool stripFoundationLayerListOccured = false;
            AnyBaseInformation tempBaseInformation = new AnyBaseInformation();

            foreach (string element in anyBaseInformation.FeatureList.Where(e => e != null))
            {
                if (element.Equals("stripFoundationLayer"))
                {
                    stripFoundationLayerListOccured = true;
                }
                if (stripFoundationLayerListOccured)
                {
                    tempBaseInformation.FeatureList.Add(element);
                    if (tempBaseInformation.FeatureList.Count == 8)
                    {
                        BaseInformationStripFoundationLayer baseInformationStripFoundationLayer = new BaseInformationStripFoundationLayer(tempBaseInformation);
                        baseInformationStripFoundationLayerList.Add(baseInformationStripFoundationLayer);

                        tempBaseInformation.FeatureList.Clear();
                        stripFoundationLayerListOccured = false;
                    }
                }
            }
        }
    }
}
