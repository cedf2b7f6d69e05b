/*
 * Dialog for choosing one destination foil from a tree built from the active document. The tree
 * holds the document node, its buildings, their stories and each story's foils, plus the
 * document's foil shell, or the terrain foil when there is no shell. Only foil nodes carry
 * checkboxes, and checking one clears every other check and stores its foil in DestinationFoil.
 * Pressing OK is refused with a message while no foil is chosen. Node keys are the document GUID
 * prefixed to the object GUID.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.ViewCategories;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Infragistics.Win.UltraWinTree;
using Brivelin.DalbeNia.Resources;
using Brivelin.CyAEC.Model;
using Brivelin.CyGUI;
using Brivelin.CyAEC;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.DalbeNia.Misc
{
  public class ChangeFoilDialog : CyDialog {
    /// <summary>
    /// Set while treeView_AfterCheck changes check states itself, so that the AfterCheck events
    /// raised by those changes return early.
    /// </summary>
    private bool mIgnoreCheckState;

    private IContainer components;
    private System.Windows.Forms.Label label2;
    private UltraTree treeView;

    /// <summary>
    /// Written only by the AfterCheck handler. It stays null until a foil node is checked.
    /// </summary>
    public BFoil DestinationFoil { get; set; }

    public ChangeFoilDialog() {
      InitializeComponent();
      // The tree is filled after InitializeComponent because it needs treeView to exist.
      BuildFoilPicLayerTree(Application.ActiveDocument);
    }
    
    protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e) {
      if (e.Result != DialogResult.OK)
        return;

      if (DestinationFoil == null) {
        MessageBox.Show(Strings.strNoFoilChosen,
          Strings.strMoveTo, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        // Cancelling the finish keeps the dialog open so the user can still pick a foil.
        e.Cancel = true;
      }
    }

    #region "Manage documents: Foil Hierarchy"

    /// <summary>
    /// Does nothing without a document. If the document has no environment, only the document node
    /// is added.
    /// </summary>
    private void BuildFoilPicLayerTree(Document doc) {
      if (doc == null)
        return;

      // Add document to tree
      UltraTreeNode docNode = treeView.Nodes.Add(doc.DocumentGuid.ToString(), doc.DocumentName);
      docNode.Override.LabelEdit = Infragistics.Win.DefaultableBoolean.True;
      docNode.Tag = doc;

      BEnvironment env = AECManager.GetEnvironment(doc);
      if (env == null)
        return;

      // BeginUpdate and EndUpdate batch all node changes, so the tree is not redrawn for every
      // node.
      treeView.BeginUpdate();

      // Clear out the current nodes that are in the tree:
      docNode.Nodes.Clear();

      // Add nodes representing buildings
      foreach (var building in env.Buildings) {
        AddBuildingNode(docNode, building);
      }

      // Add foil structure to the tree
      if (doc.FoilShell != null)
        AddFoilPicLayerNode(docNode, docNode, doc.FoilShell);
      else // with the new File Format this case will never occur
        AddFoilPicLayerNode(docNode, docNode, env.Terrain.Foil);

      // This expands out the document node so we can see it when the tree is displayed.
      docNode.Expanded = true;

      treeView.EndUpdate(true);
    }

    /// <summary>
    /// An existing node with the same key is replaced at its old position; otherwise the node is
    /// appended. Example key: the document GUID string followed directly by the building GUID
    /// string, with no separator.
    /// </summary>
    private void AddBuildingNode(UltraTreeNode docNode, BBuilding building) {
      string key = building.ObjectGuid.ToString();
      var doc = docNode.Tag as Document;
      // Without a document tag, the key is just the object GUID.
      if (doc != null)
        key = doc.DocumentGuid + key;
      UltraTreeNode newNode;

      int index = docNode.Nodes.IndexOf(key);

      if (index >= 0) {
        docNode.Nodes.RemoveAt(index);
        newNode = docNode.Nodes.Insert(index, key, building.Props.ObjectName);
      }
      else
        newNode = docNode.Nodes.Add(key, building.Props.ObjectName);

      // Building nodes are plain nodes without a checkbox, and their labels can be edited.
      InitNode(newNode, false, ResourceHelper.LoadBitmap(@"Building_16x16.bmp"), building, Infragistics.Win.DefaultableBoolean.True);

      foreach (var story in building.Stories) {
        AddStoryNode(docNode, newNode, story);
      }
      newNode.Expanded = true;
    }

    /// <summary>
    /// Uses the same replace-or-append logic as AddBuildingNode. The storyNode argument receives
    /// the building node that the story goes under.
    /// </summary>
    private void AddStoryNode(UltraTreeNode docNode, UltraTreeNode storyNode, BStory story) {
      string key = story.ObjectGuid.ToString();
      var doc = docNode.Tag as Document;
      if (doc != null)
        key = doc.DocumentGuid + key;

      UltraTreeNode newNode;

      int index = storyNode.Nodes.IndexOf(key);

      if (index >= 0) {
        storyNode.Nodes.RemoveAt(index);
        newNode = storyNode.Nodes.Insert(index, key, story.Props.ObjectName);
      }
      else
        newNode = storyNode.Nodes.Add(key, story.Props.ObjectName);

      InitNode(newNode, false, ResourceHelper.LoadBitmap("Story_16x16.bmp"), story, Infragistics.Win.DefaultableBoolean.True);

      // Each story foil becomes a checkable node, with its sub-foils nested below it.
      foreach (BFoil foil in story.Foils.BaseObjectList) {
        var fo = foil as BFoil;
        if (fo != null)
          AddFoilPicLayerNode(docNode, newNode, fo);
      }
      newNode.Expanded = true;
    }

    /// <summary>
    /// Sets up the tree structure for documents, foils and picture layers
    /// </summary>
    private static void AddFoilPicLayerNode(UltraTreeNode relativeRoot, UltraTreeNode currentRoot, BFoil foil) {
      string key = foil.ObjectGuid.ToString();
      var doc = relativeRoot.Tag as Document;
      if (doc != null)
        key = doc.DocumentGuid + key;

      try {
        // Nodes.Add throws on a duplicate key. Because the recursion is inside the try, the catch
        // drops this foil together with all its sub-foils.
        UltraTreeNode node = currentRoot.Nodes.Add(key, foil.Name);

        InitNode(node, true, ResourceHelper.LoadBitmap(@"imgFoil16"), foil,
          Infragistics.Win.DefaultableBoolean.True);

        // InitNode checks group nodes, so foils are reset to unchecked and nothing is selected at
        // first.
        node.CheckedState = CheckState.Unchecked;

        var f = foil as IRestrictedFoil;
        if (f != null && Application.ActiveView != null) {
          // A restricted foil is disabled unless its allowed types contain the active view
          // manager's runtime type. With no active view, restricted foils stay enabled.
          node.Enabled = f.AllowedViewMans.Contains(Application.ActiveView.ViewMap.ViewMan.GetType());
        }


        // Iterates through all base objectas in that group
        foreach (IBaseObject groupElement in foil.BaseObjectList) {
          var subFoil = groupElement as BFoil;
          if (subFoil != null)
            AddFoilPicLayerNode(relativeRoot, node, subFoil);
        }
      }
          // If the node already exists, then Infragistics will throw an exception... We need to catch this.
      catch {}
    }

    /// <summary>
    /// A nice helper method to do a common setup on a new node.
    /// </summary>
    private static void InitNode(UltraTreeNode newNode, bool isGroup, Image icon, object tag, Infragistics.Win.DefaultableBoolean allowNameEdit) {
      // Only group (foil) nodes get checkboxes, so only foils can be chosen.
      if (isGroup) {
        newNode.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
        newNode.CheckedState = CheckState.Checked;
      }
      newNode.LeftImages.Add(icon);
      newNode.Override.LabelEdit = allowNameEdit;
      newNode.Tag = tag;
    }

    /// <summary>
    /// Enforces a single selection: checking a node clears every check below the first root and
    /// then re-checks this node. Unchecking clears DestinationFoil.
    /// </summary>
    private void treeView_AfterCheck(object sender, NodeEventArgs e) {
      if (mIgnoreCheckState)
        return;

      if (e.TreeNode.CheckedState == CheckState.Checked) {
        mIgnoreCheckState = true;
        // Only the tree under the first root is cleared. This dialog builds just one root, the
        // document node.
        if (treeView.Nodes.Count > 0) SetNodeUnchecked(treeView.Nodes[0]);
        e.TreeNode.CheckedState = CheckState.Checked;

        var foil = e.TreeNode.Tag as BFoil;
        // A non-foil tag leaves DestinationFoil at its previous value.
        if (foil != null) DestinationFoil = foil;
        mIgnoreCheckState = false;
      }
      else
        DestinationFoil = null;
    }

    /// <summary>
    /// Recursively unchecks the node and all its descendants. Each child is unchecked by the loop
    /// and again by its own recursive call.
    /// </summary>
    private void SetNodeUnchecked(UltraTreeNode node) {
      if (node == null)
        return;
      node.CheckedState = CheckState.Unchecked;

      foreach (UltraTreeNode subNode in node.Nodes) {
        subNode.CheckedState = CheckState.Unchecked;
        if (subNode.Nodes.Count > 0)
          SetNodeUnchecked(subNode);
      }
    }
    #endregion

    protected override void Dispose(bool disposing) {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Texts and layout come from the form's resources, and this method also wires treeView's
    /// AfterCheck handler.
    /// </summary>
    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeFoilDialog));
      this.label2 = new System.Windows.Forms.Label();
      this.treeView = new UltraTree();
      ((ISupportInitialize)this.treeView).BeginInit();
      this.SuspendLayout();
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // treeView
      // 
      resources.ApplyResources(this.treeView, "treeView");
      this.treeView.Name = "treeView";
      this.treeView.AfterCheck += new AfterNodeChangedEventHandler(this.treeView_AfterCheck);
      // 
      // ChangeFoilDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.treeView);
      this.Controls.Add(this.label2);
      this.Name = "ChangeFoilDialog";
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.treeView, 0);
      ((ISupportInitialize)this.treeView).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
