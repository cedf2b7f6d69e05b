/*
 * Shows quantity options as a check-box tree. The top-level group nodes come from resource names,
 * optional subgroup nodes are built per base object name and type, and each leaf carries its
 * QuantitiesVisibility in Tag. Assigning Visibilities copies the list, rebuilds the nodes and sets
 * the check boxes from the Visible flags. A user's check is pushed down to all children and then
 * up through the parents. The leaf states are then written back into the visibility objects, and
 * VisibilitiesChanged fires only when the list differs from a snapshot taken beforehand.
 * m_bIgnoreEvent stops the Checked changes made by the code itself from re-entering this handling.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// 工程量统计选项的树形控件。
    /// </summary>
    [ToolboxItem(true)]
    public class QuantitiesVisibilityTree : TreeView
    {
        #region QuantitiesVisibilityTree: Constructor

        /// <summary>
        /// 初始化工程量统计选项的树形控件。
        /// </summary>
        public QuantitiesVisibilityTree()
        {
            this.CheckBoxes = true;
            // The order of these Add calls fixes the top-level node positions, elements at 0 and
            // rooms at 1; a visibility's GroupIndex selects among them.
            m_subgroupIndex = m_nodeNames.Add(ResourceHelper.GetString("strGroupNameElements"));
            m_roomNameIndex = m_nodeNames.Add(ResourceHelper.GetString("strGroupNameRooms"));
        }

        #endregion

        #region QuantitiesVisibilityTree: Events

        /// <summary>
        /// 在复选框状态发生变化后产生。
        /// Occurs when the checked-state of an item changed.
        /// </summary>
        [Description("Occurs when the checked-state of an item changed.")]
        [Category("QuantitiesVisibilityTree")]
        public event EventHandler VisibilitiesChanged;

        #endregion

        #region QuantitiesVisibilityTree: Properties

        /// <summary>
        /// 获得或设置可视项目。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public QuantitiesVisibilityCollList Visibilities
        {
            get
            {
                return m_visibilityList;
            }
            set
            {
                if (value == null)
                {
                    Nodes.Clear();
                    return;
                }
                // The tree keeps its own copy, so check-box edits write into that copy rather than
                // into the caller's list.
                m_visibilityList = value.Copy();

                InitNodes();

                CheckNodes();
            }
        }

        #endregion

        #region QuantitiesVisibilityTree: Protected Methods

        /// <summary>
        /// 当 checked 的属性改变时产生。
        /// </summary>
        /// <param name="e">产生事件的节点。</param>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            // Setting Checked in code raises OnAfterCheck again; the flag makes those nested calls
            // return after the base handler.
            if (m_bIgnoreEvent)
                return;

            m_bIgnoreEvent = true;

            // 如果状态改变了，所有子节点也改变。
            CheckChildNodesOf(e.Node.Nodes, e.Node.Checked);

            // 递归检查父节点的状态。
            CheckParentNodes(e.Node.Parent);

            // The flag is cleared before UpdateVisibilities, which runs once for the user's
            // original check.
            m_bIgnoreEvent = false;

            UpdateVisibilities(e);
        }

        /// <summary>
        /// 该方法激发 VisibilitiesChanged 的事件。
        /// </summary>
        /// <param name="e">作用于事件的参数。</param>
        protected virtual void FireVisibilitiesChanged(EventArgs e)
        {
            if (VisibilitiesChanged != null)
            {
                VisibilitiesChanged(this, e);
            }
        }

        #endregion

        #region QuantitiesVisibilityTree: Private Methods

        private void InitNodes()
        {
            Nodes.Clear();

            foreach (string nodeName in m_nodeNames)
            {
                Nodes.Add(nodeName);
            }

            foreach (QuantitiesVisibility visibility in m_visibilityList)
            {
                // A visibility whose GroupIndex is outside the top-level nodes is left out of the
                // tree.
                if (visibility.GroupIndex >= 0 && visibility.GroupIndex < Nodes.Count)
                {
                    // GetSubgroupNode returns null only for an empty BaseObjectName; such a
                    // visibility is attached directly under its group.
                    TreeNode parent = GetSubgroupNode(Nodes[visibility.GroupIndex].Nodes, visibility.BaseObjectName, visibility.BaseObjectType);
                    if (parent != null)
                    {
                        TreeNode node = CreateQVNode(visibility.SubTypeName, visibility);
                        parent.Nodes.Add(node);
                    }
                    else
                    {
                        TreeNode node = CreateQVNode(visibility.SubTypeName, visibility);
                        Nodes[visibility.GroupIndex].Nodes.Add(node);
                    }
                }
            }

            // The constructor always supplies two group names, so this normally expands only the
            // second group.
            if (Nodes.Count > 1)
            {
                Nodes[1].Expand();
            }
            else
            {
                ExpandAll();
            }
        }

        private void CheckNodes()
        {
            m_bIgnoreEvent = true;

            CheckNodeStates(Nodes);

            m_bIgnoreEvent = false;
        }

        /// <summary>
        /// The snapshot is taken before StoreCheckedStatus changes the Visible flags, so the
        /// comparison sees the state from before this check.
        /// </summary>
        private void UpdateVisibilities(TreeViewEventArgs e)
        {
            QuantitiesVisibilityCollList previousList = m_visibilityList.Copy();

            StoreCheckedStatus(Nodes);

            if (!AreVisibilitiesEqual(m_visibilityList, previousList))
            {
                FireVisibilitiesChanged(e);
            }
        }

        private static TreeNode CreateQVNode(string name, QuantitiesVisibility visibility)
        {
            TreeNode node = new TreeNode(name);
            // Tag holds the visibility from m_visibilityList itself, which lets StoreCheckedStatus
            // write check states back through the node.
            node.Name = visibility.VisibilityID;
            node.Tag = visibility;
            return node;
        }

        /// <summary>
        /// Finds the child whose text equals name and whose Tag is the given Type, or creates one.
        /// Subgroup nodes keep a Type in Tag, which is how they differ from leaf nodes.
        /// </summary>
        private static TreeNode GetSubgroupNode(TreeNodeCollection nodes, string name, Type type)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            foreach (TreeNode treeNode in nodes)
            {
                // The is-test runs before the cast, so leaf nodes with a QuantitiesVisibility tag
                // are never cast to Type.
                if (string.Compare(treeNode.Text, name) == 0 && !(treeNode.Tag is QuantitiesVisibility) && (Type)treeNode.Tag == type)
                {
                    return treeNode;
                }
            }
            TreeNode newNode = new TreeNode(name);
            newNode.Name = name;
            newNode.Tag = type;
            nodes.Add(newNode);
            return newNode;
        }

        /// <summary>
        /// Searches depth first and returns true as soon as any descendant is checked.
        /// </summary>
        private static bool DetectChildChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode childNode in nodes)
            {
                if (childNode.Checked)
                    return true;
                if (DetectChildChecked(childNode.Nodes))
                    return true;
            }
            return false;
        }

        private static void CheckChildNodesOf(TreeNodeCollection nodes, bool bChecked)
        {
            foreach (TreeNode childNode in nodes)
            {
                childNode.Checked = bChecked;

                CheckChildNodesOf(childNode.Nodes, bChecked);
            }
        }

        /// <summary>
        /// A parent is checked when any descendant is checked, repeated up to the root. For
        /// example, unchecking the last checked leaf under a subgroup unchecks the subgroup, and
        /// then its group if nothing else in it is checked.
        /// </summary>
        private static void CheckParentNodes(TreeNode node)
        {
            if (node == null)
                return;

            node.Checked = DetectChildChecked(node.Nodes);

            if (node.Parent != null)
            {
                CheckParentNodes(node.Parent);
            }
        }

        /// <summary>
        /// Works bottom-up: children are set first, so a non-leaf node's state reflects its
        /// already-updated descendants.
        /// </summary>
        private static void CheckNodeStates(TreeNodeCollection nodes)
        {
            foreach (TreeNode childNode in nodes)
            {
                CheckNodeStates(childNode.Nodes);

                QuantitiesVisibility visibility = childNode.Tag as QuantitiesVisibility;
                if (visibility != null)
                {
                    childNode.Checked = visibility.Visible;
                }
                else
                {
                    childNode.Checked = DetectChildChecked(childNode.Nodes);
                }
            }
        }

        /// <summary>
        /// Only nodes tagged with a QuantitiesVisibility write their state back; group and subgroup
        /// nodes are skipped.
        /// </summary>
        private static void StoreCheckedStatus(TreeNodeCollection nodes)
        {
            foreach (TreeNode childNode in nodes)
            {
                QuantitiesVisibility visibility = childNode.Tag as QuantitiesVisibility;
                if (visibility != null)
                {
                    visibility.Visible = childNode.Checked;
                }

                StoreCheckedStatus(childNode.Nodes);
            }
        }

        private static bool AreVisibilitiesEqual(QuantitiesVisibilityCollList visibilityList, QuantitiesVisibilityCollList otherList)
        {
            // A null list never counts as equal, so a change event fires in that case.
            if (visibilityList == null || otherList == null)
                return false;
            if (visibilityList.Count != otherList.Count)
                return false;

            for (int i = 0; i < visibilityList.Count; i++)
            {
                // Entries are compared pairwise by index with ==, so the same items in a different
                // order count as different.
                if (!(otherList[i] == visibilityList[i]))
                    return false;
            }

            return true;
        }

        #endregion

        #region QuantitiesVisibilityTree: Private Fields

        bool m_bIgnoreEvent;  // 用于标志是否忽略节点勾选状态改变的事件处理。
        QuantitiesVisibilityCollList m_visibilityList = new QuantitiesVisibilityCollList();
        StringCollection m_nodeNames = new StringCollection();
        /// <summary>
        /// Set by the constructor to the positions of the two group names in m_nodeNames.
        /// </summary>
        int m_subgroupIndex = -1;
        int m_roomNameIndex = -1;

        #endregion
    }
}
