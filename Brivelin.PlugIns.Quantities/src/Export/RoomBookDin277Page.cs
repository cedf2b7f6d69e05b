/*
 * A dialog page for the DIN 277 room book. It offers a checkbox tree of the active document's
 * buildings, storeys and rooms bound to the data's RoomGuids, plus two checkboxes bound to
 * ShowArea and ShowVolume through UpdateDialogData. On init, ids no longer found in the document
 * are dropped from RoomGuids before FillTree builds the tree. A user check then flows down through
 * CheckChilds, which edits RoomGuids, and up through UpdateStateToParent. The shared inTreeCheck
 * flag makes OnAfterNodeChecked ignore the AfterCheck events raised while the code itself changes
 * states.
 */
using System;
using System.Resources;

using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyUtil;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Theme;

using Infragistics.Win.UltraWinTree;

namespace Brivelin.PlugIns.Quantities.Export
{
	public partial class RoomBookDin277Page : QuantitiesDialogPage
	{
		UltraTree projectTree;
		ReportDataControl reportDataControl1;
		System.Windows.Forms.Button btnSelectNothing;
		System.Windows.Forms.Button btnSelectAll;
		Infragistics.Win.Misc.UltraGroupBox grpRooms;
		System.ComponentModel.IContainer components = null;
		System.Windows.Forms.CheckBox cbShowArea;
		System.Windows.Forms.CheckBox cbShowVolume;
		/// <summary>
		/// True while check states are being set in code, so that AfterCheck events raised by those
		/// changes are not handled again.
		/// </summary>
		bool inTreeCheck = false;

		public RoomBookDin277Page()
			: this(false)
		{
		}

