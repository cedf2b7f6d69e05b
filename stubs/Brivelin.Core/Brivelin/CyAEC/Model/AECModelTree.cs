// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The buildings and stories of a document as a tree whose nodes can be checked.</summary>
    public class AECModelTree : TreeView
    {
        private Document document;
        private bool filling;

        /// <summary>Raised when the user checked or unchecked a node.</summary>
        public event EventHandler CheckedItemsChanged;

        public Document Document
        {
            get { return document; }
            set
            {
                document = value;
                UpdateTree();
            }
        }

        /// <summary>The checked buildings and stories; setting checks exactly these (null: none).</summary>
        public AECModelNodeList CheckedItems
        {
            get
            {
                var items = new AECModelNodeList();
                Collect(Nodes, items);
                return items;
            }
            set
            {
                filling = true;
                Check(Nodes, value ?? new AECModelNodeList());
                filling = false;
            }
        }

        /// <summary>Builds the tree anew from the document's environment, keeping the checks.</summary>
        public void UpdateTree()
        {
            AECModelNodeList checkedItems = CheckedItems;
            filling = true;
            Nodes.Clear();
            BEnvironment environment = AECManager.GetEnvironment(document);
            if (environment != null)
            {
                foreach (BBuilding building in environment.Buildings)
                {
                    TreeNode buildingNode = Nodes.Add(building.Name);
                    buildingNode.Tag = building;
                    foreach (BStory story in building.Stories)
                    {
                        buildingNode.Nodes.Add(new TreeNode(story.Name) { Tag = story });
                    }
                }
                ExpandAll();
            }
            Check(Nodes, checkedItems);
            filling = false;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (filling)
                return;
            filling = true;
            foreach (TreeNode child in e.Node.Nodes)
                child.Checked = e.Node.Checked;
            filling = false;
            if (CheckedItemsChanged != null)
                CheckedItemsChanged(this, EventArgs.Empty);
        }

        private static void Collect(TreeNodeCollection nodes, AECModelNodeList items)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag is IAECModelNode)
                    items.Add((IAECModelNode)node.Tag);
                Collect(node.Nodes, items);
            }
        }

        private static void Check(TreeNodeCollection nodes, AECModelNodeList items)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = items.Contains(node.Tag as IAECModelNode);
                Check(node.Nodes, items);
            }
        }
    }
}
