/*
 * Shows an excavation dialog page: a tree of the excavations held by an ExcavationProperties
 * object, grouped by element category under one terrain root, next to a 3D preview and volume
 * totals. OnInitDialogPage builds the tree and sums every excavation it adds into the project
 * total. It then hands the preview control to the properties object and checks every node.
 * Clicking a node recolours the preview and totals that node's subtree. Checking or unchecking a
 * node passes the state to its subtree and shows or hides the matching preview nodes. The colour
 * fields are set during initialisation and read by the click handler, and ignoreCheckEvent keeps
 * check changes made by code from cascading again.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using Brivelin.PlugIns.Terrain.Resources;
using Brivelin.Preview;

namespace Brivelin.PlugIns.Terrain.Excavation
{
    using System.Drawing;
    using System.Windows.Forms;
    using CyAEC.Elements;
    using CyAEC.Elements.Terrain;
    using CyAEC.Model;
    using CyCore;
    using CyGUI.Base;
    using CyGUI.Controls;
    using Application = Brivelin.CyCore.Application;

    public partial class ExcavationPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Material colours for the preview: red marks the excavation solid of a selected entry,
        /// green its main solid, shaded every unselected one. All three are only assigned in
        /// OnInitDialogPage, so the click handler relies on that having run first.
        /// </summary>
        private Color4 red;
        private Color4 shaded;
        private Color4 green;
        /// <summary>
        /// Set while code itself changes node check states, so OnAfterCheckExcavationNode returns
        /// at once instead of cascading again for each node it touches.
        /// </summary>
        private bool ignoreCheckEvent;

        #region Construction

        public ExcavationPropertiesPage() : this(false)
        {
        }

        /// <summary>
        /// With preInitialize set, only the page size and title are read from the resources and no
        /// controls are built. PostInitialize must then be called before the page is used, since it
        /// is what runs InitializeComponent.
        /// </summary>
        public ExcavationPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                var resQuery = new System.Resources.ResourceManager(typeof(ExcavationPropertiesPage));
                preInitSize = (Size)resQuery.GetObject("$this.Size");
                preInitText = resQuery.GetString("$this.Text");
            }
            else
            {
                InitializeComponent();
            }
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // The project total is built up by AddExcavationForObjectTypeTab, which only adds to
            // it, so it must start at zero here.
            numProjectExcavation.Value = 0;

            if (Data is ExcavationProperties properties)
            {
                if (properties.ExcavationData == null)
                {
                    // Excavation data is loaded lazily. The volumes page does the same, so
                    // whichever page initialises first fills it.
                    properties.LoadExcavationData();
                }

                //fill tree
                var list = properties.ExcavationData;


                BFoil foil = null;

                // If the foil shell holds several terrains, the foil of the last one wins.
                foreach (var o in ((BGroup)Application.ActiveDocument.FoilShell).BaseObjectList)
                {
                    if (o is BaseTerrain terrain)
                    {
                        foil = terrain.Foil;
                    }
                }


                if (Application.ActiveDocument != null)
                {
                    AECManager.GetEnvironment(Application.ActiveDocument);
                }

                var blnFoilInProject = false;

                // foil is declared as BFoil, so either case matches any non-null foil. With no
                // terrain found, no tree is built.
                switch (foil)
                {
                    case BDressedFoil _:
                        blnFoilInProject = true;
                        break;
                    case BFoil _:
                        blnFoilInProject = true;
                        break;
                }

                if (blnFoilInProject)
                {
                    var main = new TreeNode(Strings.strTerrain);
                    treeExcavations.Nodes.Add(main);
                    treeExcavations.SelectedNode = main;

                    foreach (var ex in list)
                    {
                        // Excavations are grouped by element type, and BaseFoundation is split
                        // into base plates and other foundations by IsBasePlate. An entry whose
                        // type matches none of these branches gets no node and does not count
                        // toward the project total.
                        if (ex.ExcavationType == typeof(BBuilding))
                        {
                            AddExcavationForObjectTypeTab(main, ex, typeof(BBuilding), ResourceHelper.GetString("strBuildingPlural"));
                        }
                        else if (ex.ExcavationType == typeof(BaseFoundation) && ex.IsBasePlate)
                        {
                            AddExcavationForObjectTypeTab(main, ex, typeof(BaseFoundation), Strings.strBasPlatePlural);
                        }
                        else if (ex.ExcavationType == typeof(BaseFoundation) && !ex.IsBasePlate)
                        {
                            AddExcavationForObjectTypeTab(main, ex, typeof(BaseFoundation), ResourceHelper.GetString("strFoundationPlural"));
                        }
                        else if (ex.ExcavationType == typeof(BaseStripFoundation))
                        {
                            AddExcavationForObjectTypeTab(main, ex, typeof(BaseStripFoundation),
                                ResourceHelper.GetString("strStripFoundationPlural"));
                        }
                        else if (ex.ExcavationType == typeof(BaseSolidSubtraction))
                        {
                            AddExcavationForObjectTypeTab(main, ex, typeof(BaseSolidSubtraction), Strings.strSubstraction);
                        }
                    }
                }

                //create visual part
                properties.Preview3D = brivelinPreview;
                // The preview object is built after the tree, so Node and MainNode on each
                // Excavation are expected to exist before any tree event touches them; without
                // a terrain solid there is nothing to show.
                if (properties.TerrainSolid != null)
                {
                    properties.CreatePreviewObject();
                }

                red = new Color4(Color.Red);
                shaded = new Color4(Color.LightGray);
                green = new Color4(Color.LightGreen);
                treeExcavations.ExpandAll();
            }

            try
            {
                // Setting Checked raises AfterCheck. The flag stops the handler from cascading and
                // toggling preview visibility for every node while all of them start checked, and
                // finally clears it even if a node throws.
                ignoreCheckEvent = true;
                if (treeExcavations.Nodes.Count > 0)
                {
                    foreach (var node in GetAllNodes(treeExcavations.Nodes[0]))
                    {
                        node.Checked = true;
                    }
                }
            }
            finally
            {
                ignoreCheckEvent = false;
            }

            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Adds the leaf node for one excavation under a category node labelled type, reusing the
        /// category node when one already exists. Find searches by Name, which is why a new
        /// category node gets type as its Name. Example: two building excavations of 12.5 and 7.5
        /// end up under one building category node and raise numProjectExcavation by 20.
        /// </summary>
        private void AddExcavationForObjectTypeTab(TreeNode mainNode, ExcavationInfo excavation, Type excavationType, string type)
        {
            var node = new TreeNode(excavation.NameAndVolume);

            // Guards against a caller passing a type that differs from the excavation's own; every
            // caller above passes the matching type.
            if (excavation.ExcavationType != excavationType)
            {
                return;
            }

            TreeNode[] objects = mainNode.Nodes.Find(type, true);
            TreeNode objectNode;
            if (objects.Length > 0)
            {
                objectNode = objects[0];
            }
            else
            {
                objectNode = new TreeNode(type);
                objectNode.Name = type;
                mainNode.Nodes.Add(objectNode);
            }

            // The Tag is how the click and check handlers find the excavation behind a node. Only
            // leaf nodes carry one, so category and root nodes are skipped there.
            node.Tag = excavation;
            objectNode.Nodes.Add(node);
            numProjectExcavation.Value += excavation.Volume;
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // A re-entrant call while an update is running reports Running instead of repeating
            // the check.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Running;
            }

            updatingDialogData = true;

            if (!(Data is ExcavationProperties))
            {
                updatingDialogData = false;

                // Return parameters 'Incompatible' because the dialog page doesn't support 
                // the specific object type 
                return UpdateDialogDataResult.Incompatible;
            }

            // The only outcomes here are ChangeableData when asked to update and True otherwise;
            // this page writes nothing back to Data.
            var return_Renamed = updateDialogData
                ? UpdateDialogDataResult.ChangeableData
                : UpdateDialogDataResult.True;

            updatingDialogData = false;

            return return_Renamed;
        }

        #endregion

        private void OnSelectExcavationNode(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every tagged excavation is reset to shaded first, so only the subtree clicked now
            // stays highlighted.
            foreach (var node in GetAllNodes(treeExcavations.Nodes[0]))
            {
                if (node.Tag is ExcavationInfo excavation)
                {
                    excavation.Node.Material.BaseColor = shaded;
                    excavation.MainNode.Material.BaseColor = shaded;
                }
            }

            // Totals cover the clicked node and its descendants: a leaf shows one excavation, a
            // category node all of its entries, the root everything. Example: a category with
            // excavations of 3 and 5 whose main solids are 10 and 20 shows 8 as excavation and 38
            // as volume, since numCurrentVolume adds each main solid's volume to the excavation
            // volume.
            var children = GetAllNodes(e.Node);
            numCurrentExcavation.Value = 0;
            numCurrentVolume.Value = 0;

            foreach (var node in children)
            {
                if (node.Tag is ExcavationInfo excavation)
                {
                    numCurrentExcavation.Value += excavation.Volume;
                    numCurrentVolume.Value += excavation.Volume + excavation.MainSolid.Volume();

                    excavation.Node.Material.BaseColor = red;
                    excavation.MainNode.Material.BaseColor = green;
                }
            }

            // Redraws the preview so the new material colours appear.
            brivelinPreview.Refresh();
        }

        /// <summary>
        /// Returns the node followed by its descendants in depth-first order, but only down to four
        /// levels below it; deeper nodes are left out. The tree built here reaches two levels below
        /// the root.
        /// </summary>
        private List<TreeNode> GetAllNodes(TreeNode node)
        {
            var all = new List<TreeNode>();

            all.Add(node);

            foreach (TreeNode main in node.Nodes)
            {
                all.Add(main);

                foreach (TreeNode n1 in main.Nodes)
                {
                    all.Add(n1);

                    foreach (TreeNode n2 in n1.Nodes)
                    {
                        all.Add(n2);

                        foreach (TreeNode n3 in n2.Nodes)
                        {
                            all.Add(n3);

                            foreach (TreeNode n4 in n3.Nodes)
                            {
                                all.Add(n4);
                            }
                        }
                    }
                }
            }

            return all;
        }

        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            // When terrainCopy is null, the checkbox has no effect.
            if (Data is ExcavationProperties properties && properties.terrainCopy != null)
            {
                properties.terrainCopy.Visible = !chkHideTerrain.Checked;
                brivelinPreview.Refresh();
            }
        }

        private void OnAfterCheckExcavationNode(object sender, TreeViewEventArgs e)
        {
            if (ignoreCheckEvent)
            {
                return;
            }

            // Setting Checked on each child raises AfterCheck again. Holding the flag for the
            // whole loop makes the outer call the only one that cascades.
            ignoreCheckEvent = true;
            try
            {
                foreach (var node in GetAllNodes(e.Node))
                {
                    node.Checked = e.Node.Checked;
                    if (node.Tag is ExcavationInfo tag)
                    {
                        // Both the excavation solid and its main solid follow the clicked node's
                        // state.
                        tag.Node.Visible = e.Node.Checked;
                        tag.MainNode.Visible = e.Node.Checked;
                    }
                }
            }

            finally
            {
                ignoreCheckEvent = false;
            }

            brivelinPreview.Refresh();
        }
    }
}
