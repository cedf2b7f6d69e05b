/*
 * Shows quantity figures for the project's buildings, stories and elements in a tree beside a
 * two-column list, and keeps that tree in step with the drawing's selection. A selection change in
 * the document finds the tree node keyed by the selected object's GUID and selects it. That raises
 * quantitiesTree_AfterSelect, which asks the node's QuantityNode for its figures and fills
 * elementsList; it passes the object back to the document only when the user made the choice. The
 * toolbar toggles and the drop-down popup rebuild the tree. btnDetails walks a separate, freshly
 * built tree and collects building, story and element records into detailsInformationList for
 * DetailsForm, a buffer that the selection handler also appends to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Devices;
using Brivelin.CyCore.Geometry;
using Brivelin.CyCore.Geometry.Geom;
using Brivelin.CyCore.Geometry.Shapes;
using Brivelin.CyCore.Styles;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Utility;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using ProjectTree;

namespace Brivelin.PlugIns.QuantitySurvey {
    /// <summary>
    /// Hosts the ProjectTreeView in the left panel of splitContainer1 and the ListView in the right
    /// panel. The selection event subscribed in the constructor is removed in Dispose, so the two
    /// must stay paired.
    /// </summary>
    public class QuantitySelectionControl : UserControl {
        /// <summary>
        /// Shared buffer of quantity records. AfterSelect appends the selected node's records to
        /// it. btnDetails_Click clears it, refills it from a whole tree, hands it to DetailsForm
        /// and clears it again after the dialog closes. Because it is readonly,
        /// DetailsInformationList always returns this same instance.
        /// </summary>
        private readonly List<AnyBaseInformation> detailsInformationList = new List<AnyBaseInformation>();
        /// <summary>
        /// Backing field of Document. The constructor assigns it directly, so unlike the setter no
        /// tree rebuild happens at construction.
        /// </summary>
        private Document document;
        private IContainer components;
        private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer;
        private Infragistics.Win.Misc.UltraDropDownButton ultraDropDownButton;
        private Panel panelToolbar;
        private ToolBar toolBar;
        private ToolBarButton toolBtnTree;
        private ToolBarButton toolBtnList;
        private ImageList imageListToolbar;
        private Button btnDetails;
        private SplitContainer splitContainer1;
        ProjectTreeView quantitiesTree;
        /// <summary>
        /// Column 0 holds each element's Text, and column 1 holds its Content and UnitType joined
        /// by a space.
        /// </summary>
        internal ListView elementsList;
        private ColumnHeader clmHeader1;
        private ColumnHeader clmHeader2;

        /// <summary>
        /// Builds the designer controls first, because every later step touches them. It then
        /// subscribes to selection changes, attaches the element list popup to the drop-down
        /// button, and sets the toolbar images and tooltips.
        /// </summary>
        public QuantitySelectionControl () {
            InitializeComponent ();
            #region Подписка на событиe выделения
            // Unsubscribed in Dispose with the same handler; otherwise the event source would keep
            // calling into a disposed control.
            Document.SelectedObjectsChanging += Document_SelectedObjectsChanged;
            #endregion
            // The popup content shown by ultraDropDownButton; when the popup closes,
            // ultraDropDownButton_ClosedUp rebuilds the tree.
            var QuantityElementsListView = new QuantityElementsListView ();
            QuantityElementsListView.Select ();
            ultraDropDownButton.PopupItem = ultraPopupControlContainer;
            ultraPopupControlContainer.PopupControl = QuantityElementsListView;
            ultraPopupControlContainer.PopupControl.Width = 130;
            ultraPopupControlContainer.PopupControl.Height = 200;
            // Keeps the highlighted item visible while the popup list does not have focus.
            QuantityElementsListView.HideSelection = false;

            // Image indices come from the ToolButton values, which must match the image order in
            // imageListToolbar: 0 for the tree, 1 for the list.
            toolBar.Buttons [0].ImageIndex = (int)ToolButton.Tree;
            toolBtnTree.ImageIndex = (int)ToolButton.Tree;
            toolBtnTree.ToolTipText = ResourceHelper.GetString ("strObjectTree");
            toolBtnList.ImageIndex = (int)ToolButton.List;
            toolBtnList.ToolTipText = ResourceHelper.GetString ("strObjectList");

            elementsList.Columns [1].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);
            document = new Document ();
        }
        /// <summary>
        /// Replacing the document drops the shown figures and rebuilds the tree in the mode of the
        /// pushed toggle. That is List if the list button is pushed and Tree otherwise, so with
        /// neither button pushed the tree is rebuilt as a tree.
        /// </summary>
        public Document Document {
            get { return document; }
            set {
                document = value;
                elementsList.Items.Clear ();
                // Guards the Buttons index used on the next line while the toolbar has no buttons.
                if (toolBar.Buttons.Count > 0) {
                    quantitiesTree.RebuildProjectTree (
                    toolBar.Buttons [(int)ToolButton.List].Pushed ? ProjectTreeView.DisplayOption.List : ProjectTreeView.DisplayOption.Tree);
                }
            }
        }

        /// <summary>
        /// Exposes the shared buffer as it currently stands; btnDetails_Click empties it at the end
        /// of every run.
        /// </summary>
        public List<AnyBaseInformation> DetailsInformationList {
            get { return detailsInformationList; }
        }

        /// <summary>
        /// Runs while the document's selection is changing and extends the selection, so that a
        /// room, its floor and its room text end up selected together, then moves the tree to the
        /// room's node. Only the first entry of newSelection decides the outcome, and a null or
        /// empty selection does nothing.
        /// </summary>
        private void Document_SelectedObjectsChanged (Document doc, SelectionList newSelection) {
            if (newSelection == null) return;
            if (newSelection.Count <= 0) return;
            var bObj = newSelection [0].SelectedObject;

            // A floor is looked up through its room's GUID, so picking a floor selects the room's
            // node in the tree.
            var guid = (bObj.GetType () == typeof (BaseFloor)) ? ((BaseFloor)bObj).Room.ObjectGuid : bObj.ObjectGuid;

            // These are exact type checks, so subclasses of BRoom, BRoomText or BaseFloor skip the
            // selection extension and go straight to the GUID lookup.
            if (bObj.GetType () == typeof (BRoom)) {
                var bRoom = bObj as BRoom;
                if (bRoom != null)
                {
                    // The floor and room text are added only when one of them is not yet selected,
                    // so a selection that already holds both is not extended again.
                    if (!bRoom.Floor.IsSelected || !bRoom.FindChildText().IsSelected)
                    {
                        guid = bRoom.ObjectGuid;
                        newSelection.Add(new Selection(bRoom.Floor, 0d));
                        newSelection.Add(new Selection(bRoom.FindChildText(), 0d));
                    }
                }
            }
            else if (bObj.GetType () == typeof (BRoomText))
            {
                var roomText = bObj as BRoomText;
                if (roomText != null && roomText.Parent is BRoom)
                {
                    // For room text, the parent room and its floor are added instead, but only if
                    // the floor is not already in ToolSelect.FoundSelection.
                    if (!((BRoom)roomText.Parent).Floor.IsSelected || !((BRoom)roomText.Parent).IsSelected)
                    {
                        if (!ToolSelect.FoundSelection.Contains(((BRoom)roomText.Parent).Floor))
                        {
                            guid = roomText.Parent.ObjectGuid;
                            newSelection.Add(new Selection(((BRoom)roomText.Parent).Floor, 0d));
                            newSelection.Add(new Selection((BRoom)roomText.Parent, 0d));
                            // Steps ToolSelect.Index back by one and wraps around. With 3 entries
                            // in FoundSelection, index 0 becomes 2 and index 2 becomes 1.
                            if (ToolSelect.Index == 0) {
                                ToolSelect.Index = ToolSelect.FoundSelection.Count - 1;
                            }
                            else {
                                ToolSelect.Index--;
                            }
                        }
                    }
                }
            }
            else if (bObj.GetType () == typeof (BaseFloor))
            {
                var floor = bObj as BaseFloor;
                if (floor != null)
                {
                    // Mirrors the BRoom case from the floor's side: the room text and the room are
                    // added when either is missing from the selection.
                    var bRoomText = floor.Room.FindChildText();
                    if (!bRoomText.IsSelected || !floor.Room.IsSelected)
                    {
                        guid = floor.Room.ObjectGuid;
                        newSelection.Add(new Selection(bRoomText, 0d));
                        newSelection.Add(new Selection(floor.Room, 0d));
                    }
                }
            }

            // TreeNodeCollection.Find matches node Name keys across all levels because of the true
            // argument, so tree nodes must be named with their object's GUID string. With no
            // match, the tree selection stays as it is.
            var selectedNode = quantitiesTree.Nodes.Find (guid.ToString (), true).FirstOrDefault ();
            if (selectedNode != null) {
                // Setting SelectedNode from code raises AfterSelect with TreeViewAction.Unknown.
                // AfterSelect then refreshes the list but does not select the object in the
                // document again, which keeps this handler from being re-entered.
                quantitiesTree.SelectedNode = selectedNode;
            }
        }

        /// <summary>
        /// Refills elementsList from the selected node's QuantityNode. A node without a
        /// ProjectNodeTag or QuantityNode leaves the list empty, because it was cleared first.
        /// </summary>
        private void quantitiesTree_AfterSelect (object sender, TreeViewEventArgs e) {
            elementsList.Items.Clear ();
            var tree = e.Node.Tag as ProjectNodeTag;
            if (tree == null) return;
            var qualificationNode = tree.QualNode as QuantityNode;
            if (qualificationNode == null) return;
            // AddUnit is true for this single-node view and false in the details report, and it is
            // set before the quantities are gathered.
            qualificationNode.AddUnit = true;
            var building = tree.BaseObj as BaseObject;

            // Cleared before GetQuantities so that the loop below lists only this node's current
            // output.
            qualificationNode.OutDataList.Clear ();
            qualificationNode.GetQuantities (building);
            // Besides filling OutDataList for display, this also appends the node's records to the
            // shared detailsInformationList.
            qualificationNode.CreateElementInfo (detailsInformationList);
            foreach (ElementInfo elementInfo in qualificationNode.OutDataList) {
                var lstViewItem = new ListViewItem (elementInfo.Text);
                lstViewItem.SubItems.Add (new ListViewItem.ListViewSubItem (lstViewItem, elementInfo.Content + " " + elementInfo.UnitType));
                elementsList.Items.Add (lstViewItem);
            }
            // Column 1 is refitted after filling because its width depends on the longest value
            // string.
            elementsList.Columns [1].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);
            elementsList.Refresh ();
            // Only keyboard or mouse choices are pushed back to the document; selection made by
            // Document_SelectedObjectsChanged arrives as Unknown and stops here.
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
            {
                document.SelectObject(document.FindBaseObjectByGuid(tree.BaseObj.ObjectGuid), true);
            }
        }

        /// <summary>
        /// The clicked button's position in toolBar.Buttons is cast to ToolButton, so the enum
        /// order must match the button order. The two toggles act as a pair: each releases the
        /// other and rebuilds the tree in its own mode. A position outside the enum matches no
        /// case, and nothing happens.
        /// </summary>
        private void toolBar_ButtonClick (object sender, ToolBarButtonClickEventArgs e)
        {
            var buttonNumber = toolBar.Buttons.IndexOf (e.Button);

            switch ((ToolButton)buttonNumber) {
            case ToolButton.Tree:
                toolBar.Buttons [(int)ToolButton.List].Pushed = false;
                elementsList.Items.Clear ();
                quantitiesTree.RebuildProjectTree (ProjectTreeView.DisplayOption.Tree);
                break;
            case ToolButton.List:
                toolBar.Buttons [(int)ToolButton.Tree].Pushed = false;
                elementsList.Items.Clear ();
                quantitiesTree.RebuildProjectTree (ProjectTreeView.DisplayOption.List);
                break;
            }
        }

        /// <summary>
        /// Uses the parameterless RebuildProjectTree overload after the element popup closes; the
        /// list on the right is not cleared here.
        /// </summary>
        private void ultraDropDownButton_ClosedUp (object sender, EventArgs e) {
            quantitiesTree.RebuildProjectTree ();
        }

        /// <summary>
        /// Builds its own tree in Tree mode instead of reading quantitiesTree, so the report does
        /// not depend on the visible tree's mode or selection.
        /// </summary>
        private void btnDetails_Click (object sender, EventArgs e) {
            var treeQt = new ProjectTreeView ();
            #region  Формирование строительного дерева проекта
            {
                treeQt.RebuildProjectTree (ProjectTreeView.DisplayOption.Tree);
                // Cleared first so that records appended by earlier AfterSelect calls are not
                // reported.
                detailsInformationList.Clear ();

                // Records are added in tree order: a building, then each of its stories, then the
                // elements two levels below each story. The nodes between a story and its elements
                // are only walked; their tags are not read.
                foreach (TreeNode nodeBuilding in treeQt.Nodes) {
                    var tree = nodeBuilding.Tag as ProjectNodeTag;
                    if (tree != null) {
                        var qualBuildingNode =
                        tree.QualNode as QuantityNode;
                        if (qualBuildingNode != null) {
                            // AddUnit is false at every level of this report, unlike the
                            // single-node view.
                            qualBuildingNode.AddUnit = false;
                            var building = tree.BaseObj as BaseObject;

                            qualBuildingNode.OutDataList.Clear ();
                            qualBuildingNode.GetQuantities (building);
                            qualBuildingNode.CreateElementInfo (detailsInformationList);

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
                                        qualStoryNode.CreateElementInfo (detailsInformationList);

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
                                                        qualChildNode.CreateElementInfo (detailsInformationList);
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
            }
            #endregion
            // ShowDialog blocks until the form closes and uses the MDI window as owner. Clearing
            // afterwards empties the same list instance that DetailsForm received.
            var detailsForm = new DetailsForm (detailsInformationList);
            detailsForm.ShowDialog (Brivelin.CyCore.Application.MDIWindow);
            detailsInformationList.Clear ();
        }

        /// <summary>
        /// Despite its name, this is wired to elementsList.Resize in InitializeComponent, so the
        /// value column refits whenever the list changes size.
        /// </summary>
        private void splitContainer1_SplitterMoved (object sender, EventArgs e) {
            elementsList.Columns [1].AutoResize (ColumnHeaderAutoResizeStyle.ColumnContent);
            elementsList.Refresh ();
        }
        /// <summary>
        /// Rebuilds the tree with the default overload and empties the list, dropping the figures
        /// of the previously selected node.
        /// </summary>
        internal void ResetTree()
        {
            quantitiesTree.RebuildProjectTree();
            elementsList.Items.Clear();
            return;
        }
        /// <summary>
        /// Removes the selection subscription before the designer components are disposed, passing
        /// the same handler that the constructor added.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing) {
                Document.SelectedObjectsChanging -= Document_SelectedObjectsChanged;
            }
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }
        /// <summary>
        /// Each value doubles as a toolbar button position and an imageListToolbar index: Tree is 0
        /// and List is 1.
        /// </summary>
        private enum ToolButton {
            Tree,
            List
        }

        /// <summary>
        /// Most sizes, positions and texts come from the resource file through ApplyResources; the
        /// code here wires events and sets behaviour flags.
        /// </summary>
        private void InitializeComponent () {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuantitySelectionControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.quantitiesTree = new ProjectTreeView();
            this.elementsList = new System.Windows.Forms.ListView();
            this.clmHeader1 = new System.Windows.Forms.ColumnHeader();
            this.clmHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ultraPopupControlContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.ultraDropDownButton = new Infragistics.Win.Misc.UltraDropDownButton();
            this.panelToolbar = new System.Windows.Forms.Panel();
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.toolBtnTree = new System.Windows.Forms.ToolBarButton();
            this.toolBtnList = new System.Windows.Forms.ToolBarButton();
            this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
            this.btnDetails = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.quantitiesTree);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.elementsList);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // quantitiesTree
            // 
            resources.ApplyResources(this.quantitiesTree, "quantitiesTree");
            // Keeps the selected node highlighted when the tree loses focus, so a node chosen from
            // a document selection stays visible.
            this.quantitiesTree.HideSelection = false;
            this.quantitiesTree.Name = "quantitiesTree";
            this.quantitiesTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.quantitiesTree_AfterSelect);
            // 
            // elementsList
            // 
            resources.ApplyResources(this.elementsList, "listViewElementDetails");
            this.elementsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmHeader1,
            this.clmHeader2});
            // The list has no header row and shows its two columns in Details view.
            this.elementsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.elementsList.Name = "listViewElementDetails";
            this.elementsList.ShowGroups = false;
            this.elementsList.TileSize = new System.Drawing.Size(680, 30);
            this.elementsList.UseCompatibleStateImageBehavior = false;
            this.elementsList.View = System.Windows.Forms.View.Details;
            this.elementsList.Resize += new System.EventHandler(this.splitContainer1_SplitterMoved);
            // 
            // clmHeader1
            // 
            resources.ApplyResources(this.clmHeader1, "clmHeader1");
            // 
            // clmHeader2
            // 
            resources.ApplyResources(this.clmHeader2, "clmHeader2");
            // 
            // ultraDropDownButton
            // 
            resources.ApplyResources(this.ultraDropDownButton, "dropDownElements");
            this.ultraDropDownButton.Name = "dropDownElements";
            this.ultraDropDownButton.ClosedUp += new System.EventHandler(this.ultraDropDownButton_ClosedUp);
            // 
            // panelToolbar
            // 
            this.panelToolbar.Controls.Add(this.toolBar);
            resources.ApplyResources(this.panelToolbar, "panel1");
            this.panelToolbar.Name = "panel1";
            // 
            // toolBar
            // 
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBtnTree,
            this.toolBtnList});
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.ImageList = this.imageListToolbar;
            this.toolBar.Name = "toolBar";
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // toolBtnTree
            // 
            this.toolBtnTree.Name = "toolBtnTree";
            // Toggle style lets Pushed mark the active mode, which the Document setter reads when
            // choosing List or Tree.
            this.toolBtnTree.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // toolBtnList
            // 
            this.toolBtnList.Name = "toolBtnList";
            this.toolBtnList.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // imageListToolbar
            // 
            this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbar.ImageStream")));
            this.imageListToolbar.TransparentColor = System.Drawing.Color.Transparent;
            // The key order must match ToolButton: index 0 is the tree image and index 1 the list
            // image.
            this.imageListToolbar.Images.SetKeyName(0, "ProjTree2.png");
            this.imageListToolbar.Images.SetKeyName(1, "Liste2.png");
            // 
            // btnDetails
            // 
            resources.ApplyResources(this.btnDetails, "btnDetails");
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // QuantitySelectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.panelToolbar);
            this.Controls.Add(this.ultraDropDownButton);
            this.Name = "QuantitySelectionControl";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelToolbar.ResumeLayout(false);
            this.panelToolbar.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
