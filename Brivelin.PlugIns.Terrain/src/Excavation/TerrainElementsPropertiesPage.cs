using Brivelin.CyGUI.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PlugIns.Terrain.Resources;
#if CYDESIGNER
#elif CYMAKER
using BrivelinMaker.Resources;
#endif

namespace Brivelin.PlugIns.Terrain.Excavation
{
	public class TerrainElementsPropertiesPage : CyUserDialogPage
	{
		Brivelin.CyVisu.Color4 colorCurrentReference;
		Brivelin.CyVisu.Color4 colorReference;
		Brivelin.CyVisu.Color4 colorMain;

		bool updateTreeView = false;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TreeView treeExcavations;
		private Brivelin.Preview.BrivelinPreview brivelinPreview;
		private System.Windows.Forms.GroupBox grpCurrentVolume;
		private Brivelin.CyGUI.Controls.NumericEditor numCurrentVolume;
		private Brivelin.CyGUI.Controls.NumericEditor numCurrentExcavation;
		private System.Windows.Forms.Label lbVolumeOVerall;
		private System.Windows.Forms.Label lblExcavation;
		private System.Windows.Forms.GroupBox grpProjectVolume;
		private Brivelin.CyGUI.Controls.NumericEditor numProjectExcavation;
		private System.Windows.Forms.Label lblExcavationOverall;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkHideTerrain;
		private Brivelin.CyGUI.Controls.NumericEditor numArea;
		private System.Windows.Forms.Label lblArea;

		public TerrainElementsPropertiesPage() : this(false) { }

