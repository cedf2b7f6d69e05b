// vim: set noet ts=4 sw=4 ai fo=croql ru:
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Resources;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.Quantities.Export
{
    /// <summary>
    /// Dialog page that shows the active document's buildings, apartments, stories and rooms as a
    /// checkbox tree. It keeps the RoomGuids list of the bound RoomBookExportData in step with
    /// which room nodes are checked: checks are pushed down to child nodes and summarized upward
    /// into parent nodes.
    /// </summary>
    public class RoomBookDataPage : QuantitiesDialogPage
	{
        private UltraTree projectTree;
        private ReportDataControl reportDataControl1;
        private Button btnSelectNothing;
        private Button btnSelectAll;
        private UltraGroupBox grpRooms;
        private IContainer components;
        /// <summary>
        /// Set while the page itself changes node check states, so that the AfterCheck events
        /// raised by those changes are ignored by OnProjectTreeAfterCheck instead of cascading
        /// again. UpdateParentCheckState sets it on entry and clears it on exit.
        /// </summary>
        private bool updatingChecks;

        public RoomBookDataPage() : this(false) {}
        /// <summary>
        /// With preInitialize true, only the page size and text are read from the resources and no
        /// controls are created; the controls are built later by PostInitialize. With false, the
        /// controls are built at once.
        /// </summary>
        public RoomBookDataPage(bool preInitialize)
        {
            if (preInitialize)
            {
                base.preInitialized = true;
                ResourceManager resourceManager = new ResourceManager(typeof(RoomBookDataPage));
                base.preInitSize = (Size)resourceManager.GetObject("$this.Size");
                base.preInitText = resourceManager.GetString("$this.Text");
                return;
            }
            this.Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Initialize()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates the tree, the two buttons, the group box and the report control, applies their
        /// localized resources and wires the tree's AfterCheck event. Layout and ISupportInitialize
        /// are held open until every child has been added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RoomBookDataPage));
            this.projectTree = new UltraTree();
            this.btnSelectNothing = new Button();
            this.btnSelectAll = new Button();
            this.grpRooms = new UltraGroupBox();
            this.reportDataControl1 = new ReportDataControl();
            ((ISupportInitialize)(this.projectTree)).BeginInit();
            ((ISupportInitialize)(this.grpRooms)).BeginInit();
            this.grpRooms.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            base.SuspendLayout();
            componentResourceManager.ApplyResources(this.projectTree, "projectTree");
            this.projectTree.Name = "projectTree";
            this.projectTree.AfterCheck += new AfterNodeChangedEventHandler(this.OnProjectTreeAfterCheck);
            componentResourceManager.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
            this.btnSelectNothing.Name = "btnSelectNothing";
            componentResourceManager.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.grpRooms.Controls.Add(this.projectTree);
            componentResourceManager.ApplyResources(this.grpRooms, "grpRooms");
            this.grpRooms.Name = "grpRooms";
            componentResourceManager.ApplyResources(this.reportDataControl1, "reportDataControl1");
            this.reportDataControl1.MinimumSize = new Size(272, 121);
            this.reportDataControl1.Name = "reportDataControl1";
            base.Controls.Add(this.grpRooms);
            base.Controls.Add(this.btnSelectNothing);
            base.Controls.Add(this.btnSelectAll);
            base.Controls.Add(this.reportDataControl1);
            base.Name = "RoomBookDataPage";
            componentResourceManager.ApplyResources(this, "$this");
            ((ISupportInitialize)(this.projectTree)).EndInit();
            ((ISupportInitialize)(this.grpRooms)).EndInit();
            this.grpRooms.ResumeLayout(false);
            ((ISupportInitialize)(this)).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Hands the data to the report control as ReportData (null if it is not one). It then
        /// drops every stored room GUID that no longer resolves to an object in the active
        /// document, and only afterwards builds the tree, so stale GUIDs never reach it.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            this.reportDataControl1.ReportSettings = (base.Data as ReportData);
            RoomBookExportData roomBookExportData = base.Data as RoomBookExportData;
            if (roomBookExportData != null)
            {
                for (int i = 0; i < roomBookExportData.RoomGuids.Count; i++)
                {
                    if (CyCore.Application.ActiveDocument.FindBaseObjectByGuid(roomBookExportData.RoomGuids[i]) == null)
                    {
                        // The post-decrement passes the current element and then steps i back, so
                        // the element that shifts into this slot is checked next. For example,
                        // with [a, b, c] and b missing: at i=1 b is removed, i becomes 0, the loop
                        // raises it to 1, and c is tested.
                        roomBookExportData.RoomGuids.Remove(roomBookExportData.RoomGuids[i--]);
                    }
                }
                FillProjectTree();
            }
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Returns NoChange on re-entry and DataInvalid when Data is not a RoomBookExportData.
        /// Otherwise it returns DataUpdated or DataValid according to the flag. Nothing is copied
        /// here, because SetCheckState writes the selection straight into RoomGuids as the user
        /// checks nodes.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (base.updatingDialogData)
            {
                return UpdateDialogDataResult.NoChange;
            }
            base.updatingDialogData = true;
            if (!(base.Data is RoomBookExportData))
            {
                base.updatingDialogData = false;
                return UpdateDialogDataResult.DataInvalid;
            }
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                result = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                result = UpdateDialogDataResult.DataValid;
            }
            base.updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Builds the controls after the base post-initialization; this is the step that completes
        /// a page created with preInitialize true.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.Initialize();
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Each building gets a node keyed by its GUID, holding one
        /// node per apartment with that apartment's rooms. After those, one node per story holds
        /// the rooms not covered by an apartment of this building. Room nodes carry their BRoom in
        /// Tag and start checked when their GUID is stored. After each child is added, the states
        /// of its parents are recomputed.
        /// </summary>
        private void FillProjectTree()
        {
            RoomBookExportData roomBookExportData = base.Data as RoomBookExportData;
            BEnvironment environment = AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument);
            this.projectTree.Nodes.Clear();
            foreach (BBuilding building in environment.Buildings)
            {
                UltraTreeNode buildingNode;
                Guid buildingGuid = building.ObjectGuid;
                buildingNode = new UltraTreeNode(buildingGuid.ToString(), building.Props.ObjectName);
                buildingNode.Override.NodeStyle = NodeStyle.CheckBox;
                this.projectTree.Nodes.Add(buildingNode);
                foreach (BApartment apartment in building.Apartments)
                {
                    // Apartment nodes and the room nodes under them are created with a null key;
                    // only building, story and story-level room nodes get keys.
                    UltraTreeNode apartmentNode = new UltraTreeNode(null, apartment.Props.ObjectName);
                    apartmentNode.Override.NodeStyle = NodeStyle.CheckBox;
                    foreach (BRoom room in apartment.Props.Rooms)
                    {
                        UltraTreeNode roomNode = new UltraTreeNode(null, room.Props.ObjectName);
                        roomNode.Override.NodeStyle = NodeStyle.CheckBox;
                        roomNode.Tag = room;
                        if (roomBookExportData != null && roomBookExportData.RoomGuids.Contains(room.ObjectGuid))
                        {
                            roomNode.CheckedState = CheckState.Checked;
                        }
                        apartmentNode.Nodes.Add(roomNode);
                        // The call has to come after the Add, because only then does roomNode have
                        // a Parent whose state can be recomputed.
                        UpdateParentCheckState(roomNode);
                    }
                    buildingNode.Nodes.Add(apartmentNode);
                    UpdateParentCheckState(apartmentNode);
                }
                foreach (BStory story in building.Stories)
                {
                    // The "NotAssigned" suffix keeps the story key distinct from the building and
                    // room keys, which are bare GUID strings.
                    UltraTreeNode storyNode = new UltraTreeNode(story.ObjectGuid.ToString() + "NotAssigned", story.Props.ObjectName);
                    storyNode.Override.NodeStyle = NodeStyle.CheckBox;
                    foreach (BRoom room in story.Rooms)
                    {
                        // A room is listed here only if it has no apartment, or its apartment
                        // belongs to a different building; all other rooms already appear under
                        // their apartment node.
                        if (room.Props.Apartment == null || !building.Apartments.Contains(room.Props.Apartment))
                        {
                            Guid roomGuid = room.ObjectGuid;
                            UltraTreeNode roomNode = new UltraTreeNode(roomGuid.ToString(), room.Props.ObjectName);
                            roomNode.Override.NodeStyle = NodeStyle.CheckBox;
                            roomNode.Tag = room;
                            if (roomBookExportData != null && roomBookExportData.RoomGuids.Contains(room.ObjectGuid))
                            {
                                roomNode.CheckedState = CheckState.Checked;
                            }
                            storyNode.Nodes.Add(roomNode);
                            UpdateParentCheckState(roomNode);
                        }
                    }
                    // Stories that have no rooms to list are left out of the tree.
                    if (storyNode.Nodes.Count > 0)
                    {
                        // A duplicate only produces a warning; the node is still added.
                        if (buildingNode.Nodes.Contains(storyNode))
                        {
                            Logging.Log(this, "Entry " + storyNode.Text + " already exists", LoggingType.Warning);
                        }
                        buildingNode.Nodes.Add(storyNode);
                        UpdateParentCheckState(storyNode);
                    }
                }
                buildingNode.ExpandAll();
            }
        }

        /// <summary>
        /// A user check or uncheck is pushed down to all descendants, and the room GUIDs are
        /// updated along the way. The ancestors are then recomputed and the dialog is told that the
        /// page changed. The guard flag makes the AfterCheck events raised by these changes return
        /// immediately.
        /// </summary>
        private void OnProjectTreeAfterCheck(object sender, NodeEventArgs e)
        {
            if (!this.updatingChecks)
            {
                this.updatingChecks = true;
                this.SetCheckState(e.TreeNode, e.TreeNode.CheckedState == CheckState.Checked);
                UpdateParentCheckState(e.TreeNode);
                this.updatingChecks = false;
                this.OnDialogPageChanged(sender, e);
            }
        }

        /// <summary>
        /// Sets the parent to Indeterminate if its children mix states or any child is
        /// Indeterminate, to Checked if all children are checked, and to Unchecked otherwise. It
        /// then repeats the same step one level up, until a root node is reached. Example: rooms
        /// Checked and Unchecked make the apartment Indeterminate, which in turn makes the building
        /// Indeterminate. The flag is always left false on return.
        /// </summary>
        private void UpdateParentCheckState(UltraTreeNode node)
        {
            this.updatingChecks = true;
            if (node.Parent != null)
            {
                bool anyChecked = false;
                bool anyUnchecked = false;
                for (int i = 0; i < node.Parent.Nodes.Count; i++)
                {
                    UltraTreeNode ultraTreeNode = node.Parent.Nodes[i];
                    if (ultraTreeNode.CheckedState == CheckState.Indeterminate)
                    {
                        anyChecked = true;
                        anyUnchecked = true;
                    }
                    if (ultraTreeNode.CheckedState == CheckState.Checked)
                    {
                        anyChecked = true;
                    }
                    if (ultraTreeNode.CheckedState == CheckState.Unchecked)
                    {
                        anyUnchecked = true;
                    }
                    // Once both kinds have been seen, the result is Indeterminate, so the
                    // remaining siblings need not be scanned.
                    if (anyChecked && anyUnchecked)
                    {
                        break;
                    }
                }
                if (anyChecked && anyUnchecked)
                {
                    node.Parent.CheckedState = CheckState.Indeterminate;
                }
                else
                {
                    if (anyChecked)
                    {
                        node.Parent.CheckedState = CheckState.Checked;
                    }
                    else
                    {
                        node.Parent.CheckedState = CheckState.Unchecked;
                    }
                }
                UpdateParentCheckState(node.Parent);
            }
            this.updatingChecks = false;
        }

        /// <summary>
        /// Gives the node and every descendant the same state. Only nodes whose Tag is a BRoom
        /// affect the data, so building, apartment and story nodes change only their checkbox.
        /// </summary>
        private void SetCheckState(UltraTreeNode node, bool check)
        {
            RoomBookExportData roomBookExportData = base.Data as RoomBookExportData;
            node.CheckedState = (check ? CheckState.Checked : CheckState.Unchecked);
            BRoom bRoom = node.Tag as BRoom;
            if (roomBookExportData != null && bRoom != null)
            {
                if (node.CheckedState != CheckState.Checked)
                {
                    roomBookExportData.RoomGuids.Remove(bRoom.ObjectGuid);
                }
                else
                {
                    // The Contains check keeps the GUID list free of duplicates when a room is
                    // checked through several ancestors.
                    if (!roomBookExportData.RoomGuids.Contains(bRoom.ObjectGuid))
                    {
                        roomBookExportData.RoomGuids.Add(bRoom.ObjectGuid);
                    }
                }
            }
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                SetCheckState(node.Nodes[i], check);
            }
        }
    }
}