		/// <summary>
		/// With preInitialize, only the size and text are read from resources, and building the
		/// page waits for PostInitialize.
		/// </summary>
		public RoomBookDin277Page(bool preInitialize)
		{
			if(preInitialize)
			{
				this.preInitialized = true;
				ResourceManager manager = new ResourceManager(typeof(RoomBookDin277Page));
				this.preInitSize = (System.Drawing.Size)manager.GetObject("$this.Size");
				this.preInitText = manager.GetString("$this.Text");
			}
			else
			{
				this.InitializePage();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoomBookDin277Page));
			this.projectTree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.btnSelectNothing = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.grpRooms = new Infragistics.Win.Misc.UltraGroupBox();
			this.cbShowArea = new System.Windows.Forms.CheckBox();
			this.cbShowVolume = new System.Windows.Forms.CheckBox();
			this.reportDataControl1 = new Brivelin.CyCore.Export.ReportDataControl();
			((System.ComponentModel.ISupportInitialize)(this.projectTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpRooms)).BeginInit();
			this.grpRooms.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// projectTree
			// 
			resources.ApplyResources(this.projectTree, "projectTree");
			this.projectTree.Name = "projectTree";
			this.projectTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnAfterNodeChecked);
			// 
			// btnSelectNothing
			// 
			resources.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
			this.btnSelectNothing.Name = "btnSelectNothing";
			// 
			// btnSelectAll
			// 
			resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
			this.btnSelectAll.Name = "btnSelectAll";
			// 
			// grpRooms
			// 
			this.grpRooms.Controls.Add(this.cbShowArea);
			this.grpRooms.Controls.Add(this.cbShowVolume);
			this.grpRooms.Controls.Add(this.projectTree);
			resources.ApplyResources(this.grpRooms, "grpRooms");
			this.grpRooms.Name = "grpRooms";
			// 
			// cbShowArea
			// 
			resources.ApplyResources(this.cbShowArea, "cbShowArea");
			this.cbShowArea.Name = "cbShowArea";
			this.cbShowArea.UseVisualStyleBackColor = true;
			// 
			// cbShowVolume
			// 
			resources.ApplyResources(this.cbShowVolume, "cbShowVolume");
			this.cbShowVolume.Name = "cbShowVolume";
			this.cbShowVolume.UseVisualStyleBackColor = true;
			// 
			// reportDataControl1
			// 
			resources.ApplyResources(this.reportDataControl1, "reportDataControl1");
			this.reportDataControl1.MinimumSize = new System.Drawing.Size(272, 121);
			this.reportDataControl1.Name = "reportDataControl1";
			// 
			// RoomBookDin277Page
			// 
			this.Controls.Add(this.grpRooms);
			this.Controls.Add(this.btnSelectNothing);
			this.Controls.Add(this.btnSelectAll);
			this.Controls.Add(this.reportDataControl1);
			this.Name = "RoomBookDin277Page";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.projectTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpRooms)).EndInit();
			this.grpRooms.ResumeLayout(false);
			this.grpRooms.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Gets null when the data is not ReportData.
			this.reportDataControl1.ReportSettings = this.Data as ReportData;
			RoomBookExportData data = this.Data as RoomBookExportData;
			
			if( data != null )
			{
				// After a removal, i-- makes the loop look at the same index again. For example,
				// with [a,b,c] and b missing, i=1 removes b, i drops to 0 and is raised back to 1,
				// so c is checked next.
				for ( int i = 0; i < data.RoomGuids.Count; i++ )
				{
					if ( CyCore.Application.ActiveDocument.FindBaseObjectByGuid( data.RoomGuids[i] ) == null )
					{
						data.RoomGuids.Remove( data.RoomGuids[i--] );
					}
				}
				
				// Runs after the pruning, so only rooms still present can start checked.
				FillTree();
			}
			
			base.OnInitDialogPage (sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(Boolean updateDialogData)
		{
			// A nested call returns Nothing and changes no values.
			if( this.updatingDialogData )
				return UpdateDialogDataResult.Nothing;
			
			this.updatingDialogData = true;
			
			RoomBookDIN277ExportData exportData = this.Data as RoomBookDIN277ExportData;
			
			if( exportData == null )
			{
				this.updatingDialogData = false;
				return UpdateDialogDataResult.ParameterError;
			}
			
			UpdateDialogDataResult result;

			// True copies the checkboxes into the data; false pushes the data into the checkboxes.
			if ( updateDialogData )
			{
				result = UpdateDialogDataResult.UpdateDataValues;
				exportData.ShowArea = this.cbShowArea.Checked;
				exportData.ShowVolume = this.cbShowVolume.Checked;
			}
			else
			{
				result = UpdateDialogDataResult.UpdateControlValues;
				this.cbShowArea.Checked = exportData.ShowArea;
				this.cbShowVolume.Checked = exportData.ShowVolume;
			}
			
			this.updatingDialogData = false;
			
			return result;
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			this.InitializePage();
		}
		
		#region Treeview Management
		private void FillTree()
		{
			RoomBookDIN277ExportData exportData = this.Data as RoomBookDIN277ExportData;
			
			if( exportData == null )
				return;
			
			BEnvironment env = AECManager.GetEnvironment(CyCore.Application.ActiveDocument);
			// The tree mirrors buildings, storeys and rooms of the active document, and only rooms
			// stored in RoomGuids start checked.
			this.projectTree.Nodes.Clear();
			
			foreach(BBuilding building in env.Buildings)
			{	
				// Node keys are the object guids as strings; the text is the object name.
				UltraTreeNode buildingNode = new UltraTreeNode(building.ObjectGuid.ToString(), building.Props.ObjectName);
				buildingNode.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
				this.projectTree.Nodes.Add(buildingNode);
				
				foreach(BStory story in building.Stories)
				{	
					UltraTreeNode storyNode = new UltraTreeNode(story.ObjectGuid.ToString(), story.Props.ObjectName);
					storyNode.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;

					foreach(BRoom room in story.Rooms)
					{
						UltraTreeNode roomNode = new UltraTreeNode(room.ObjectGuid.ToString(), room.Props.ObjectName);
						roomNode.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
						// The tag marks room nodes; CheckChilds uses it to keep RoomGuids in step.
						roomNode.Tag = room;
					
						if ( exportData.RoomGuids.Contains( room.ObjectGuid) )
						{
							roomNode.CheckedState = System.Windows.Forms.CheckState.Checked;
						}

						storyNode.Nodes.Add(roomNode);
						this.UpdateStateToParent(roomNode);
					}

					buildingNode.Nodes.Add(storyNode);
					this.UpdateStateToParent(storyNode);
				}

				buildingNode.ExpandAll();
			}
		}
		
		
		private void OnAfterNodeChecked(object sender, NodeEventArgs e)
		{
			if(this.inTreeCheck == false)
			{	
				this.inTreeCheck = true;	
				// The new state is applied downward first, then parents are recomputed from it,
				// and only after the flag is cleared is the page told of the change.
				this.CheckChilds(e.TreeNode, e.TreeNode.CheckedState == System.Windows.Forms.CheckState.Checked);
				this.UpdateStateToParent(e.TreeNode);
				this.inTreeCheck = false;
				this.OnDialogPageChanged(sender, e);
			}
		}
		
		/// <summary>
		/// Recomputes each ancestor from its children. Indeterminate counts as both checked and
		/// unchecked; a mix gives Indeterminate, checked with no unchecked gives Checked, and
		/// anything else gives Unchecked. For example, rooms Checked and Unchecked make the story
		/// Indeterminate, and that story then makes its building Indeterminate. The scan stops
		/// early once both kinds are seen.
		/// </summary>
		private void UpdateStateToParent(UltraTreeNode node)
		{
			this.inTreeCheck = true;
			
			if(node.Parent == null)
				return;
			
			Boolean found = false;
			Boolean uncheckedFound = false;

			for(int i=0; i<node.Parent.Nodes.Count; i++)
			{
				UltraTreeNode child = node.Parent.Nodes[i];
				if(child.CheckedState == System.Windows.Forms.CheckState.Indeterminate)
				{
					found = true;
					uncheckedFound = true;
				}
				
				if(child.CheckedState == System.Windows.Forms.CheckState.Checked)
					found = true;
				
				if(child.CheckedState == System.Windows.Forms.CheckState.Unchecked)
					uncheckedFound = true;
				
				if(found & uncheckedFound)
					break;
			}
			
			if(found & uncheckedFound)
			{
				node.Parent.CheckedState = System.Windows.Forms.CheckState.Indeterminate;
			}
			else if(found)
			{
				node.Parent.CheckedState = System.Windows.Forms.CheckState.Checked;	
			}
			else
			{
				node.Parent.CheckedState = System.Windows.Forms.CheckState.Unchecked;
			}
			
			this.UpdateStateToParent(node.Parent);

			this.inTreeCheck = false;
		}
		
		/// <summary>
		/// Sets the node and all nodes below it, and adds or removes each room id so RoomGuids
		/// holds no duplicates.
		/// </summary>
		private void CheckChilds(UltraTreeNode node, Boolean val)
		{
			// Applies val to the node and every descendant. Only nodes tagged with a BRoom change
			// RoomGuids; building and storey nodes only get the check state.
			RoomBookExportData exportData = this.Data as RoomBookExportData;

			node.CheckedState = val?System.Windows.Forms.CheckState.Checked:System.Windows.Forms.CheckState.Unchecked;

			BRoom room = node.Tag as BRoom;

			if(exportData != null && room != null)
			{
				if(node.CheckedState != System.Windows.Forms.CheckState.Checked)
				{
					exportData.RoomGuids.Remove(room.ObjectGuid);
				}
				else
				{
					if(exportData.RoomGuids.Contains(room.ObjectGuid) == false)
					{
						exportData.RoomGuids.Add(room.ObjectGuid);
					}
				}
			}
			
			for(int i=0; i<node.Nodes.Count; i++)
			{
				this.CheckChilds(node.Nodes[i], val);
			}
		}
		#endregion
	}
}
