/*
 * Mirrors the scene of a BrivelinPreview in a checkable TreeView and shows the selected objects in
 * a property grid through a SceneDocument. BuildSceneTree walks the top-level objects, and through
 * _GetNodeNames their children, storing each tree node next to its scene node in arrScene. Clicks
 * on the tree fill arrSelSceneStack. _updateSelection maps that stack back to scene nodes, marks
 * them Selected and reports them through SelectionChanged. SetSelection works the other way,
 * highlighting tree nodes for a list chosen elsewhere. Checkboxes drive scene node visibility, and
 * label edits rename the scene or the selected nodes through the document.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Graphics3D;
using Brivelin.Preview;
using ImageExport;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// User control that lists the scene of an BrivelinPreview as a checkable tree and shows the
	/// current selection in a property grid; tree nodes and scene nodes are kept paired in
	/// arrScene.
	/// </summary>
	public class SceneGraphTree : System.Windows.Forms.UserControl, ISupportInitialize
	{
		#region Member Variables
		BrivelinPreview mePreview=null;
		/// <summary>
		/// True between BeginInit and EndInit; while it is set, assigning VisuPreview clears the
		/// tree instead of building it.
		/// </summary>
		bool mbInit = false;
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Suppresses sceneTree_AfterCheck while checkboxes are set by code, so building the tree
		/// or cascading a check to child nodes neither writes Visible back nor recurses.
		/// </summary>
		bool bIgnoreTreeFeedback = false;
		private Panel panelBottom;
		private PropertyGrid propertyObjProps;
        private Splitter splitter;
		private Panel panelTop;
		private ToolTip sceneTreeToolTip;
        /// <summary>
        /// Flat list of pairs: an even index holds a TreeNode and the following odd index holds the
        /// ISceneNode it shows. Lookups in both directions step by two and depend on this layout.
        /// Material tree nodes are not stored here.
        /// </summary>
        ArrayList arrScene = new ArrayList();
        /// <summary>
        /// Scene nodes currently selected. After SetSelection this is the caller's list object
        /// itself, so later Clear and Add calls here change that list.
        /// </summary>
        ISceneNodeList arrSelScene = new SceneNodeList();
        /// <summary>
        /// Tree nodes the user has selected and that are painted LightBlue; _updateSelection
        /// derives arrSelScene from this list.
        /// </summary>
        ArrayList arrSelSceneStack = new ArrayList();
        /// <summary>
        /// Copy of the previous arrSelSceneStack, taken before it changes, so _updateTreeselection
        /// can paint the old highlights white and _updateSelection can deselect their scene nodes.
        /// </summary>
        ArrayList tempTreeNodeStack = new ArrayList();
        ArrayList tempTreeNodeCompare = new ArrayList();
		string sFilename = null; 
		/// <summary>
		/// Gate for sceneTree_AfterSelect: false from construction until the first click or the end
		/// of SetSelection, and false again while SetSelection runs.
		/// </summary>
		bool bReady = false;
		System.Collections.Specialized.StringCollection addedNodes = new System.Collections.Specialized.StringCollection();
		SceneDocument sceneNodePropertiesObserver;
        private TreeView sceneTree;
		/// <summary>
		/// Set by a click and consumed by the next AfterLabelEdit, so at most one label edit is
		/// applied per click.
		/// </summary>
		bool bLabelEdit=false;
		#endregion

		public SceneGraphTree()
		{
			// This call is required by the Windows Form Designer.
			bReady = false;
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
                {
					components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SceneGraphTree));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelBottom = new System.Windows.Forms.Panel();
            this.propertyObjProps = new System.Windows.Forms.PropertyGrid();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelTop = new System.Windows.Forms.Panel();
            this.sceneTree = new System.Windows.Forms.TreeView();
            this.sceneTreeToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Globus16.png");
            this.imageList.Images.SetKeyName(1, "Lights16.png");
            this.imageList.Images.SetKeyName(2, "LightsOff16.png");
            this.imageList.Images.SetKeyName(3, "flat.png");
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.propertyObjProps);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // propertyObjProps
            // 
            resources.ApplyResources(this.propertyObjProps, "propertyObjProps");
            this.propertyObjProps.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyObjProps.Name = "propertyObjProps";
            this.propertyObjProps.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.ObjectPropertyChanged);
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.sceneTree);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // sceneTree
            // 
            this.sceneTree.CheckBoxes = true;
            resources.ApplyResources(this.sceneTree, "sceneTree");
            this.sceneTree.ImageList = this.imageList;
            this.sceneTree.ItemHeight = 16;
            this.sceneTree.Name = "sceneTree";
            this.sceneTreeToolTip.SetToolTip(this.sceneTree, resources.GetString("sceneTree.ToolTip"));
            this.sceneTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnBeforeGraphNameEdit);
            this.sceneTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.sceneTree_AfterCheck);
            this.sceneTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.sceneTree_AfterSelect);
            this.sceneTree.Click += new System.EventHandler(this.sceneTree_Click);
            this.sceneTree.DoubleClick += new System.EventHandler(this.MyDoubleClick);
            this.sceneTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SceneGraphTree_KeyPress);
            // 
            // SceneGraphTree
            // 
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panelBottom);
            this.Name = "SceneGraphTree";
            resources.ApplyResources(this, "$this");
            this.panelBottom.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		#region Events

		public delegate void ObjectChangedEvent(object sender);
		/// <summary>
		/// Raised after a property grid edit, but only while the document reports Silent.
		/// </summary>
		public event ObjectChangedEvent ObjectChanged;
		public delegate void SelectionChangedFunc(ISceneNodeList nodes);
        /// <summary>
        /// Raised by _updateSelection with the resulting arrSelScene.
        /// </summary>
        public event SelectionChangedFunc SelectionChanged;

		#endregion

		#region Scene Graph Tree functions

		public string Filename 
		{
			get {return sFilename;}
			set {sFilename = value;}
		}

		public BrivelinPreview VisuPreview 
		{
			get { return mePreview;	}
			// The tree is built only outside BeginInit/EndInit and only for a non-null preview. In
			// every other case the tree and arrScene are emptied together, so no pairs remain from
			// an earlier preview.
			set 
			{ 
				mePreview = value;
		
				if(!mbInit && value != null)
				{
					BuildSceneTree();
					// The document wraps the preview and file name for the property grid. Its
					// name-change event rebuilds the whole tree, while its change event only
					// refreshes the grid.
					sceneNodePropertiesObserver = new SceneDocument(mePreview,sFilename);
					sceneNodePropertiesObserver.ObjectNameChanged += new SceneDocument.SceneDocumentEventHandler(Preview_SelObjectChanged);
					sceneNodePropertiesObserver.ObjectChanged += new SceneDocument.SceneDocumentEventHandler(Obj_SceneChanged);
					
					// The grid shows the document only when it reports at least one selected
					// object.
					if(sceneNodePropertiesObserver.SelectedObjectsCount>0)
						propertyObjProps.SelectedObject = sceneNodePropertiesObserver;
					else
						propertyObjProps.SelectedObject = null;
				}
				else
				{
					sceneTree.Nodes.Clear();
					this.arrScene.Clear();
				}
			}
		}

        private void Preview_SelObjectChanged(object o)
        {
            BuildSceneTree();
        }

		internal SceneDocument Document
		{
			get{return sceneNodePropertiesObserver;}
			set{sceneNodePropertiesObserver=value;}
		}

		public ISceneNodeList SelectedNodes
		{
			get{return arrSelScene;}
		}

		#endregion

		#region Initiaialize

		public void BeginInit()
		{
			mbInit = true;
		}

		public void EndInit()
		{
			mbInit = false;
		}
		#endregion
		
		#region Helper functions
		/// <summary>
		/// Classifies a node for icon and Tag choice. The checks run geometry, then light, then
		/// group, so a node implementing several of these interfaces is treated as geometry first;
		/// anything else yields ISceneNode.
		/// </summary>
		private System.Type _SelectedNodeType(ISceneNode oNode)
		{
			IGeometryNode oGeoNode = oNode as IGeometryNode;
			ILightNode oLightNode = oNode as ILightNode;
			IGroupNode oGroupNode = oNode as IGroupNode;
			if (oGeoNode != null)
			{
				return typeof(IGeometryNode);
			}
			if (oLightNode != null)
			{
				return typeof(ILightNode);
			}
			if (oGroupNode != null)
			{
				return typeof(IGroupNode);
			}
			return typeof(ISceneNode);
		}

        /// <summary>
        /// Adds tree nodes for the non-null, non-internal children of parent under parentNode,
        /// depth first. It uses the same icon and Tag scheme as BuildSceneTree and appends the same
        /// TreeNode/ISceneNode pairs to arrScene.
        /// </summary>
        private void _GetNodeNames(ISceneNode parent, TreeNode parentNode)
        {
            if (parent == null)
                return;

            for (int i = 0; i < parent.ChildCount; i++)
            {
                ISceneNode child = parent.GetChild(i);
                if (child != null && !child.IsInternal)
                {
                    // An unnamed child gets its index placed in front of the parent's name: child
                    // 2 of a parent named Body shows as "(Sub # 2)Body".
                    string name = parent.Name;
                    if (child.Name == null || child.Name == string.Empty)
                        name = "(Sub # " + i.ToString() + ")" + name;
                    else
                        name = child.Name;

                    TreeNode childNode = parentNode.Nodes.Add(name);
                    // Top-level nodes always start checked, but children mirror their current
                    // Visible flag.
                    childNode.Checked = child.Visible;
                    
                    if (_SelectedNodeType(child) == typeof(ILightNode))
                    {
                        childNode.ImageIndex = 1;
                        childNode.SelectedImageIndex = 1;
                        childNode.Tag = child;
                    }
                    else if (_SelectedNodeType(child) == typeof(IGeometryNode))
                    {
                        childNode.ImageIndex = 3;
                        childNode.SelectedImageIndex = 3;
                        childNode.Tag = child;

                        // A geometry child gets one child tree node for its material, labeled with
                        // the resource prefix plus the material name. Its Tag is the IMaterial,
                        // which is how selection and double-click recognize it.
                        string matName = ResourceHelper.GetString("strMaterial") + child.Material.Name;
                        if (matName == string.Empty)
                            matName = ResourceHelper.GetString("strMaterial") + i.ToString();

                        TreeNode matNode = childNode.Nodes.Add(matName);
                        matNode.Checked = child.Visible;
                        matNode.Tag = child.Material;
                    }
                    else if (_SelectedNodeType(child) == typeof(IGroupNode))
                    {
                        childNode.ImageIndex = 0;
                        childNode.SelectedImageIndex = 0;
                        childNode.Tag = child;
                    }
                    else
                    {
                        // Nodes of other types get no image and no Tag, so checking them changes
                        // no visibility and double-click ignores them. They are still paired in
                        // arrScene.
                        childNode.ImageIndex = -1;
                        childNode.SelectedImageIndex = -1;
                    }

                    arrScene.Add(childNode);
                    arrScene.Add(child);
                    parent.GetChild(i).Selectable = true;

                    addedNodes = new System.Collections.Specialized.StringCollection();
                    _GetNodeNames(child, childNode);
                }
            }
        }

		/// <summary>
		/// Clears the old highlight first and then paints the current one, so a node found in both
		/// lists ends up LightBlue; running the loops the other way round would leave it white.
		/// </summary>
		private void _updateTreeselection()
		{
            foreach(object oOldSel in tempTreeNodeStack)
			{
				((TreeNode)oOldSel).BackColor = Color.White;
			}
			
			foreach(object oSel in arrSelSceneStack)
			{
				((TreeNode)oSel).BackColor = Color.LightBlue;
			}
		}
		#endregion

		#region TreeView Event Handlers

		/// <summary>
		/// Rebuilds arrSelScene from arrSelSceneStack by comparing each stacked tree node's
		/// FullPath with each paired tree node in arrScene, so matching goes by path text, not by
		/// reference. For example, a stacked node at Objects\Cube collects every pair whose tree
		/// node has that path. Matched scene nodes are set Selected after the loop, and
		/// SelectionChanged reports the result.
		/// </summary>
		private void _updateSelection()
		{
			arrSelScene.Clear();
			lock(arrScene)
			{	
				for(int i=0;i<arrScene.Count;i+=2)
				{
                    // Wird kein Ast miteinbezogen, werden alle selektierten Nodetrees deselektiert
                    if(arrSelSceneStack.Count==0)
                    {
                        foreach(object oOldSel in tempTreeNodeStack)
                        {
                            if(((TreeNode)oOldSel).FullPath == ((TreeNode)arrScene[i]).FullPath)
                            {
                                ((ISceneNode)arrScene[i+1]).Selected = false;
                            }
                        }
                    }
					foreach(object sel in arrSelSceneStack)
					{
						ISceneNode node = (ISceneNode)arrScene[i+1];
                        // Every paired scene node is deselected once per stacked entry, so only
                        // the nodes collected here end up Selected. With an empty stack this loop
                        // does not run, and only the previously highlighted nodes are deselected
                        // above.
                        node.Selected = false;
                        if(((TreeNode)sel).FullPath == ((TreeNode)arrScene[i]).FullPath)
						{
							arrSelScene.Add(node);
						}
					}
				}
				mePreview.Redraw();
				
				_updateTreeselection();
				
				foreach(ISceneNode oNode in (ISceneNodeCollection)arrSelScene)
				{
					oNode.Selected=true;
				}
				
				if(SelectionChanged!=null)
					SelectionChanged(arrSelScene);
			}
		}

		private void Obj_SceneChanged(object o)
		{
			propertyObjProps.Refresh();
		}

		/// <summary>
		/// Rebuilds the tree from mePreview.Scene.Objects under a root named Objects, skipping null
		/// and internal objects and recursing into children. mePreview must be set. Each checkbox
		/// set here would raise AfterCheck, so the feedback flag is held for the whole rebuild.
		/// </summary>
		public void BuildSceneTree()
		{
			bIgnoreTreeFeedback=true;
			sceneTree.LabelEdit=true;
			sceneTree.Nodes.Clear();
			// arrScene is cleared together with the tree nodes, so no pair points at a discarded
			// TreeNode.
			arrScene.Clear();
			TreeNode oRootNode = sceneTree.Nodes.Add("Objects");
			oRootNode.Checked=true;

			for(int i=0;i<((ISceneNodeCollection)mePreview.Scene.Objects).Count;i++)
			{
				if(mePreview.Scene.Objects[i]!=null && !mePreview.Scene.Objects[i].IsInternal)
				{
					string name = string.Empty;
		
					TreeNode oNode;
					try 
					{
						if(mePreview.Scene.Objects[i]==null)
						{
							name = "(Empty Object)";
						}
						else
							name = mePreview.Scene.Objects[i].Name;
						// Unnamed objects get their index; for example, the fourth object shows as
						// "(Object # 3)".
						if(name == string.Empty)
						{
							name = "(Object # " +i.ToString()+ ")";
						}
					} 
					catch(Exception e)
					{
						// If reading the name fails, the error is logged and the node is added
						// with whatever name was set so far.
						Logging.Log(this,"BuildSceneTree",e.Message,LoggingType.Error);
					}

					lock(oRootNode.Nodes)
						oNode = oRootNode.Nodes.Add(name);
					oNode.Checked = true;

					// Set Node Image
					if(_SelectedNodeType(mePreview.Scene.Objects[i]) == typeof(ILightNode))
					{
						oNode.ImageIndex = 1;
						oNode.SelectedImageIndex = 1;
						oNode.Tag = mePreview.Scene.Objects[i];
					}
					else if(_SelectedNodeType(mePreview.Scene.Objects[i]) == typeof(IGeometryNode))
					{
						oNode.ImageIndex = 3;
						oNode.SelectedImageIndex = 3;
						oNode.Tag = mePreview.Scene.Objects[i];
						string mat = mePreview.Scene.Objects[i].Material.Name;

						if(mat==string.Empty)
						{
							mat=ResourceHelper.GetString("strMaterial")+i.ToString();
						}
						// This top-level material node carries the IMaterial as its Tag but is not
						// paired in arrScene.
						oNode.Nodes.Add(mat).Tag=mePreview.Scene.Objects[i].Material;
					}
					else if(_SelectedNodeType(mePreview.Scene.Objects[i]) == typeof(IGroupNode))
					{
						oNode.ImageIndex = 0;
						oNode.SelectedImageIndex = 0;
						oNode.Tag = mePreview.Scene.Objects[i];
					}
					else
					{
						oNode.ImageIndex=-1;
						oNode.SelectedImageIndex=-1;
					}
					
					arrScene.Add(oNode);
					arrScene.Add(mePreview.Scene.Objects[i]);
					try
					{
						if(mePreview.Scene.Objects[i]!=null)
							mePreview.Scene.Objects[i].Selectable=true;
					} 
					catch(Exception e)
					{
						Logging.Log(this,"BuildSceneTree",e.Message,LoggingType.Error);
					}
					_GetNodeNames(mePreview.Scene.Objects[i],oNode);
				}
			}
			oRootNode.Expand();
			bIgnoreTreeFeedback=false;
		}

		/// <summary>
		/// Highlights the tree nodes for scene nodes selected elsewhere. For each given node it
		/// scans the odd indices of arrScene for the same reference and takes the TreeNode just
		/// before it; nodes that are not in the tree are skipped. bReady stays false meanwhile, so
		/// AfterSelect ignores tree events during the update.
		/// </summary>
		internal void SetSelection(ISceneNodeList nodes)
		{
			bReady = false;
			arrSelScene=nodes;

            // The old stack is kept so _updateTreeselection can paint the previous highlights
            // white.
            tempTreeNodeStack = (ArrayList)arrSelSceneStack.Clone();
			arrSelSceneStack = new ArrayList();
			if(nodes.Count > 0)
			{
				lock(arrScene)
				{
					for(int i=0;i<nodes.Count;i++)
					{
						for(int j=1;j<arrScene.Count;j+=2)
						{
							if((ISceneNode)arrScene[j]==nodes[i])
							{						
								TreeNode tNode = (TreeNode)arrScene[j-1];
								tNode.EnsureVisible();
								tNode.BackColor = Color.LightBlue;
								arrSelSceneStack.Add(tNode);
								break;
							}
						}
					}
				}
			}
			_updateTreeselection();
			bReady = true;
		}

		internal void SelectNode(ISceneNode node,bool bPicked)
		{
			ISceneNodeList nodes = new SceneNodeList ();
			nodes.Add(node);

			SetSelection(nodes);
		}

		internal void RefreshPropertyGrid()
		{
			propertyObjProps.Refresh();
		}

		/// <summary>
		/// Updates arrSelSceneStack from the clicked node and the modifier keys, then lets
		/// _updateSelection apply it. Shift adds, Ctrl toggles, Shift+Ctrl adds a range, and no
		/// modifier starts over with just the clicked node. A material node stands for its parent
		/// geometry node.
		/// </summary>
		private void sceneTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(!bReady || mePreview==null)
				return;
			tempTreeNodeStack=(ArrayList)arrSelSceneStack.Clone();
			arrSelScene.Clear();
			bool bFound=false;

			// Multiselection with the shift key
			if(Control.ModifierKeys == Keys.Shift && !(sceneTree.SelectedNode.Tag is IMaterial))
			{
				arrSelSceneStack.Add(e.Node);
			}
			// Multiselection with shift and ctrl (several interval points)
			if(Control.ModifierKeys == (Keys.Shift | Keys.Control) && arrSelSceneStack.Count>0)
			{
				// Adds siblings from the index of the first stacked node up to, but not including,
				// the clicked one. For example, a first stacked index of 2 and a clicked index of
				// 5 add siblings 2 to 4, and the clicked node is appended below. If the first
				// index is not below the clicked one, nothing is added here.
				for(int i=((TreeNode)arrSelSceneStack[0]).Index;i<e.Node.Index;i++)
				{
					if(!arrSelSceneStack.Contains(e.Node.Parent.Nodes[i]))
						arrSelSceneStack.Add(e.Node.Parent.Nodes[i]);
				}
			}
			// Multiselection with the ctrl key
			if(Control.ModifierKeys == Keys.Control)
			{
				if(!(sceneTree.SelectedNode.Tag is IMaterial))
				{
					// If the clicked node is already stacked, it is removed, and bFound keeps it
					// from being added back below; this gives the toggle.
					foreach(TreeNode node in arrSelSceneStack)
					{
						if(node == e.Node)
						{
							arrSelSceneStack.Remove(node);
							bFound=true;
							break;
						}
					}
				}
			}
			// If there is no special key pressed, clear the list
			if(Control.ModifierKeys != Keys.Control && Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != (Keys.Shift | Keys.Control))
			{
				// Only exactly Ctrl, Shift or Shift+Ctrl keep the stack; any other combination,
				// such as Alt, resets it.
				arrSelSceneStack.Clear();
			}

			// Anatomic detail, only parent node may be selected
			if(sceneTree.SelectedNode.Tag is IMaterial)
			{
				// The parent geometry node is added only if it is not stacked yet.
				bool exists=false;
				foreach(object o in arrSelSceneStack)
				{
					if((TreeNode)o==e.Node.Parent)
					{
						exists=true;
						break;
					}
				}
				
				if(!exists)
					arrSelSceneStack.Add(sceneTree.SelectedNode.Parent);
			}
			
			// Contains prevents a duplicate entry when Shift has already added the node above.
			if(!bFound && !(sceneTree.SelectedNode.Tag is IMaterial) && !arrSelSceneStack.Contains(e.Node))
			{
				arrSelSceneStack.Add(e.Node);
			}
			
			_updateSelection();
		}

		/// <summary>
		/// Applies a checkbox to the tagged scene node's Visible and copies the check state to the
		/// direct child tree nodes. The flag blocks the children's own AfterCheck events, so
		/// grandchildren keep their check marks and only e.Node's scene node changes visibility.
		/// Nothing happens without a preview or a current object, or while the tree is being built.
		/// </summary>
		private void sceneTree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(mePreview==null)
				return;

			if(bIgnoreTreeFeedback || mePreview.CurrentObject==null)
				return;


			if(e.Node.Tag is ISceneNode)
			{
				bIgnoreTreeFeedback = true;

				((ISceneNode)e.Node.Tag).Visible = e.Node.Checked;
				foreach(object child in e.Node.Nodes)
					((TreeNode)child).Checked = e.Node.Checked;

				mePreview.Redraw();
				bIgnoreTreeFeedback=false;
			}
		}

		/// <summary>
		/// Opens an editor for the selected material or light node; the root node and nodes with
		/// other tags do nothing.
		/// </summary>
		private void MyDoubleClick(object sender, System.EventArgs e)
		{
			if(sceneTree.SelectedNode == null)
				return;
			
			if(sceneTree.SelectedNode.Parent==null)
				return;
			
			//---> Anatomic detail properties
			if(sceneTree.SelectedNode.Tag is IMaterial)
			{
				IMaterial oMat = sceneTree.SelectedNode.Tag as IMaterial;

				// The material is edited through the handler; on OK only the tree label is
				// refreshed from the material's name.
				MaterialHandler prop = new MaterialHandler(oMat);
				CyListDialog dlg = new CyListDialog(DialogCreateFlags.OKButton|DialogCreateFlags.CancelButton|DialogCreateFlags.IconLargeColor|DialogCreateFlags.IsFullDialog|DialogCreateFlags.Sizeable);
				if(dlg.ShowDialog(this,prop)==System.Windows.Forms.DialogResult.OK)
				{
					sceneTree.SelectedNode.Text=oMat.Name;
				}
			}

			//---> Lights selected
			if(sceneTree.SelectedNode.Tag is ILightNode)
			{
				ILightNode lig = sceneTree.SelectedNode.Tag as ILightNode;

				// The dialog works on a copy of the light's values, which are written back only on
				// OK.
				LightSourceProperties prop = new LightSourceProperties();
				prop.CopyValuesFrom(lig);
			
				ISceneNode root = lig.Root;
				// If the light sits inside a larger tree, a clone of its root serves as the
				// preview scene. PreviewIndex is the light's position among the lights extracted
				// from the original root; for example, it is 1 if the light is the second one
				// found.
				if(root!=null&&root!=lig)
				{
					prop.ExternalPreviewNode = root.Clone(false,false);
					prop.PreviewNode = prop.ExternalPreviewNode;
					SceneNodeList list = new SceneNodeList();
					root.ExtractLights(list);
					prop.PreviewIndex = list.IndexOf(lig);
				}

				CyListDialog dlg = new CyListDialog(DialogCreateFlags.OKButton|
					DialogCreateFlags.CancelButton);

				if(dlg.ShowDialog(this,prop) == DialogResult.OK)
				{
					prop.CopyValuesTo(lig);
					// Setting Checked raises AfterCheck, which sets the light's Visible to the
					// same value when a current object exists.
					sceneTree.SelectedNode.Checked = lig.Enabled;
					sceneTree.SelectedNode.Text = lig.Name;
				}

			}
		}

		private void ObjectPropertyChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			propertyObjProps.Refresh();
			// The grid is refreshed on every edit, but ObjectChanged is forwarded only while the
			// document reports Silent.
			if(sceneNodePropertiesObserver.Silent)
			{
				if(ObjectChanged!=null)
					ObjectChanged(sender);
			}
		}

		private void SceneGraphTree_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Ctrl with key character 1, which is what Ctrl+A produces, selects every sibling of
			// the selected node, including itself. The root node has no parent and is excluded.
			if(Control.ModifierKeys == Keys.Control && e.KeyChar==1 && sceneTree.SelectedNode!=null && sceneTree.SelectedNode.Parent!=null)
			{
				arrSelSceneStack.Clear();
				foreach(TreeNode node in sceneTree.SelectedNode.Parent.Nodes)
				{
					arrSelSceneStack.Add(node);
				}
				_updateSelection();
				return;
			}
		}

		private void sceneTree_Click(object sender, System.EventArgs e)
		{
			// A mouse click enables both AfterSelect handling and the next label edit.
			bReady=true;
			bLabelEdit=true;
		}

		/// <summary>
		/// Handles the finished label edit, since it is wired to AfterLabelEdit. Renaming the root
		/// is cancelled, and renaming a top-level object sets the document's scene name. Deeper
		/// renames apply the new label to every currently selected scene node, not only to the
		/// edited one.
		/// </summary>
		private void OnBeforeGraphNameEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Control operation
			if(!bLabelEdit)
				return;
			bLabelEdit=false;

			// Root node
			if(e.Node.Parent==null)
			{
				e.CancelEdit=true;
				return;
			}

			// A direct child of the root node is renamed
			if(e.Node.Parent.Parent==null)
			{
				sceneNodePropertiesObserver.SceneName=e.Label;
				propertyObjProps.Refresh();
				return;
			}

			// The selected nodes will be renamed
			foreach(ISceneNode oNode in (ISceneNodeCollection)arrSelScene)
			{
				sceneNodePropertiesObserver.SetSceneNodeValue(oNode,oNode.Name,e.Label);
			}
		}
		#endregion
	}
}
