using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AcpImport
{
    /// <summary>
    /// Tree view mirroring an InfoNode hierarchy with check boxes. After each user check, the state
    /// of every tagged node is written into InfoNode.Chosen, and then ProjectInfoChanged is raised.
    /// </summary>
    [ToolboxItem(true)]
    internal class ProjectInfoTree : TreeView
    {
        #region Private and protected members

        private InfoNode projInfo = null;
        private bool updatingCheckBoxes = false;

        #endregion

        #region Events

        // Changed event.
        [Category("AcpInfoTree"), Description("Occurs when the checked-state of an item changed.")]
        public event EventHandler ProjectInfoChanged;

        #endregion

        #region Public methods

        public ProjectInfoTree()
            : base()
        {
            // Enable check boxes by default.
            this.CheckBoxes = true;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InfoNode ProjectInfo
        {
            get
            {
                return this.projInfo;
            }
            set
            {
                if (value == null)
                {
                    Nodes.Clear();
                }
                else
                {
                    this.projInfo = value;
                    // Nodes must exist before their check states can be set from Chosen.
                    BuildNodesFromProject();
                    CorrectCheckBoxes();
                }
            }
        }

        #endregion

        #region Overrides

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            // Avoid reentrancy.
            if (this.updatingCheckBoxes) return;
            // Setting Checked on children and parents below raises AfterCheck again. The flag
            // makes those nested calls return right after the base call, so only the outer user
            // action propagates and raises the event.
            this.updatingCheckBoxes = true;

            // Check/Uncheck all child nodes.
            AdjustCheckedNodesDown(e.Node.Nodes, e.Node.Checked);

            // Check/Uncheck all parent nodes.
            AdjustCheckedNodesUp(e.Node.Parent);

            this.updatingCheckBoxes = false;

            // Runs once per user check, after the flag is cleared and the subtree and ancestor
            // chain are settled, so Chosen is written from the final states.
            AcpInfoTree_ProjectInfoChanged(e);
        }
        protected virtual void FireProjectInfoChanged(EventArgs e)
        {
            if (ProjectInfoChanged != null)
            {
                ProjectInfoChanged(this, e);
            }
        }

        /// <summary>
        /// Builds the tree nodes.
        /// </summary>
        private void BuildNodesFromProject()
        {
            // Update GUI.
            this.Nodes.Clear();
            BuildNodesFromProject(projInfo, Nodes);

            // Set first two nodes expanded.
            if (Nodes.Count > 0)
            {
                Nodes[0].Expand();
                if (Nodes[0].FirstNode != null)
                {
                    Nodes[0].FirstNode.Expand();
                }
            }
        }

        /// <summary>
        /// Corrects checkboxes.
        /// </summary>
        private void CorrectCheckBoxes()
        {
            // The flag keeps these programmatic changes from propagating and from writing back
            // into Chosen.
            updatingCheckBoxes = true;
            CorrectCheckBoxes(Nodes);
            updatingCheckBoxes = false;
        }

        /// <summary>
        /// Takes the check states over into the project nodes and fires the changed event.
        /// </summary>
        private void AcpInfoTree_ProjectInfoChanged(TreeViewEventArgs e)
        {
            AcpInfoFlattener(Nodes);

            FireProjectInfoChanged(e);
        }

        #endregion

        #region Static helper functions

        private static void AdjustCheckedNodesDown(TreeNodeCollection childNodes, bool bChecked)
        {
            foreach (TreeNode childNode in childNodes)
            {
                childNode.Checked = bChecked;

                AdjustCheckedNodesDown(childNode.Nodes, bChecked);
            }
        }

        /// <summary>
        /// Updates the check box of the parent node and of all its parents.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        private static void AdjustCheckedNodesUp(TreeNode parentNode)
        {
            if (parentNode == null)
                return;

            // A parent is checked exactly when some descendant is checked. For example, unchecking
            // the last checked child also unchecks the parent, and in turn any ancestor left
            // without checked descendants.
            parentNode.Checked = CheckForAnyCheckedNode(parentNode.Nodes);
            if (parentNode.Parent != null)
            {
                AdjustCheckedNodesUp(parentNode.Parent);
            }
        }

        private static bool CheckForAnyCheckedNode(TreeNodeCollection childNodes)
        {
            foreach (TreeNode childNode in childNodes)
            {
                // Found one.
                if (childNode.Checked)
                    return true;

                // Check all child nodes.
                if (CheckForAnyCheckedNode(childNode.Nodes))
                    return true;
            }

            // Not found.
            return false;
        }

        /// <summary>
        /// Builds the tree node structure from the project structure.
        /// This function is recrusive.
        /// </summary>
        /// <param name="iProjInfo">Project structure.</param>
        /// <param name="tvncCollection">TreeViewNodeCollection instance to add to.</param>
        private static void BuildNodesFromProject(InfoNode iProjInfo, TreeNodeCollection tvncCollection)
        {
            if (iProjInfo == null)
                return;

            // Each tree node keeps its InfoNode in Tag, and the flattener relies on this to write
            // back check states. The root InfoNode becomes the single top-level node.
            TreeNode tvn = new TreeNode(iProjInfo.Name);
            tvn.Tag = iProjInfo;
            tvncCollection.Add(tvn);
            if (iProjInfo.Children != null)
            {
                foreach (InfoNode childNodeInfo in iProjInfo.Children)
                {
                    BuildNodesFromProject(childNodeInfo, tvn.Nodes);
                }
            }
        }

        /// <summary>
        /// Sets the check boxes from the chosen state of the project nodes.
        /// Nodes without project node are checked if any child node is checked.
        /// </summary>
        private static void CorrectCheckBoxes(TreeNodeCollection tvnCol)
        {
            foreach (TreeNode tvn in tvnCol)
            {
                InfoNode pin = tvn.Tag as InfoNode;
                if (pin != null)
                {
                    tvn.Checked = pin.Chosen;
                }
                else
                {
                    tvn.Checked = CheckForAnyCheckedNode(tvn.Nodes);
                }

                CorrectCheckBoxes(tvn.Nodes);
            }
        }

        private static void AcpInfoFlattener(TreeNodeCollection tvnCol)
        {
            foreach (TreeNode tvn in tvnCol)
            {
                InfoNode pin = tvn.Tag as InfoNode;
                if (pin != null)
                {
                    // Every tagged node is written, not only the one the user changed.
                    pin.Chosen = tvn.Checked;
                }

                AcpInfoFlattener(tvn.Nodes);
            }
        }

        #endregion
    }
}
