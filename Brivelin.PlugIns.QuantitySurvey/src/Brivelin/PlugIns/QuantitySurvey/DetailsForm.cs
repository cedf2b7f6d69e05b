/*
 * Shows one grid per element kind on tab pages, built from a flat list of text rows for rooms,
 * walls, openings, supports, ceilings, chimneys, roofs and foundations. The constructor walks the
 * rows once and switches on each row's first value to build a typed info object. Each object goes
 * into a flat per-kind list and into the current story, and the layer splitter fills its child
 * lists. The constructor then labels each grid's columns by position with localized, unit-bearing
 * captions, binds the flat lists and sets shared display options. Captions depend on the band and
 * column order that InitializeComponent fixes. The export button runs a separate full report
 * rather than writing the shown lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Export;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.Export;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ProjectTree;
using QuantityHelpers;
using QuantitySurveyReportWriting;

namespace Brivelin.PlugIns.QuantitySurvey
{
    /// <summary>
    /// The grids are filled only in the constructor and nothing here refreshes them, so a form
    /// shows the rows it was built with.
    /// </summary>
    public class DetailsForm : Form
    {
        /// <summary>
        /// Container that owns the eleven binding sources created in InitializeComponent; Dispose
        /// releases it.
        /// </summary>
        private IContainer components;
        private UltraGrid grQuantitySurvey;
        private Button btnCancel;
        private Button btnExportResults;
        private TabControl tabQuantitySurvey;
        private TabPage tabPageRooms;
        private TabPage tabPageWalls;
        private TabPage tabPageDoors;
        private TabPage tabPageSupports;
        private TabPage tabPageWinConst;
        private TabPage tabPageCeilings;
        private TabPage tabPageChimney;
        private TabPage tabPageRoofs;
        private UltraGrid ultraGridRoom;
        private UltraGrid ultraGridWall;
        private UltraGrid ultraGridDoor;
        private UltraGrid ultraGridSupp;
        private UltraGrid ultraGridWinCon;
        private UltraGrid ultraGridCeil;
        private UltraGrid ultraGridChim;
        private UltraGrid ultraGridRoof;
        /// <summary>
        /// Each binding source is typed to one info class in InitializeComponent, so its grid has
        /// bands and columns before the constructor binds the real lists.
        /// </summary>
        private BindingSource roomBindingSource;
        private BindingSource wallBindingSource;
        private BindingSource chimneyBindingSource;
        private BindingSource roofBindingSource;
        private TabPage tabPageWindows;
        private UltraGrid ultraGridWin;
        private BindingSource doorBindingSource;
        private BindingSource winConBindingSource;
        private BindingSource winBindingSource;
        private BindingSource supportBindingSource;
        private BindingSource ceilingBindingSource;
        private TabPage tabPageStripFoundations;
        private BindingSource stripFoundationBindingSource;
        private UltraGrid ultraGridStripFoundation;
        private TabPage tabPageFoundations;
        private UltraGrid ultraGridFoundation;
        private BindingSource foundationBindingSource;

        /// <summary>
        /// Internal, so only this assembly can open the form with a row list.
        /// </summary>
        internal DetailsForm(List<AnyBaseInformation> allInfoList)
        {
            // Must run first: the button, the grids and the band layouts that the code below reads
            // are all created there.
            InitializeComponent();
            // Starts disabled so that an empty row list, where the loop body never runs, leaves
            // export off.
            btnExportResults.Enabled = false;

            // Buildings in arrival order; each holds its stories, and each story holds the
            // per-story part lists filled below.
            var buildingInfoList = new List<BuildingQuantityInformation>();

            // One flat list per element kind; each becomes the data source of its tab's grid, so
            // grid rows keep the order in which the rows arrived.
            var roomInfoList = new List<BaseInformationRoom>();
            var wallInfoList = new List<BaseInformationWall>();
            var doorInfoList = new List<BaseInformationDoor>();
            var winConInfoList = new List<BaseInformationWinCon>();
            var winInfoList = new List<BaseInformationWin>();
            var suppInfoList = new List<BaseInformationSupport>();
            var ceilInfoList = new List<BaseInformationCeiling>();
            var chimInfoList = new List<BaseInformationChimney>();
            var roofInfoList = new List<BaseInformationRoof>();
            var foundationInfoList = new List<BaseInformationFoundation>();
            var stripFoundationInfoList = new List<BaseInformationStripFoundation>();

            // Placeholders so parts that arrive before any building or story have something to
            // attach to; the placeholder building is never added to buildingInfoList, so stories
            // seen before the first building are kept nowhere.
            var buildingInfo = new BuildingQuantityInformation();
            var storyInfo = new StoryQuantityInformation();

            // Entries must arrive in tree order: a building before its stories, and a story before
            // the parts it holds, because each part is attached to the most recently seen story
            // and each story to the most recently seen building.
            foreach(AnyBaseInformation info in allInfoList)
            {
                // Each entry overwrites the button state, so only the last entry in allInfoList
                // decides whether export is enabled; an entry with an empty FeatureList disables
                // it and then throws on the next line.
                btnExportResults.Enabled = info.FeatureList.Count > 0;
                // The first feature names the model element kind and drives the dispatch below; an
                // empty FeatureList throws here before any grid is bound.
                string subject = info.FeatureList[0];

                // Exact, case-sensitive match on the kind name; a kind with no case here is
                // skipped, though it has already set the export button state above.
                switch (subject)
                {
                    case "BBuilding":
                        // Reads values 1 to 4 of the row, so a building row needs at least five
                        // values.
                        buildingInfo = new BuildingQuantityInformation(info);
                        // A fresh story list per building, so stories that follow attach only to
                        // this building.
                        buildingInfo.StoryQuantityInfoList = new List<StoryQuantityInformation>();
                        // Added once per building row; later story rows reach it through
                        // buildingInfo, not through this list.
                        buildingInfoList.Add(buildingInfo);
                        break;
                    case "BStory":
                        // Parts that follow attach to this story until the next story entry
                        // replaces it.
                        storyInfo = new StoryQuantityInformation(info);
                        // Attaches to the building most recently seen; before any building this is
                        // the placeholder from the start of the constructor.
                        buildingInfo.StoryQuantityInfoList.Add(storyInfo);
                        break;
                    case "BRoom":
                        // Reads values 1 to 5, so a room row with fewer than six values throws
                        // from the List indexer.
                        BaseInformationRoom roomInfo = new BaseInformationRoom(info);

                        // The splitter fills the room's own lists from the raw entry; the room
                        // grid shows these lists as child bands one and two.
                        LayerInfoSplitter.GroupRoomFloorLayers(roomInfo.FloorLayerInfoList, info);
                        LayerInfoSplitter.GroupRoomWallFaces(roomInfo.WallFacesInfoList, info);

                        // Each part goes into two places: the flat list behind its tab's grid and
                        // the per-story list inside the building tree.
                        roomInfoList.Add(roomInfo);
                        // Before the first story row this is the placeholder story, which belongs
                        // to no building, so the room still shows in its grid but is absent from
                        // the building tree.
                        storyInfo.RoomDetailsInformationList.Add(roomInfo);
                        break;
                    case "BaseWall":
                        // Reads values 1 to 7, so a wall row needs at least eight values.
                        BaseInformationWall wallInfo = new BaseInformationWall(info);
                        // Fills the wall's own layer list, which the wall grid shows as band one.
                        LayerInfoSplitter.GroupWallLayers(wallInfo.LayerInfoList, info);
                        wallInfoList.Add(wallInfo);
                        storyInfo.WallDetailsInformationList.Add(wallInfo);
                        break;
                    case "BaseDoor":
                        // Door, window construction and window rows share one layout: identifier,
                        // width, height, depth, opening area and volume at values 1 to 6.
                        BaseInformationDoor doorInfo = new BaseInformationDoor(info);
                        doorInfoList.Add(doorInfo);
                        storyInfo.DoorDetailsInformationList.Add(doorInfo);
                        break;
                    case "BaseWindowConstruction":
                        // A separate info type and list, though the row layout is the same as a
                        // door's.
                        BaseInformationWinCon windowConstruction = new BaseInformationWinCon(info);
                        winConInfoList.Add(windowConstruction);
                        storyInfo.WinConDetailsInformationList.Add(windowConstruction);
                        break;
                    case "BaseWindow":
                        BaseInformationWin windowInfo = new BaseInformationWin(info);
                        winInfoList.Add(windowInfo);
                        storyInfo.WinDetailsInformationList.Add(windowInfo);
                        break;
                    case "BaseSupport":
                        // Values 1 to 7: identifier, support type, width, depth, height, lateral
                        // area and volume.
                        BaseInformationSupport supportInfo = new BaseInformationSupport(info);
                        suppInfoList.Add(supportInfo);
                        storyInfo.SuppDetailsInformationList.Add(supportInfo);
                        break;
                    case "BaseCeiling":
                        // Values 1 to 4 give identifier, area, thickness and volume; the layers
                        // come from the splitter, not from these values.
                        BaseInformationCeiling ceilingInfo = new BaseInformationCeiling(info);

                        LayerInfoSplitter.GroupCeilingLayers(ceilingInfo.CeilLayerInfoList, info);

                        ceilInfoList.Add(ceilingInfo);
                        storyInfo.CeilDetailsInformationList.Add(ceilingInfo);
                        break;
                    case "BaseChimney":
                        // Values 1 to 7; the chimney grid has no child band, so no splitter call
                        // is needed.
                        BaseInformationChimney chimneyInfo = new BaseInformationChimney(info);
                        chimInfoList.Add(chimneyInfo);
                        storyInfo.ChimDetailsInformationList.Add(chimneyInfo);
                        break;
                    // Both roof kinds share one info type, grid and story list.
                    case "BaseRoofShape":
                    case "BaseRoofShapeEx":
                        // After the area, the row holds verge, eaves, ridge, valley and angle
                        // lengths; the grid shows them in another order, matched by property name
                        // rather than by row position.
                        BaseInformationRoof roofInfo = new BaseInformationRoof(info);
                        roofInfoList.Add(roofInfo);
                        storyInfo.RoofDetailsInformationList.Add(roofInfo);
                        break;
                    case "BaseFoundation":
                        // Values 1 to 4, as for a ceiling; the layers go into the foundation layer
                        // list, whose band zero column is hidden after the captions are set.
                        BaseInformationFoundation foundationInfo = new BaseInformationFoundation(info);

                        LayerInfoSplitter.GroupFoundationLayers(foundationInfo.FoundationLayerInfoList, info);

                        foundationInfoList.Add(foundationInfo);
                        storyInfo.FoundationDetailsInformationList.Add(foundationInfo);
                        break;
                    case "BaseStripFoundation":
                        // Same value layout as a wall row, values 1 to 7.
                        BaseInformationStripFoundation stripFoundationInfo = new BaseInformationStripFoundation(info);

                        LayerInfoSplitter.GroupStripFoundationLayers(stripFoundationInfo.LayerInfoList, info);

                        stripFoundationInfoList.Add(stripFoundationInfo);
                        storyInfo.StripFoundationDetailsInformationList.Add(stripFoundationInfo);
                        break;
                }
            }
                        
            // Captions come before the data sources are set, so the bands and columns used here
            // are those built in InitializeComponent from the binding source types.
            BindColumnHeaderCaptions(ultraGridRoom);
            // Each call picks its captions from the grid's Name, so the order of these calls does
            // not matter.
            BindColumnHeaderCaptions(ultraGridWall);
            BindColumnHeaderCaptions(ultraGridDoor);
            BindColumnHeaderCaptions(ultraGridWinCon);
            BindColumnHeaderCaptions(ultraGridWin);
            BindColumnHeaderCaptions(ultraGridSupp);
            BindColumnHeaderCaptions(ultraGridCeil);
            BindColumnHeaderCaptions(ultraGridChim);
            BindColumnHeaderCaptions(ultraGridRoof);
            BindColumnHeaderCaptions(ultraGridStripFoundation);
            BindColumnHeaderCaptions(ultraGridFoundation);
            // Needed after the caption step: GetFoundationHeader puts an empty caption at index 1,
            // the FoundationLayerInfoList column, and the caption loop un-hides every column it
            // labels, so this line hides that column again.
            ultraGridFoundation.DisplayLayout.Bands[0].Columns["FoundationLayerInfoList"].Hidden = true;

            // Assigning a plain list replaces the designer binding source as the grid's data
            // source.
            ultraGridRoom.DataSource = roomInfoList;
            ultraGridWall.DataSource = wallInfoList;
            ultraGridDoor.DataSource = doorInfoList;
            ultraGridWinCon.DataSource = winConInfoList;
            ultraGridWin.DataSource = winInfoList;
            ultraGridSupp.DataSource = suppInfoList;
            ultraGridCeil.DataSource = ceilInfoList;
            ultraGridChim.DataSource = chimInfoList;
            ultraGridRoof.DataSource = roofInfoList;
            ultraGridStripFoundation.DataSource = stripFoundationInfoList;
            ultraGridFoundation.DataSource = foundationInfoList;

            // Set on the layout's Override, so it reaches every band of each grid; with
            // CheckOnExpand a row shows the indicator until it is expanded and keeps it only when
            // it has child rows.
            ultraGridRoom.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridWall.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridDoor.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridWin.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridWinCon.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridCeil.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridSupp.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridChim.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridRoof.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridStripFoundation.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            ultraGridFoundation.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;

            // Removes the lines that join child rows to their parents; InitializeComponent already
            // sets None on each grid, and this sets it again after the lists are bound.
            ultraGridRoom.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridWall.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridDoor.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridWin.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridWinCon.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridCeil.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridSupp.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridChim.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridRoof.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridStripFoundation.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ultraGridFoundation.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;

            // Hides the row selector column of band zero; child bands keep their own setting
            // unless a line below changes it.
            ultraGridRoom.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridWall.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridDoor.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridWin.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridWinCon.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridCeil.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridSupp.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridChim.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridRoof.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridStripFoundation.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
            ultraGridFoundation.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;

            // Child bands exist only when the bound type exposes list properties; the count checks
            // keep a missing band from throwing.
            if (ultraGridRoom.DisplayLayout.Bands.Count > 1)
            {
                // Band one of the room grid is the floor layer band.
                ultraGridRoom.DisplayLayout.Bands[1].Override.RowSelectors = DefaultableBoolean.False;
                ultraGridRoom.DisplayLayout.Bands[1].Override.RowSelectors = DefaultableBoolean.False;
            }

            if (ultraGridRoom.DisplayLayout.Bands.Count > 2)
            {
                // Band two of the room grid is the wall face band.
                ultraGridRoom.DisplayLayout.Bands[2].Override.RowSelectors = DefaultableBoolean.False;
                ultraGridRoom.DisplayLayout.Bands[2].Override.RowSelectors = DefaultableBoolean.False;
            }

            // The wall grid's child band holds the wall layers.
            if (ultraGridWall.DisplayLayout.Bands.Count > 1)
            {
                ultraGridWall.DisplayLayout.Bands[1].Override.RowSelectors = DefaultableBoolean.False;
            }

            // The ceiling grid's layer band; the child bands of the strip foundation and
            // foundation grids are not changed here.
            if (ultraGridCeil.DisplayLayout.Bands.Count > 1)
            {
                ultraGridCeil.DisplayLayout.Bands[1].Override.RowSelectors = DefaultableBoolean.False;
            }

            // Only the room grid offers the column chooser button in the row selector header.
            ultraGridRoom.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
        }

        /// <summary>
        /// Exports the full quantity survey for the current print selection, not just the lists
        /// shown in this dialog.
        /// </summary>
        private void ExportResultsClick(object sender, EventArgs e)
        {
            // ReportType.All asks for every category; the print selection is read from
            // QuantitySurvey when the button is clicked.
            var data = new QuantitySurveyReportData(QuantitySurveyReportData.ReportType.All, QuantitySurvey.PrintSelection);
            // The collector starts from an empty name list and gathers the building quantities
            // itself, independent of the list passed to the constructor.
            data.QuantitySurveyList = new BuildingQuantityCollector(new List<string>()).BuildingQuantityInfoList;
            // Marks the report for printing on the data object that both the writer and the dialog
            // work on.
            data.PrintDoc = true;

            // The writer is built before the settings dialog is shown, so it holds the same data
            // object the dialog edits.
            var reportWriter = new QuantitySurveyDataWriter(data, true);

            // Nothing is written when the settings dialog is cancelled.
            if (data.ShowDialog() == DialogResult.OK)
            {
                // Writes with the settings as the user left them in the dialog.
                reportWriter.Write(ExportMode.Default);
            }
        }

        /// <summary>
        /// Puts unit-bearing captions on each grid's columns by position and hides every bound
        /// column beyond the caption list; child bands are handled first, then band zero for all
        /// grids.
        /// </summary>
        private void BindColumnHeaderCaptions(UltraGrid grid)
        {
            // Caption order must match the bound columns' order in the band; a caption at index i
            // labels column i, whatever property that column shows.
            var headerCaptions = new List<string>();
            // One index shared by all loops; each loop sets it before use, so no value carries
            // over between bands.
            int i;

            // Matches the Name strings assigned in InitializeComponent; renaming a grid there must
            // be mirrored in the case labels here.
            switch (grid.Name)
            {
                case "ultraGridRoom":
                    // Face captions come first because this case handles band two before band one.
                    GetRoomFaceHeader(headerCaptions);

                    // Room band two holds the wall faces and band one the floor layers, in the
                    // order the designer added them.
                    int level1ColumnCounts = grid.DisplayLayout.Bands[2].Columns.BoundColumnsCount;

                    // Captions past the last bound column are dropped rather than indexing past
                    // the column collection.
                    for (i = 0; i < headerCaptions.Count; i++)
                    {
                        // Guards against a caption list longer than the band's columns, for
                        // example 4 captions on a 3-column band.
                        if (i >= level1ColumnCounts)
                        {
                            break;
                        }
                        // Columns are addressed by index in the band's collection, not by visible
                        // position; in the room band RoomCeilingArea is at index 3 with visible
                        // position 4, and it still gets the ceiling area caption.
                        grid.DisplayLayout.Bands[2].Columns[i].Header.Caption = headerCaptions[i];
                        // Un-hides the column even when the layout or an earlier call had hidden
                        // it.
                        grid.DisplayLayout.Bands[2].Columns[i].Hidden = false;
                    }

                    // Walks down from the last bound column and hides everything without a
                    // caption; with 5 bound columns and 4 captions only column 4 is hidden.
                    for (i = grid.DisplayLayout.Bands[2].Columns.BoundColumnsCount - 1; i >= headerCaptions.Count; i--)
                    {
                        // Hiding here is what removes the child-list columns, such as the layer
                        // lists, from the visible grid.
                        grid.DisplayLayout.Bands[2].Columns[i].Hidden = true;
                    }

                    // A new list, so the floor captions start again at index 0 and do not follow
                    // the face captions.
                    headerCaptions = new List<string>();
                    GetRoomFloorHeader(headerCaptions);

                    // The floor layer band has four bound columns and gets four captions, so the
                    // hide loop below does not run for it.
                    int newColCount = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount;
                    for (i = 0; i < headerCaptions.Count; i++)
                    {
                        if (i >= newColCount)
                        {
                            break;
                        }
                        grid.DisplayLayout.Bands[1].Columns[i].Header.Caption = headerCaptions[i];
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
                    }

                    for (i = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount - 1; i >= headerCaptions.Count; i--)
                    {
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = true;
                    }

                    // Left in headerCaptions so the shared band zero step after the switch labels
                    // the room rows.
                    headerCaptions = new List<string>();
                    GetRoomHeader(headerCaptions);

                    break;

                case "ultraGridStripFoundation":
                    // Layer captions first for band one; the strip foundation captions for band
                    // zero follow at the end of the case.
                    GetStripFoundationLayerHeader(headerCaptions);

                    int stripFoundationLayerColumnCount = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount;
                    for (i = 0; i < headerCaptions.Count; i++)
                    {
                        if (i >= stripFoundationLayerColumnCount)
                        {
                            break;
                        }
                        grid.DisplayLayout.Bands[1].Columns[i].Header.Caption = headerCaptions[i];
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
                    }

                    for (i = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount - 1; i >= headerCaptions.Count; i--)
                    {
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = true;
                    }

                    // Caption lists set at the end of each case are consumed by the band zero step
                    // after the switch.
                    headerCaptions = new List<string>();
                    GetStripFoundationHeader(headerCaptions);
                    break;

                case "ultraGridWall":
                    // Four layer captions for band one of the wall grid: identifier, material,
                    // thickness and volume.
                    GetWallLayerHeader(headerCaptions);

                    int level2ColumnCounts = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount;

                    for (i = 0; i < headerCaptions.Count; i++)
                    {
                        if (i >= level2ColumnCounts)
                        {
                            break;
                        }
                        grid.DisplayLayout.Bands[1].Columns[i].Header.Caption = headerCaptions[i];
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
                    }

                    for (i = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount - 1; i >= headerCaptions.Count; i--)
                    {
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = true;
                    }

                    headerCaptions = new List<string>();
                    GetWallHeader(headerCaptions);
                    break;

                case "ultraGridCeil":
                    // Four layer captions for band one of the ceiling grid.
                    GetCeilLayerHeader(headerCaptions);

                    int ceilCounts = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount;

                    for (i = 0; i < headerCaptions.Count; i++)
                    {
                        if (i >= ceilCounts)
                        {
                            break;
                        }
                        grid.DisplayLayout.Bands[1].Columns[i].Header.Caption = headerCaptions[i];
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
                    }

                    for (i = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount - 1; i >= headerCaptions.Count; i--)
                    {
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = true;
                    }

                    headerCaptions = new List<string>();
                    GetCeilHeader(headerCaptions);
                    break;

                // The foundation case refills the list with the foundation captions for the band
                // zero step below.
                case "ultraGridFoundation":
                    // Band one of the foundation grid gets the four layer captions;
                    // InitializeComponent gives this grid four bands, and only bands zero and one
                    // are labelled here.
                    GetFoundationLayerHeader(headerCaptions);

                    int level1Counts = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount;

                    for (i = 0; i < headerCaptions.Count; i++)
                    {
                        if (i >= level1Counts)
                        {
                            break;
                        }
                        grid.DisplayLayout.Bands[1].Columns[i].Header.Caption = headerCaptions[i];
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
                    }

                    for (i = grid.DisplayLayout.Bands[1].Columns.BoundColumnsCount - 1; i >= headerCaptions.Count; i--)
                    {
                        grid.DisplayLayout.Bands[1].Columns[i].Hidden = true;
                    }

                    headerCaptions = new List<string>();
                    GetFoundationHeader(headerCaptions);
                    break;

                // Grids without child bands only fill the list for band zero.
                case "ultraGridDoor":
                    // Six captions for the six door columns, so the hide loop leaves band zero as
                    // it is.
                    GetDoorHeader(headerCaptions);
                    break;

                case "ultraGridWinCon":
                    GetWinConHeader(headerCaptions);
                    break;

                case "ultraGridWin":
                    GetWinHeader(headerCaptions);
                    break;

                case "ultraGridSupp":
                    // Seven captions for the seven support columns.
                    GetSuppHeader(headerCaptions);
                    break;

                case "ultraGridChim":
                    GetChimHeader(headerCaptions);
                    break;

                case "ultraGridRoof":
                    // Seven captions for the seven roof columns, in the band's column order.
                    GetRoofHeader(headerCaptions);
                    break;
            }

            // Shared band zero step for every grid; a grid name not in the switch leaves the list
            // empty, which hides every bound column in band zero.
            int col1ColumnCounts = grid.DisplayLayout.Bands[0].Columns.BoundColumnsCount;
            for (i = 0; i < headerCaptions.Count; i++)
            {
                if (i >= col1ColumnCounts)
                {
                    break;
                }
                grid.DisplayLayout.Bands[0].Columns[i].Header.Caption = headerCaptions[i];
                grid.DisplayLayout.Bands[0].Columns[i].Hidden = false;
            }

            // Counts down so the loop stops at the first column that has a caption; with an empty
            // list every bound column is hidden.
            for (i = grid.DisplayLayout.Bands[0].Columns.BoundColumnsCount - 1; i >= headerCaptions.Count; i--)
            {
                grid.DisplayLayout.Bands[0].Columns[i].Hidden = true;
            }
        }

        /// <summary>
        /// Each caption builder adds a localized label followed by the current unit token in
        /// parentheses, in the same order as the matching band's bound columns.
        /// </summary>
        private void GetChimHeader(List<string> header)
        {
            // Every builder starts with the identifier, which has no unit.
            header.Add(ResourceHelper.GetString("strIdentifier"));
            // Unit tokens are read when the captions are built, which happens only in the
            // constructor, so a later unit change does not relabel an open form.
            header.Add(ResourceHelper.GetString("strWidth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strDepth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strCrossSectArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strLateralArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// The order is area, eaves, ridge, verge, angle, valley, which follows the roof band's
        /// columns, not the order in which the roof info constructor reads the row.
        /// </summary>
        private void GetRoofHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strRoofArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strRoofEavesLength") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strRoofRidgeLength") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strRoofVergeLength") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strRoofAngleLength") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strRoofValleyLength") + " (" + UnitTokens.LengthUnitToken + ")");
        }

        /// <summary>
        /// Seven captions; the strip foundation band binds eight columns, so the count-down loop
        /// hides the last bound one.
        /// </summary>
        private void GetStripFoundationHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            // Taken from Strings, not ResourceHelper, unlike the other labels in this list.
            header.Add(Strings.strFoundationType);
            header.Add(ResourceHelper.GetString("strLength") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// Band zero order: identifier, layer list (no caption, hidden), thickness, area, volume.
        /// </summary>
        private void GetFoundationHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            // Keeps index 1 taken, so the thickness caption lands on index 2, the Thickness
            // column.
            header.Add(string.Empty);
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// Four captions for the foundation layer band; the material caption labels the band's
        /// second column.
        /// </summary>
        private void GetFoundationLayerHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strMaterial"));
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// Five captions; the room band also binds the two child list columns, which have no
        /// caption and are hidden.
        /// </summary>
        private void GetRoomHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            // Taken from Strings, not ResourceHelper, unlike the other labels in this list.
            header.Add(Strings.strCeilingArea + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// Seven captions for the first seven wall columns; the eighth column, the layer list, is
        /// hidden.
        /// </summary>
        private void GetWallHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strWallType"));
            header.Add(ResourceHelper.GetString("strLength") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        private void GetStripFoundationLayerHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strMaterial"));
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// The material caption sits over the layer band's WallType column, which the layer
        /// constructor fills from value 2 of the row.
        /// </summary>
        private void GetWallLayerHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strMaterial"));
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// The door, window construction and window builders give the same six captions; the area
        /// caption labels the OpeningArea column.
        /// </summary>
        private void GetDoorHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strWidth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strDepth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        private void GetWinConHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strWidth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strDepth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        private void GetWinHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strWidth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strDepth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// The support type caption has no unit, like the identifier.
        /// </summary>
        private void GetSuppHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strSupportType"));
            header.Add(ResourceHelper.GetString("strWidth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strDepth") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strLateralArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// The material caption labels the FloorType column of the room grid's band one.
        /// </summary>
        private void GetRoomFloorHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strMaterial"));
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// Four captions; the fifth ceiling column, the layer list, is hidden.
        /// </summary>
        private void GetCeilHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// The material caption labels the MatType column of the ceiling layer band.
        /// </summary>
        private void GetCeilLayerHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strMaterial"));
            header.Add(ResourceHelper.GetString("strThickness") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strVolume") + " (" + UnitTokens.VolumeUnitToken + ")");
        }

        /// <summary>
        /// Wall faces: identifier, length, height and area, matching the four columns of the room's
        /// band two.
        /// </summary>
        private void GetRoomFaceHeader(List<string> header)
        {
            header.Add(ResourceHelper.GetString("strIdentifier"));
            header.Add(ResourceHelper.GetString("strLength") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strHeight") + " (" + UnitTokens.LengthUnitToken + ")");
            header.Add(ResourceHelper.GetString("strArea") + " (" + UnitTokens.AreaUnitToken + ")");
        }

        /// <summary>
        /// Disposes the designer container, which owns the binding sources, then lets the form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a call from Dispose() passes true; the components are released only in that
            // case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Always runs, so the form's controls, the grids among them, are disposed through the
            // base class.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tab pages, grids and binding sources, wires the export button to
        /// ExportResultsClick, and gives the cancel button DialogResult.Cancel; the band and column
        /// order added here is the order that the positional captions in BindColumnHeaderCaptions
        /// rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailsForm));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout1 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationRoom", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomHeight");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomArea");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomCeilingArea");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomVolume");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FloorLayerInfoList");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallFacesInfoList");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FloorLayerInfoList", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FloorType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("WallFacesInfoList", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Length");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout2 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand6 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationWall", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Length");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LayerInfoList");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand7 = new Infragistics.Win.UltraWinGrid.UltraGridBand("LayerInfoList", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout3 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook3 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationDoor", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OpeningArea");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout4 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook4 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand9 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationWinCon", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OpeningArea");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout5 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook5 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand10 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationWin", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OpeningArea");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout6 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook6 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand11 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationSupport", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn57 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SuppType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LateralArea");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn63 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout7 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook7 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand12 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationCeiling", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn64 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn65 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn66 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn67 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn68 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CeilLayerInfoList");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand13 = new Infragistics.Win.UltraWinGrid.UltraGridBand("CeilLayerInfoList", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn69 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn70 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MatType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn71 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn72 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout8 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook8 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand14 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationChimney", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn73 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn77 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CrossSectArea");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LateralArea");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn79 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout9 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook9 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand15 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationRoof", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn80 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofArea");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn82 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofEavesLength");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn83 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofRidgeLength");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn84 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofVergeLength");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn85 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofAngleLength");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn86 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofValleyLength");
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout10 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook10 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand16 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationStripFoundation", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn87 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn88 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn89 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Length");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn90 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn91 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn92 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LayerInfoList");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn93 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn94 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand17 = new Infragistics.Win.UltraWinGrid.UltraGridBand("LayerInfoList", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn95 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn96 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn97 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn98 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout11 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook11 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand18 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationFoundation", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn99 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn100 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FoundationLayerInfoList");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn101 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn102 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn103 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand19 = new Infragistics.Win.UltraWinGrid.UltraGridBand("LayerInfoList", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn104 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn105 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn106 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn107 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand20 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FoundationLayerInfoList", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn108 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn109 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn110 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn111 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn112 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FoundationLayerInfoList");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand21 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FoundationLayerInfoList", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn113 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn114 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MatType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn115 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn116 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout12 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook12 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            this.grQuantitySurvey = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExportResults = new System.Windows.Forms.Button();
            this.tabQuantitySurvey = new System.Windows.Forms.TabControl();
            this.tabPageRooms = new System.Windows.Forms.TabPage();
            this.ultraGridRoom = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.roomBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageWalls = new System.Windows.Forms.TabPage();
            this.ultraGridWall = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.wallBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageDoors = new System.Windows.Forms.TabPage();
            this.ultraGridDoor = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.doorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageWinConst = new System.Windows.Forms.TabPage();
            this.ultraGridWinCon = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.winConBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageWindows = new System.Windows.Forms.TabPage();
            this.ultraGridWin = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.winBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageSupports = new System.Windows.Forms.TabPage();
            this.ultraGridSupp = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.supportBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageCeilings = new System.Windows.Forms.TabPage();
            this.ultraGridCeil = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ceilingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageChimney = new System.Windows.Forms.TabPage();
            this.ultraGridChim = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.chimneyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageRoofs = new System.Windows.Forms.TabPage();
            this.ultraGridRoof = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.roofBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageStripFoundations = new System.Windows.Forms.TabPage();
            this.ultraGridStripFoundation = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.stripFoundationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageFoundations = new System.Windows.Forms.TabPage();
            this.ultraGridFoundation = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.foundationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grQuantitySurvey)).BeginInit();
            this.tabQuantitySurvey.SuspendLayout();
            this.tabPageRooms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridRoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roomBindingSource)).BeginInit();
            this.tabPageWalls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridWall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wallBindingSource)).BeginInit();
            this.tabPageDoors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridDoor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doorBindingSource)).BeginInit();
            this.tabPageWinConst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridWinCon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.winConBindingSource)).BeginInit();
            this.tabPageWindows.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridWin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.winBindingSource)).BeginInit();
            this.tabPageSupports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSupp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportBindingSource)).BeginInit();
            this.tabPageCeilings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridCeil)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceilingBindingSource)).BeginInit();
            this.tabPageChimney.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridChim)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chimneyBindingSource)).BeginInit();
            this.tabPageRoofs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridRoof)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roofBindingSource)).BeginInit();
            this.tabPageStripFoundations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridStripFoundation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stripFoundationBindingSource)).BeginInit();
            this.tabPageFoundations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridFoundation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.foundationBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // grQuantitySurvey
            // 
            resources.ApplyResources(this.grQuantitySurvey, "grQuantitySurvey");
            this.grQuantitySurvey.Cursor = System.Windows.Forms.Cursors.Default;
            this.grQuantitySurvey.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance1.BackColor2 = System.Drawing.Color.Maroon;
            appearance1.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance1.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.grQuantitySurvey.DisplayLayout.AddNewBox.ButtonAppearance = appearance1;
            this.grQuantitySurvey.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.grQuantitySurvey.DisplayLayout.Appearance = appearance2;
            this.grQuantitySurvey.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.grQuantitySurvey.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.grQuantitySurvey.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            resources.ApplyResources(appearance4, "appearance4");
            this.grQuantitySurvey.DisplayLayout.Override.CellButtonAppearance = appearance4;
            this.grQuantitySurvey.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.grQuantitySurvey.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.grQuantitySurvey.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.grQuantitySurvey.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout1.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridBand1.HeaderVisible = true;
            ultraGridBand1.LevelCount = 2;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 137;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 196;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 194;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 83;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11});
            ultraGridBand2.HeaderVisible = true;
            ultraGridBand2.Indentation = 0;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Width = 110;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Width = 72;
            ultraGridColumn7.Header.VisiblePosition = 2;
            ultraGridColumn7.Width = 103;
            ultraGridColumn8.Header.VisiblePosition = 3;
            ultraGridColumn8.Width = 56;
            ultraGridColumn9.Header.VisiblePosition = 4;
            ultraGridColumn9.Width = 76;
            ultraGridColumn10.Header.VisiblePosition = 5;
            ultraGridColumn10.Width = 86;
            ultraGridColumn11.Header.VisiblePosition = 6;
            ultraGridColumn11.Width = 107;
            ultraGridLayout1.BandsSerializer.Add(ultraGridBand1);
            ultraGridLayout1.BandsSerializer.Add(ultraGridBand2);
            ultraGridLayout1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout1.Key = "LayOUT1";
            appearance5.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook1.Appearance = appearance5;
            ultraGridLayout1.ScrollBarLook = scrollBarLook1;
            this.grQuantitySurvey.Layouts.Add(ultraGridLayout1);
            this.grQuantitySurvey.Name = "grQuantitySurvey";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnExportResults
            // 
            resources.ApplyResources(this.btnExportResults, "btnExportResults");
            this.btnExportResults.Name = "btnExportResults";
            this.btnExportResults.UseVisualStyleBackColor = true;
            this.btnExportResults.Click += new System.EventHandler(this.ExportResultsClick);
            // 
            // tabQuantitySurvey
            // 
            resources.ApplyResources(this.tabQuantitySurvey, "tabQuantitySurvey");
            this.tabQuantitySurvey.Controls.Add(this.tabPageRooms);
            this.tabQuantitySurvey.Controls.Add(this.tabPageWalls);
            this.tabQuantitySurvey.Controls.Add(this.tabPageDoors);
            this.tabQuantitySurvey.Controls.Add(this.tabPageWinConst);
            this.tabQuantitySurvey.Controls.Add(this.tabPageWindows);
            this.tabQuantitySurvey.Controls.Add(this.tabPageSupports);
            this.tabQuantitySurvey.Controls.Add(this.tabPageCeilings);
            this.tabQuantitySurvey.Controls.Add(this.tabPageChimney);
            this.tabQuantitySurvey.Controls.Add(this.tabPageRoofs);
            this.tabQuantitySurvey.Controls.Add(this.tabPageStripFoundations);
            this.tabQuantitySurvey.Controls.Add(this.tabPageFoundations);
            this.tabQuantitySurvey.Name = "tabQuantitySurvey";
            this.tabQuantitySurvey.SelectedIndex = 0;
            // 
            // tabPageRooms
            // 
            this.tabPageRooms.Controls.Add(this.ultraGridRoom);
            resources.ApplyResources(this.tabPageRooms, "tabPageRooms");
            this.tabPageRooms.Name = "tabPageRooms";
            this.tabPageRooms.UseVisualStyleBackColor = true;
            // 
            // ultraGridRoom
            // 
            resources.ApplyResources(this.ultraGridRoom, "ultraGridRoom");
            this.ultraGridRoom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridRoom.DataSource = this.roomBindingSource;
            this.ultraGridRoom.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance6.BackColor2 = System.Drawing.Color.Maroon;
            appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridRoom.DisplayLayout.AddNewBox.ButtonAppearance = appearance6;
            this.ultraGridRoom.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance7.BackColor = System.Drawing.Color.White;
            appearance7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridRoom.DisplayLayout.Appearance = appearance7;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18});
            resources.ApplyResources(ultraGridBand3, "ultraGridBand3");
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn12.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn12.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn12.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn12.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn12.Width = 300;
            resources.ApplyResources(appearance8, "appearance8");
            ultraGridColumn13.CellAppearance = appearance8;
            ultraGridColumn13.Header.VisiblePosition = 1;
            ultraGridColumn13.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn13.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn13.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn13.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn13.Width = 80;
            resources.ApplyResources(appearance9, "appearance9");
            ultraGridColumn14.CellAppearance = appearance9;
            ultraGridColumn14.Header.VisiblePosition = 2;
            ultraGridColumn14.RowLayoutColumnInfo.OriginX = 4;
            ultraGridColumn14.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn14.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn14.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn14.Width = 80;
            resources.ApplyResources(appearance10, "appearance10");
            ultraGridColumn15.CellAppearance = appearance10;
            ultraGridColumn15.Header.VisiblePosition = 4;
            ultraGridColumn15.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumn15.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn15.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn15.RowLayoutColumnInfo.SpanY = 2;
            resources.ApplyResources(appearance11, "appearance11");
            ultraGridColumn16.CellAppearance = appearance11;
            ultraGridColumn16.Header.VisiblePosition = 3;
            ultraGridColumn16.RowLayoutColumnInfo.OriginX = 8;
            ultraGridColumn16.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn16.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn16.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn16.Width = 80;
            ultraGridColumn17.Header.VisiblePosition = 5;
            ultraGridColumn18.Header.VisiblePosition = 6;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            ultraGridBand3.Override.CellAppearance = appearance12;
            ultraGridBand3.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.RepeatOnBreak;
            ultraGridBand3.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22});
            ultraGridColumn19.Header.VisiblePosition = 0;
            ultraGridColumn20.Header.VisiblePosition = 1;
            resources.ApplyResources(appearance13, "appearance13");
            ultraGridColumn21.CellAppearance = appearance13;
            ultraGridColumn21.Header.VisiblePosition = 2;
            resources.ApplyResources(appearance14, "appearance14");
            ultraGridColumn22.CellAppearance = appearance14;
            ultraGridColumn22.Header.VisiblePosition = 3;
            ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn26});
            ultraGridColumn23.Header.VisiblePosition = 0;
            resources.ApplyResources(appearance15, "appearance15");
            ultraGridColumn24.CellAppearance = appearance15;
            ultraGridColumn24.Header.VisiblePosition = 1;
            ultraGridColumn24.Width = 180;
            resources.ApplyResources(appearance16, "appearance16");
            ultraGridColumn25.CellAppearance = appearance16;
            ultraGridColumn25.Header.VisiblePosition = 2;
            resources.ApplyResources(appearance17, "appearance17");
            ultraGridColumn26.CellAppearance = appearance17;
            ultraGridColumn26.Header.VisiblePosition = 3;
            this.ultraGridRoom.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ultraGridRoom.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.ultraGridRoom.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
            this.ultraGridRoom.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridRoom.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridRoom.DisplayLayout.Override.ActiveRowAppearance = appearance18;
            resources.ApplyResources(appearance19, "appearance19");
            this.ultraGridRoom.DisplayLayout.Override.CellButtonAppearance = appearance19;
            this.ultraGridRoom.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridRoom.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridRoom.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridRoom.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout2.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout2.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout2.Key = "LayOUT1";
            appearance20.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook2.Appearance = appearance20;
            ultraGridLayout2.ScrollBarLook = scrollBarLook2;
            this.ultraGridRoom.Layouts.Add(ultraGridLayout2);
            this.ultraGridRoom.Name = "ultraGridRoom";
            this.roomBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationRoom);
            // 
            // tabPageWalls
            // 
            this.tabPageWalls.Controls.Add(this.ultraGridWall);
            resources.ApplyResources(this.tabPageWalls, "tabPageWalls");
            this.tabPageWalls.Name = "tabPageWalls";
            this.tabPageWalls.UseVisualStyleBackColor = true;
            // 
            // ultraGridWall
            // 
            resources.ApplyResources(this.ultraGridWall, "ultraGridWall");
            this.ultraGridWall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridWall.DataSource = this.wallBindingSource;
            this.ultraGridWall.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance21.BackColor2 = System.Drawing.Color.Maroon;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance21.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridWall.DisplayLayout.AddNewBox.ButtonAppearance = appearance21;
            this.ultraGridWall.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance22.BackColor = System.Drawing.Color.White;
            appearance22.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridWall.DisplayLayout.Appearance = appearance22;
            ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34});
            ultraGridColumn27.Header.VisiblePosition = 0;
            ultraGridColumn28.Header.VisiblePosition = 1;
            ultraGridColumn29.Header.VisiblePosition = 2;
            ultraGridColumn30.Header.VisiblePosition = 3;
            ultraGridColumn31.Header.VisiblePosition = 4;
            ultraGridColumn32.Header.VisiblePosition = 5;
            ultraGridColumn33.Header.VisiblePosition = 6;
            ultraGridColumn34.Header.VisiblePosition = 7;
            ultraGridBand7.Columns.AddRange(new object[] {
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38});
            ultraGridColumn35.Header.VisiblePosition = 0;
            ultraGridColumn36.Header.VisiblePosition = 1;
            ultraGridColumn37.Header.VisiblePosition = 2;
            ultraGridColumn38.Header.VisiblePosition = 3;
            this.ultraGridWall.DisplayLayout.BandsSerializer.Add(ultraGridBand6);
            this.ultraGridWall.DisplayLayout.BandsSerializer.Add(ultraGridBand7);
            this.ultraGridWall.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            appearance23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridWall.DisplayLayout.Override.ActiveRowAppearance = appearance23;
            resources.ApplyResources(appearance24, "appearance24");
            this.ultraGridWall.DisplayLayout.Override.CellButtonAppearance = appearance24;
            this.ultraGridWall.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridWall.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridWall.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridWall.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout3.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout3.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout3.Key = "LayOUT1";
            appearance25.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook3.Appearance = appearance25;
            ultraGridLayout3.ScrollBarLook = scrollBarLook3;
            this.ultraGridWall.Layouts.Add(ultraGridLayout3);
            this.ultraGridWall.Name = "ultraGridWall";
            this.wallBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationWall);
            // 
            // tabPageDoors
            // 
            this.tabPageDoors.Controls.Add(this.ultraGridDoor);
            resources.ApplyResources(this.tabPageDoors, "tabPageDoors");
            this.tabPageDoors.Name = "tabPageDoors";
            this.tabPageDoors.UseVisualStyleBackColor = true;
            // 
            // ultraGridDoor
            // 
            resources.ApplyResources(this.ultraGridDoor, "ultraGridDoor");
            this.ultraGridDoor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridDoor.DataSource = this.doorBindingSource;
            this.ultraGridDoor.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance26.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance26.BackColor2 = System.Drawing.Color.Maroon;
            appearance26.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance26.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridDoor.DisplayLayout.AddNewBox.ButtonAppearance = appearance26;
            this.ultraGridDoor.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance27.BackColor = System.Drawing.Color.White;
            appearance27.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridDoor.DisplayLayout.Appearance = appearance27;
            ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44});
            ultraGridColumn39.Header.VisiblePosition = 0;
            ultraGridColumn40.Header.VisiblePosition = 1;
            ultraGridColumn41.Header.VisiblePosition = 2;
            ultraGridColumn42.Header.VisiblePosition = 3;
            ultraGridColumn43.Header.VisiblePosition = 4;
            ultraGridColumn44.Header.VisiblePosition = 5;
            this.ultraGridDoor.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
            this.ultraGridDoor.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridDoor.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridDoor.DisplayLayout.Override.ActiveRowAppearance = appearance28;
            resources.ApplyResources(appearance29, "appearance29");
            this.ultraGridDoor.DisplayLayout.Override.CellButtonAppearance = appearance29;
            this.ultraGridDoor.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridDoor.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridDoor.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridDoor.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout4.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout4.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout4.Key = "LayOUT1";
            appearance30.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook4.Appearance = appearance30;
            ultraGridLayout4.ScrollBarLook = scrollBarLook4;
            this.ultraGridDoor.Layouts.Add(ultraGridLayout4);
            this.ultraGridDoor.Name = "ultraGridDoor";
            this.doorBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationDoor);
            // 
            // tabPageWinConst
            // 
            this.tabPageWinConst.Controls.Add(this.ultraGridWinCon);
            resources.ApplyResources(this.tabPageWinConst, "tabPageWinConst");
            this.tabPageWinConst.Name = "tabPageWinConst";
            this.tabPageWinConst.UseVisualStyleBackColor = true;
            // 
            // ultraGridWinCon
            // 
            resources.ApplyResources(this.ultraGridWinCon, "ultraGridWinCon");
            this.ultraGridWinCon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridWinCon.DataSource = this.winConBindingSource;
            this.ultraGridWinCon.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance31.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance31.BackColor2 = System.Drawing.Color.Maroon;
            appearance31.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridWinCon.DisplayLayout.AddNewBox.ButtonAppearance = appearance31;
            this.ultraGridWinCon.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance32.BackColor = System.Drawing.Color.White;
            appearance32.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridWinCon.DisplayLayout.Appearance = appearance32;
            ultraGridBand9.Columns.AddRange(new object[] {
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50});
            ultraGridColumn45.Header.VisiblePosition = 0;
            ultraGridColumn46.Header.VisiblePosition = 1;
            ultraGridColumn47.Header.VisiblePosition = 2;
            ultraGridColumn48.Header.VisiblePosition = 3;
            ultraGridColumn49.Header.VisiblePosition = 4;
            ultraGridColumn50.Header.VisiblePosition = 5;
            this.ultraGridWinCon.DisplayLayout.BandsSerializer.Add(ultraGridBand9);
            this.ultraGridWinCon.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridWinCon.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance33.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridWinCon.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            resources.ApplyResources(appearance34, "appearance34");
            this.ultraGridWinCon.DisplayLayout.Override.CellButtonAppearance = appearance34;
            this.ultraGridWinCon.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridWinCon.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridWinCon.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridWinCon.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout5.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout5.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout5.Key = "LayOUT1";
            appearance35.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook5.Appearance = appearance35;
            ultraGridLayout5.ScrollBarLook = scrollBarLook5;
            this.ultraGridWinCon.Layouts.Add(ultraGridLayout5);
            this.ultraGridWinCon.Name = "ultraGridWinCon";
            this.winConBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationWinCon);
            // 
            // tabPageWindows
            // 
            this.tabPageWindows.Controls.Add(this.ultraGridWin);
            resources.ApplyResources(this.tabPageWindows, "tabPageWindows");
            this.tabPageWindows.Name = "tabPageWindows";
            this.tabPageWindows.UseVisualStyleBackColor = true;
            // 
            // ultraGridWin
            // 
            resources.ApplyResources(this.ultraGridWin, "ultraGridWin");
            this.ultraGridWin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridWin.DataSource = this.winBindingSource;
            this.ultraGridWin.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance36.BackColor2 = System.Drawing.Color.Maroon;
            appearance36.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridWin.DisplayLayout.AddNewBox.ButtonAppearance = appearance36;
            this.ultraGridWin.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance37.BackColor = System.Drawing.Color.White;
            appearance37.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridWin.DisplayLayout.Appearance = appearance37;
            ultraGridBand10.Columns.AddRange(new object[] {
            ultraGridColumn51,
            ultraGridColumn52,
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55,
            ultraGridColumn56});
            ultraGridColumn51.Header.VisiblePosition = 0;
            ultraGridColumn52.Header.VisiblePosition = 1;
            ultraGridColumn53.Header.VisiblePosition = 2;
            ultraGridColumn54.Header.VisiblePosition = 3;
            ultraGridColumn55.Header.VisiblePosition = 4;
            ultraGridColumn56.Header.VisiblePosition = 5;
            this.ultraGridWin.DisplayLayout.BandsSerializer.Add(ultraGridBand10);
            this.ultraGridWin.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridWin.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance38.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridWin.DisplayLayout.Override.ActiveRowAppearance = appearance38;
            resources.ApplyResources(appearance39, "appearance39");
            this.ultraGridWin.DisplayLayout.Override.CellButtonAppearance = appearance39;
            this.ultraGridWin.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridWin.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridWin.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridWin.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout6.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout6.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout6.Key = "LayOUT1";
            appearance40.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook6.Appearance = appearance40;
            ultraGridLayout6.ScrollBarLook = scrollBarLook6;
            this.ultraGridWin.Layouts.Add(ultraGridLayout6);
            this.ultraGridWin.Name = "ultraGridWin";
            this.winBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationWin);
            // 
            // tabPageSupports
            // 
            this.tabPageSupports.Controls.Add(this.ultraGridSupp);
            resources.ApplyResources(this.tabPageSupports, "tabPageSupports");
            this.tabPageSupports.Name = "tabPageSupports";
            this.tabPageSupports.UseVisualStyleBackColor = true;
            // 
            // ultraGridSupp
            // 
            resources.ApplyResources(this.ultraGridSupp, "ultraGridSupp");
            this.ultraGridSupp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridSupp.DataSource = this.supportBindingSource;
            this.ultraGridSupp.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance41.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance41.BackColor2 = System.Drawing.Color.Maroon;
            appearance41.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance41.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance41.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridSupp.DisplayLayout.AddNewBox.ButtonAppearance = appearance41;
            this.ultraGridSupp.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance42.BackColor = System.Drawing.Color.White;
            appearance42.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridSupp.DisplayLayout.Appearance = appearance42;
            ultraGridBand11.Columns.AddRange(new object[] {
            ultraGridColumn57,
            ultraGridColumn58,
            ultraGridColumn59,
            ultraGridColumn60,
            ultraGridColumn61,
            ultraGridColumn62,
            ultraGridColumn63});
            ultraGridColumn57.Header.VisiblePosition = 0;
            ultraGridColumn58.Header.VisiblePosition = 1;
            ultraGridColumn59.Header.VisiblePosition = 2;
            ultraGridColumn60.Header.VisiblePosition = 3;
            ultraGridColumn61.Header.VisiblePosition = 4;
            ultraGridColumn62.Header.VisiblePosition = 5;
            ultraGridColumn63.Header.VisiblePosition = 6;
            this.ultraGridSupp.DisplayLayout.BandsSerializer.Add(ultraGridBand11);
            this.ultraGridSupp.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridSupp.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance43.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridSupp.DisplayLayout.Override.ActiveRowAppearance = appearance43;
            resources.ApplyResources(appearance44, "appearance44");
            this.ultraGridSupp.DisplayLayout.Override.CellButtonAppearance = appearance44;
            this.ultraGridSupp.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridSupp.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridSupp.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridSupp.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout7.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout7.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout7.Key = "LayOUT1";
            appearance45.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook7.Appearance = appearance45;
            ultraGridLayout7.ScrollBarLook = scrollBarLook7;
            this.ultraGridSupp.Layouts.Add(ultraGridLayout7);
            this.ultraGridSupp.Name = "ultraGridSupp";
            this.supportBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationSupport);
            // 
            // tabPageCeilings
            // 
            this.tabPageCeilings.Controls.Add(this.ultraGridCeil);
            resources.ApplyResources(this.tabPageCeilings, "tabPageCeilings");
            this.tabPageCeilings.Name = "tabPageCeilings";
            this.tabPageCeilings.UseVisualStyleBackColor = true;
            // 
            // ultraGridCeil
            // 
            resources.ApplyResources(this.ultraGridCeil, "ultraGridCeil");
            this.ultraGridCeil.Cursor = System.Windows.Forms.Cursors.Default;
            this.ultraGridCeil.DataSource = this.ceilingBindingSource;
            this.ultraGridCeil.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance46.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance46.BackColor2 = System.Drawing.Color.Maroon;
            appearance46.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance46.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance46.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridCeil.DisplayLayout.AddNewBox.ButtonAppearance = appearance46;
            this.ultraGridCeil.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance47.BackColor = System.Drawing.Color.White;
            appearance47.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridCeil.DisplayLayout.Appearance = appearance47;
            ultraGridBand12.Columns.AddRange(new object[] {
            ultraGridColumn64,
            ultraGridColumn65,
            ultraGridColumn66,
            ultraGridColumn67,
            ultraGridColumn68});
            ultraGridColumn64.Header.VisiblePosition = 0;
            ultraGridColumn65.Header.VisiblePosition = 1;
            ultraGridColumn66.Header.VisiblePosition = 2;
            ultraGridColumn67.Header.VisiblePosition = 3;
            ultraGridColumn68.Header.VisiblePosition = 4;
            ultraGridBand13.Columns.AddRange(new object[] {
            ultraGridColumn69,
            ultraGridColumn70,
            ultraGridColumn71,
            ultraGridColumn72});
            ultraGridColumn69.Header.VisiblePosition = 0;
            ultraGridColumn70.Header.VisiblePosition = 1;
            ultraGridColumn71.Header.VisiblePosition = 2;
            ultraGridColumn72.Header.VisiblePosition = 3;
            this.ultraGridCeil.DisplayLayout.BandsSerializer.Add(ultraGridBand12);
            this.ultraGridCeil.DisplayLayout.BandsSerializer.Add(ultraGridBand13);
            this.ultraGridCeil.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridCeil.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance48.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridCeil.DisplayLayout.Override.ActiveRowAppearance = appearance48;
            resources.ApplyResources(appearance49, "appearance49");
            this.ultraGridCeil.DisplayLayout.Override.CellButtonAppearance = appearance49;
            this.ultraGridCeil.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridCeil.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridCeil.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridCeil.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout8.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout8.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout8.Key = "LayOUT1";
            appearance50.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook8.Appearance = appearance50;
            ultraGridLayout8.ScrollBarLook = scrollBarLook8;
            this.ultraGridCeil.Layouts.Add(ultraGridLayout8);
            this.ultraGridCeil.Name = "ultraGridCeil";
            this.ceilingBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationCeiling);
            // 
            // tabPageChimney
            // 
            this.tabPageChimney.Controls.Add(this.ultraGridChim);
            resources.ApplyResources(this.tabPageChimney, "tabPageChimney");
            this.tabPageChimney.Name = "tabPageChimney";
            this.tabPageChimney.UseVisualStyleBackColor = true;
            // 
            // ultraGridChim
            // 
            resources.ApplyResources(this.ultraGridChim, "ultraGridChim");
            this.ultraGridChim.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridChim.DataSource = this.chimneyBindingSource;
            this.ultraGridChim.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance51.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance51.BackColor2 = System.Drawing.Color.Maroon;
            appearance51.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance51.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance51.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridChim.DisplayLayout.AddNewBox.ButtonAppearance = appearance51;
            this.ultraGridChim.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance52.BackColor = System.Drawing.Color.White;
            appearance52.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridChim.DisplayLayout.Appearance = appearance52;
            ultraGridBand14.Columns.AddRange(new object[] {
            ultraGridColumn73,
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76,
            ultraGridColumn77,
            ultraGridColumn78,
            ultraGridColumn79});
            ultraGridColumn73.Header.VisiblePosition = 0;
            ultraGridColumn74.Header.VisiblePosition = 1;
            ultraGridColumn75.Header.VisiblePosition = 2;
            ultraGridColumn76.Header.VisiblePosition = 3;
            ultraGridColumn77.Header.VisiblePosition = 4;
            ultraGridColumn78.Header.VisiblePosition = 5;
            ultraGridColumn79.Header.VisiblePosition = 6;
            this.ultraGridChim.DisplayLayout.BandsSerializer.Add(ultraGridBand14);
            this.ultraGridChim.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridChim.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance53.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridChim.DisplayLayout.Override.ActiveRowAppearance = appearance53;
            resources.ApplyResources(appearance54, "appearance54");
            this.ultraGridChim.DisplayLayout.Override.CellButtonAppearance = appearance54;
            this.ultraGridChim.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridChim.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridChim.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridChim.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout9.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout9.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout9.Key = "LayOUT1";
            appearance55.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook9.Appearance = appearance55;
            ultraGridLayout9.ScrollBarLook = scrollBarLook9;
            this.ultraGridChim.Layouts.Add(ultraGridLayout9);
            this.ultraGridChim.Name = "ultraGridChim";
            this.chimneyBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationChimney);
            // 
            // tabPageRoofs
            // 
            this.tabPageRoofs.Controls.Add(this.ultraGridRoof);
            resources.ApplyResources(this.tabPageRoofs, "tabPageRoofs");
            this.tabPageRoofs.Name = "tabPageRoofs";
            this.tabPageRoofs.UseVisualStyleBackColor = true;
            // 
            // ultraGridRoof
            // 
            resources.ApplyResources(this.ultraGridRoof, "ultraGridRoof");
            this.ultraGridRoof.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridRoof.DataSource = this.roofBindingSource;
            this.ultraGridRoof.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance56.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance56.BackColor2 = System.Drawing.Color.Maroon;
            appearance56.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance56.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance56.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridRoof.DisplayLayout.AddNewBox.ButtonAppearance = appearance56;
            this.ultraGridRoof.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance57.BackColor = System.Drawing.Color.White;
            appearance57.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridRoof.DisplayLayout.Appearance = appearance57;
            ultraGridBand15.Columns.AddRange(new object[] {
            ultraGridColumn80,
            ultraGridColumn81,
            ultraGridColumn82,
            ultraGridColumn83,
            ultraGridColumn84,
            ultraGridColumn85,
            ultraGridColumn86});
            ultraGridColumn80.Header.VisiblePosition = 0;
            ultraGridColumn81.Header.VisiblePosition = 1;
            ultraGridColumn82.Header.VisiblePosition = 2;
            ultraGridColumn83.Header.VisiblePosition = 3;
            ultraGridColumn84.Header.VisiblePosition = 4;
            ultraGridColumn85.Header.VisiblePosition = 5;
            ultraGridColumn86.Header.VisiblePosition = 6;
            this.ultraGridRoof.DisplayLayout.BandsSerializer.Add(ultraGridBand15);
            this.ultraGridRoof.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridRoof.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance58.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridRoof.DisplayLayout.Override.ActiveRowAppearance = appearance58;
            resources.ApplyResources(appearance59, "appearance59");
            this.ultraGridRoof.DisplayLayout.Override.CellButtonAppearance = appearance59;
            this.ultraGridRoof.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridRoof.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridRoof.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridRoof.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout10.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout10.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout10.Key = "LayOUT1";
            appearance60.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook10.Appearance = appearance60;
            ultraGridLayout10.ScrollBarLook = scrollBarLook10;
            this.ultraGridRoof.Layouts.Add(ultraGridLayout10);
            this.ultraGridRoof.Name = "ultraGridRoof";
            this.roofBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationRoof);
            // 
            // tabPageStripFoundations
            // 
            this.tabPageStripFoundations.Controls.Add(this.ultraGridStripFoundation);
            resources.ApplyResources(this.tabPageStripFoundations, "tabPageStripFoundations");
            this.tabPageStripFoundations.Name = "tabPageStripFoundations";
            this.tabPageStripFoundations.UseVisualStyleBackColor = true;
            // 
            // ultraGridStripFoundation
            // 
            resources.ApplyResources(this.ultraGridStripFoundation, "ultraGridStripFoundation");
            this.ultraGridStripFoundation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraGridStripFoundation.DataSource = this.stripFoundationBindingSource;
            this.ultraGridStripFoundation.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance61.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance61.BackColor2 = System.Drawing.Color.Maroon;
            appearance61.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance61.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance61.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridStripFoundation.DisplayLayout.AddNewBox.ButtonAppearance = appearance61;
            this.ultraGridStripFoundation.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance62.BackColor = System.Drawing.Color.White;
            appearance62.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridStripFoundation.DisplayLayout.Appearance = appearance62;
            ultraGridBand16.Columns.AddRange(new object[] {
            ultraGridColumn87,
            ultraGridColumn88,
            ultraGridColumn89,
            ultraGridColumn90,
            ultraGridColumn91,
            ultraGridColumn92,
            ultraGridColumn93,
            ultraGridColumn94});
            ultraGridColumn87.Header.VisiblePosition = 0;
            ultraGridColumn88.Header.VisiblePosition = 1;
            ultraGridColumn89.Header.VisiblePosition = 2;
            ultraGridColumn90.Header.VisiblePosition = 3;
            ultraGridColumn91.Header.VisiblePosition = 5;
            ultraGridColumn92.Header.VisiblePosition = 7;
            ultraGridColumn93.Header.VisiblePosition = 4;
            ultraGridColumn94.Header.VisiblePosition = 6;
            ultraGridBand17.Columns.AddRange(new object[] {
            ultraGridColumn95,
            ultraGridColumn96,
            ultraGridColumn97,
            ultraGridColumn98});
            ultraGridColumn95.Header.VisiblePosition = 0;
            ultraGridColumn96.Header.VisiblePosition = 1;
            ultraGridColumn97.Header.VisiblePosition = 2;
            ultraGridColumn98.Header.VisiblePosition = 3;
            this.ultraGridStripFoundation.DisplayLayout.BandsSerializer.Add(ultraGridBand16);
            this.ultraGridStripFoundation.DisplayLayout.BandsSerializer.Add(ultraGridBand17);
            this.ultraGridStripFoundation.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            appearance63.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridStripFoundation.DisplayLayout.Override.ActiveRowAppearance = appearance63;
            resources.ApplyResources(appearance64, "appearance64");
            this.ultraGridStripFoundation.DisplayLayout.Override.CellButtonAppearance = appearance64;
            this.ultraGridStripFoundation.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridStripFoundation.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridStripFoundation.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridStripFoundation.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout11.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout11.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout11.Key = "LayOUT1";
            appearance65.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook11.Appearance = appearance65;
            ultraGridLayout11.ScrollBarLook = scrollBarLook11;
            this.ultraGridStripFoundation.Layouts.Add(ultraGridLayout11);
            this.ultraGridStripFoundation.Name = "ultraGridStripFoundation";
            this.stripFoundationBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationStripFoundation);
            // 
            // tabPageFoundations
            // 
            this.tabPageFoundations.Controls.Add(this.ultraGridFoundation);
            resources.ApplyResources(this.tabPageFoundations, "tabPageFoundations");
            this.tabPageFoundations.Name = "tabPageFoundations";
            this.tabPageFoundations.UseVisualStyleBackColor = true;
            // 
            // ultraGridFoundation
            // 
            resources.ApplyResources(this.ultraGridFoundation, "ultraGridFoundation");
            this.ultraGridFoundation.Cursor = System.Windows.Forms.Cursors.Default;
            this.ultraGridFoundation.DataSource = this.foundationBindingSource;
            this.ultraGridFoundation.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance66.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            appearance66.BackColor2 = System.Drawing.Color.Maroon;
            appearance66.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance66.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance66.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
            this.ultraGridFoundation.DisplayLayout.AddNewBox.ButtonAppearance = appearance66;
            this.ultraGridFoundation.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            appearance67.BackColor = System.Drawing.Color.White;
            appearance67.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
            this.ultraGridFoundation.DisplayLayout.Appearance = appearance67;
            ultraGridBand18.Columns.AddRange(new object[] {
            ultraGridColumn99,
            ultraGridColumn100,
            ultraGridColumn101,
            ultraGridColumn102,
            ultraGridColumn103});
            ultraGridColumn99.Header.VisiblePosition = 0;
            ultraGridColumn100.Header.VisiblePosition = 4;
            ultraGridColumn101.Header.VisiblePosition = 1;
            ultraGridColumn102.Header.VisiblePosition = 2;
            ultraGridColumn103.Header.VisiblePosition = 3;
            ultraGridBand19.Columns.AddRange(new object[] {
            ultraGridColumn104,
            ultraGridColumn105,
            ultraGridColumn106,
            ultraGridColumn107});
            ultraGridColumn104.Header.VisiblePosition = 0;
            ultraGridColumn105.Header.VisiblePosition = 1;
            ultraGridColumn106.Header.VisiblePosition = 2;
            ultraGridColumn107.Header.VisiblePosition = 3;
            ultraGridBand20.Columns.AddRange(new object[] {
            ultraGridColumn108,
            ultraGridColumn109,
            ultraGridColumn110,
            ultraGridColumn111,
            ultraGridColumn112});
            ultraGridColumn108.Header.VisiblePosition = 0;
            ultraGridColumn109.Header.VisiblePosition = 1;
            ultraGridColumn110.Header.VisiblePosition = 2;
            ultraGridColumn111.Header.VisiblePosition = 3;
            ultraGridColumn112.Header.VisiblePosition = 4;
            ultraGridBand21.Columns.AddRange(new object[] {
            ultraGridColumn113,
            ultraGridColumn114,
            ultraGridColumn115,
            ultraGridColumn116});
            ultraGridColumn113.Header.VisiblePosition = 0;
            ultraGridColumn114.Header.VisiblePosition = 1;
            ultraGridColumn115.Header.VisiblePosition = 2;
            ultraGridColumn116.Header.VisiblePosition = 3;
            this.ultraGridFoundation.DisplayLayout.BandsSerializer.Add(ultraGridBand18);
            this.ultraGridFoundation.DisplayLayout.BandsSerializer.Add(ultraGridBand19);
            this.ultraGridFoundation.DisplayLayout.BandsSerializer.Add(ultraGridBand20);
            this.ultraGridFoundation.DisplayLayout.BandsSerializer.Add(ultraGridBand21);
            this.ultraGridFoundation.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraGridFoundation.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance68.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ultraGridFoundation.DisplayLayout.Override.ActiveRowAppearance = appearance68;
            resources.ApplyResources(appearance69, "appearance69");
            this.ultraGridFoundation.DisplayLayout.Override.CellButtonAppearance = appearance69;
            this.ultraGridFoundation.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
            this.ultraGridFoundation.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ultraGridFoundation.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ultraGridFoundation.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            ultraGridLayout12.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridLayout12.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridLayout12.Key = "LayOUT1";
            appearance70.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            scrollBarLook12.Appearance = appearance70;
            ultraGridLayout12.ScrollBarLook = scrollBarLook12;
            this.ultraGridFoundation.Layouts.Add(ultraGridLayout12);
            this.ultraGridFoundation.Name = "ultraGridFoundation";
            this.foundationBindingSource.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformation.BaseInformationFoundation);
            // 
            // DetailsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabQuantitySurvey);
            this.Controls.Add(this.btnExportResults);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grQuantitySurvey);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "DetailsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.grQuantitySurvey)).EndInit();
            this.tabQuantitySurvey.ResumeLayout(false);
            this.tabPageRooms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridRoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roomBindingSource)).EndInit();
            this.tabPageWalls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridWall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wallBindingSource)).EndInit();
            this.tabPageDoors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridDoor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doorBindingSource)).EndInit();
            this.tabPageWinConst.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridWinCon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.winConBindingSource)).EndInit();
            this.tabPageWindows.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridWin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.winBindingSource)).EndInit();
            this.tabPageSupports.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSupp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportBindingSource)).EndInit();
            this.tabPageCeilings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridCeil)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceilingBindingSource)).EndInit();
            this.tabPageChimney.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridChim)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chimneyBindingSource)).EndInit();
            this.tabPageRoofs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridRoof)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roofBindingSource)).EndInit();
            this.tabPageStripFoundations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridStripFoundation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stripFoundationBindingSource)).EndInit();
            this.tabPageFoundations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridFoundation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.foundationBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