		public TerrainElementsPropertiesPage( bool preInitialize )
		{
			if( preInitialize )
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof ( TerrainElementsPropertiesPage ) );
				this.preInitSize = (System.Drawing.Size)( resources.GetObject( "$this.Size" ) );
				this.preInitText = resources.GetString( "$this.Text" );
			}
			else
			{
				InitializeComponent();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) ) { components.Dispose(); }
			base.Dispose( disposing );
		}

		protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e )
		{
			numProjectExcavation.Value = 0;

			ExcavationProperties ep = Data as ExcavationProperties;

			if( ep != null )
			{
				
				if ( ep.Excavations == null )
				{
					ep.CalculateExcavationList();
				}

				List<ExcavationInfo> list = ep.Excavations;

				Brivelin.CyCore.BFoil terrain = null;

				foreach( Brivelin.CyCore.IBaseObject obj in Brivelin.CyCore.Application.ActiveDocument.FoilShell.BaseObjectList )
				{
					Brivelin.CyAEC.Elements.Terrain.BaseTerrain terr = obj as Brivelin.CyAEC.Elements.Terrain.BaseTerrain;
					if( terr != null )
					{
						terrain = terr.Foil;
					}
				}

				if( Brivelin.CyCore.Application.ActiveDocument != null ) { Brivelin.CyAEC.AECManager.GetEnvironment( Brivelin.CyCore.Application.ActiveDocument ); }
				if (terrain != null)
				{
					TreeNode root = new TreeNode(Strings.strTerrain);
					treeExcavations.Nodes.Add(root);
					treeExcavations.SelectedNode = root;

					foreach (ExcavationInfo info in list)
					{
						numProjectExcavation.Value += info.Volume;

						TreeNode childN1 = new TreeNode(info.NameAndVolume);
						childN1.Tag = info;
						root.Nodes.Add(childN1);
					}

					ep.Preview3DElements = brivelinPreview;
					ep.PreviewExcavationSolids();

					colorCurrentReference = new CyVisu.Color4( Color.Red );
					colorReference = new CyVisu.Color4( Color.LightGray );
					colorMain = new CyVisu.Color4( System.Drawing.Color.LightGreen );

					treeExcavations.ExpandAll();
				}
			}

			try
			{
				updateTreeView = true;
				if (treeExcavations.Nodes.Count > 0)
				{
					foreach (TreeNode node in TreeNodeAllChilds(treeExcavations.Nodes[0]))
					{
						node.Checked = true;
					}
				}
			}
			finally { updateTreeView = false; }

			base.OnInitDialogPage( sender, e );
		}

		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			if( updatingDialogData ) { return UpdateDialogDataResult.NoDialogData; }

			updatingDialogData = true;

			if( !( Data is ExcavationProperties ) ) { updatingDialogData = false; return UpdateDialogDataResult.DataTypeError; }

			UpdateDialogDataResult retVal = UpdateDialogDataResult.Success;
			if( updateDialogData ) { retVal = UpdateDialogDataResult.NoDataError; }
			else { retVal = UpdateDialogDataResult.NoEffectNecessary; }
			updatingDialogData = false;
			return retVal;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementsPropertiesPage));
			this.treeExcavations = new System.Windows.Forms.TreeView();
			this.brivelinPreview = new Preview.BrivelinPreview();
			this.grpCurrentVolume = new System.Windows.Forms.GroupBox();
			this.numArea = new CyGUI.Controls.NumericEditor();
			this.lblArea = new System.Windows.Forms.Label();
			this.numCurrentVolume = new CyGUI.Controls.NumericEditor();
			this.numCurrentExcavation = new CyGUI.Controls.NumericEditor();
			this.lbVolumeOVerall = new System.Windows.Forms.Label();
			this.lblExcavation = new System.Windows.Forms.Label();
			this.grpProjectVolume = new System.Windows.Forms.GroupBox();
			this.numProjectExcavation = new CyGUI.Controls.NumericEditor();
			this.lblExcavationOverall = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkHideTerrain = new System.Windows.Forms.CheckBox();
			this.grpCurrentVolume.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCurrentVolume)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCurrentExcavation)).BeginInit();
			this.grpProjectVolume.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numProjectExcavation)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// treeExcavations
			// 
			this.treeExcavations.CheckBoxes = true;
			this.treeExcavations.HideSelection = false;
			resources.ApplyResources(this.treeExcavations, "treeExcavations");
			this.treeExcavations.Name = "treeExcavations";
			this.treeExcavations.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeExcavations_AfterCheck);
			this.treeExcavations.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeExcavations_AfterSelect);
			this.treeExcavations.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeExcavations_NodeMouseClick);
			// 
			// brivelinPreview
			// 
			this.brivelinPreview.AllowBrivelinTransfer = false;
			this.brivelinPreview.AllowDrop = true;
			this.brivelinPreview.BackColor = System.Drawing.Color.LightSteelBlue;
			this.brivelinPreview.BackgroundBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(127)))));
			this.brivelinPreview.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(196)))), ((int)(((byte)(222)))));
			this.brivelinPreview.BackgroundHighColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))));
			this.brivelinPreview.BackgroundLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
			this.brivelinPreview.BackgroundMode = Brivelin.CyVisu.Public.BackgroundMode.Gradient;
			this.brivelinPreview.BackgroundTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))));
			this.brivelinPreview.BackpicURL = "";
			this.brivelinPreview.CurrentObject = null;
			this.brivelinPreview.DisplayMode = Brivelin.CyVisu.Public.DisplayMode.WireFrameAndSmooth;
			resources.ApplyResources(this.brivelinPreview, "brivelinPreview");
			this.brivelinPreview.DrawSnapGhost = true;
			this.brivelinPreview.FixedLineColor = System.Drawing.Color.Black;
			this.brivelinPreview.FixedLines = false;
			this.brivelinPreview.InternalLightsOn = true;
			this.brivelinPreview.MaterialBasePath = "";
			this.brivelinPreview.MeasurementFactor = 1;
			this.brivelinPreview.MeasurementLabel = "m";
			this.brivelinPreview.MeasurementsVisible = true;
			this.brivelinPreview.MenuEnabled = true;
			this.brivelinPreview.Name = "brivelinPreview";
			this.brivelinPreview.ObjectBasePath = "";
			this.brivelinPreview.ObjectsLightsOn = false;
			this.brivelinPreview.ObjectURL = "";
			this.brivelinPreview.Ortho = false;
			this.brivelinPreview.PhiPsiLocked = false;
			this.brivelinPreview.PickRadius = 7.5D;
			this.brivelinPreview.RayAntialias = Brivelin.Preview.AntialiasMode.Window;
			this.brivelinPreview.ShowFaceNormals = false;
			this.brivelinPreview.ShowVertexNormals = false;
			this.brivelinPreview.SnapEditing = false;
			this.brivelinPreview.SnapEnabled = true;
			this.brivelinPreview.SnapPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.brivelinPreview.SnapPointHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.brivelinPreview.SnapPointRadius = 16;
			this.brivelinPreview.SnapPointsVisible = false;
			this.brivelinPreview.SnapPointTransparency = 0.25D;
			this.brivelinPreview.SnapRadius = 0.3D;
			this.brivelinPreview.SnapsOn = ( ( Brivelin.CyVisu.Public.SnapFlags ) ( ( ( ( Brivelin.CyVisu.Public.SnapFlags.SnapToRidges | Brivelin.CyVisu.Public.SnapFlags.SnapToFaces ) | Brivelin.CyVisu.Public.SnapFlags.SnapToLines ) | Brivelin.CyVisu.Public.SnapFlags.SnapToVertices ) ) );
			this.brivelinPreview.TextureBasePath = "";
			this.brivelinPreview.UIEnabled = true;
			this.brivelinPreview.ViewLocked = false;
			this.brivelinPreview.Zoom = 100D;
			// 
			// grpCurrentVolume
			// 
			this.grpCurrentVolume.Controls.Add(this.numArea);
			this.grpCurrentVolume.Controls.Add(this.lblArea);
			this.grpCurrentVolume.Controls.Add(this.numCurrentVolume);
			this.grpCurrentVolume.Controls.Add(this.numCurrentExcavation);
			this.grpCurrentVolume.Controls.Add(this.lbVolumeOVerall);
			this.grpCurrentVolume.Controls.Add(this.lblExcavation);
			resources.ApplyResources(this.grpCurrentVolume, "grpCurrentVolume");
			this.grpCurrentVolume.Name = "grpCurrentVolume";
			this.grpCurrentVolume.TabStop = false;
			// 
			// numArea
			// 
			this.numArea.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numArea, "numArea");
			this.numArea.MaxValue = 10000000000D;
			this.numArea.Name = "numArea";
			this.numArea.Value = 0D;
			this.numArea.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Area;
			// 
			// lblArea
			// 
			resources.ApplyResources(this.lblArea, "lblArea");
			this.lblArea.Name = "lblArea";
			// 
			// numCurrentVolume
			// 
			this.numCurrentVolume.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numCurrentVolume, "numCurrentVolume");
			this.numCurrentVolume.MaxValue = 10000000000D;
			this.numCurrentVolume.Name = "numCurrentVolume";
			this.numCurrentVolume.Value = 0D;
			this.numCurrentVolume.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Volume;
			// 
			// numCurrentExcavation
			// 
			this.numCurrentExcavation.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numCurrentExcavation, "numCurrentExcavation");
			this.numCurrentExcavation.MaxValue = 10000000000D;
			this.numCurrentExcavation.Name = "numCurrentExcavation";
			this.numCurrentExcavation.Value = 0D;
			this.numCurrentExcavation.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Volume;
			// 
			// lbVolumeOVerall
			// 
			resources.ApplyResources(this.lbVolumeOVerall, "lbVolumeOVerall");
			this.lbVolumeOVerall.Name = "lbVolumeOVerall";
			// 
			// lblExcavation
			// 
			resources.ApplyResources(this.lblExcavation, "lblExcavation");
			this.lblExcavation.Name = "lblExcavation";
			// 
			// grpProjectVolume
			// 
			this.grpProjectVolume.Controls.Add(this.numProjectExcavation);
			this.grpProjectVolume.Controls.Add(this.lblExcavationOverall);
			resources.ApplyResources(this.grpProjectVolume, "grpProjectVolume");
			this.grpProjectVolume.Name = "grpProjectVolume";
			this.grpProjectVolume.TabStop = false;
			// 
			// numProjectExcavation
			// 
			this.numProjectExcavation.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numProjectExcavation, "numProjectExcavation");
			this.numProjectExcavation.MaxValue = 10000000000D;
			this.numProjectExcavation.Name = "numProjectExcavation";
			this.numProjectExcavation.Value = 0D;
			this.numProjectExcavation.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Volume;
			// 
			// lblExcavationOverall
			// 
			resources.ApplyResources(this.lblExcavationOverall, "lblExcavationOverall");
			this.lblExcavationOverall.Name = "lblExcavationOverall";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkHideTerrain);
			this.groupBox1.Controls.Add(this.brivelinPreview);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// chkHideTerrain
			// 
			resources.ApplyResources(this.chkHideTerrain, "chkHideTerrain");
			this.chkHideTerrain.Name = "chkHideTerrain";
			this.chkHideTerrain.UseVisualStyleBackColor = true;
			this.chkHideTerrain.CheckedChanged += new System.EventHandler(this.chkHideTerrain_CheckedChanged);
			// 
			// TerrainElementsPropertiesPage
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.grpProjectVolume);
			this.Controls.Add(this.grpCurrentVolume);
			this.Controls.Add(this.treeExcavations);
			this.Name = "TerrainElementsPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpCurrentVolume.ResumeLayout(false);
			this.grpCurrentVolume.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numArea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCurrentVolume)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCurrentExcavation)).EndInit();
			this.grpProjectVolume.ResumeLayout(false);
			this.grpProjectVolume.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numProjectExcavation)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}


		public override void PostInitialize()
		{
			base.PostInitialize();

			InitializeComponent();
		}

		private void treeExcavations_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
		{
			if( !updateTreeView )
			{
				try
				{
					TreeViewSelect( e.Node );
				}
				finally { updateTreeView = false; }
			}
		}

		private void TreeViewSelect( TreeNode parent )
		{
			Check( parent );

			List<TreeNode> nodes = TreeNodeAllChilds( treeExcavations.Nodes[0] );
			foreach( TreeNode node in nodes )
			{
				ExcavationInfo info = node.Tag as ExcavationInfo;
				if( info != null )
				{
					if( info.Node != null )
					{
						info.Node.Material.BaseColor = colorReference;
					}
					info.MainNode.Material.BaseColor = colorReference;
				}
			}

			List<TreeNode> nodes2 = TreeNodeAllChilds( parent );

			numCurrentExcavation.Value = 0;
			numCurrentVolume.Value = 0;
			numArea.Value = 0;
			foreach( TreeNode node in nodes2 )
			{
				ExcavationInfo info = node.Tag as ExcavationInfo;
				if( info != null )
				{
					numCurrentExcavation.Value += info.Volume;
					numCurrentVolume.Value += info.MainSolid.Volume();
					numArea.Value += info.Area;
					if( info.Node != null )
					{
						info.Node.Material.BaseColor = colorCurrentReference;
					}
					info.MainNode.Material.BaseColor = colorMain;
				}
			}

			brivelinPreview.Refresh();
		}

		private List<TreeNode> TreeNodeAllChilds( TreeNode parent )
		{
			List<TreeNode> list = new List<TreeNode>();

			list.Add( parent );

			foreach( TreeNode childNode in parent.Nodes )
			{
				list.Add( childNode );

				foreach( TreeNode childNode1 in childNode.Nodes )
				{
					list.Add( childNode1 );

					foreach( TreeNode childNode2 in childNode1.Nodes )
					{
						list.Add( childNode2 );

						foreach( TreeNode childNode3 in childNode2.Nodes )
						{
							list.Add( childNode3 );


							foreach( TreeNode childNode4 in childNode3.Nodes )
							{
								list.Add( childNode4 );
							}
						}
					}
				}
			}

			return list;
		}

		private void chkHideTerrain_CheckedChanged( object sender, EventArgs e )
		{
			ExcavationProperties ep = Data as ExcavationProperties;
			if( ep != null && ep.terrainNode != null )
			{
				ep.terrainNode.Visible = !chkHideTerrain.Checked;

				brivelinPreview.Refresh();
			}
		}

		#region TreeView Tools

		private void treeExcavations_AfterSelect( object sender, TreeViewEventArgs e )
		{
			updateTreeView = true;
			try
			{
				TreeViewSelect( e.Node );
			}
			finally { updateTreeView = false; }
		}

		private void treeExcavations_AfterCheck( object sender, TreeViewEventArgs e )
		{
		}

		#endregion

		private void Check( TreeNode parent )
		{
			if( updateTreeView )
				return;

			updateTreeView = true;
			try
			{
				foreach( TreeNode node in TreeNodeAllChilds( parent ) )
				{
					node.Checked = parent.Checked;

					ExcavationInfo info = node.Tag as ExcavationInfo;
					if( info != null )
					{
						if( info.Node != null )
						{
							info.Node.Visible = parent.Checked;
						}
						info.MainNode.Visible = parent.Checked;
					}
				}
			}
			finally { updateTreeView = false; }

			brivelinPreview.Refresh();
		}
	}
}
