/*
 * Drives the side panel and the checkbox behaviour of the document tree. UpdatePanel hides every
 * toolbar except "Actions", then picks the task set from the type of the active node's Tag; view
 * nodes go to FillRightPanel, which sets toolbar visibility and rebuilds the category items of the
 * "ultraContextView" context menu. The ChangedCheck methods pass a check change down the tree,
 * from building to stories to foils, and each foil ends in SetFoilVisibility. On the way they move
 * the current building, story or foil to a checked sibling, so the current item tends to stay
 * among the visible ones.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.ViewCategories;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore.Collections;
using System.ComponentModel.Design;
using Brivelin.CyMath;
using Appearance = Infragistics.Win.Appearance;

namespace Brivelin.DalbeNia
{
    /// <summary>
    ///  DocumentsViewer in the Control
    /// </summary>
    public partial class DocumentViewer : UserControl, ISupportInitialize
    {
        private void FillRightPanel(UltraTreeNode node)
        {
            //Make the default visible
            _documentToolbarsManager.Toolbars["Default"].DockedColumn = 0;
            _documentToolbarsManager.Toolbars["Default"].Visible = true;
            _documentToolbarsManager.Toolbars["Default"].Tools["SetCurrent"].SharedProps.Visible = true;
            _documentToolbarsManager.Toolbars["Default"].Tools["Properties"].SharedProps.Visible = false;
            _documentToolbarsManager.Toolbars["Default"].Tools["Delete"].SharedProps.Visible = false;

            //Make the Views visible
            Document doc = (node.Tag as IView)?.Document;
            // Every sibling shares node.Parent, so the count is either zero or the full sibling
            // count. The move buttons show only when the parent node has a Tag and holds at least
            // two children: with three views the count is 3 > 1, and with a single view it is 1,
            // so the toolbar is hidden.
            if (node.Parent.Nodes.Cast<UltraTreeNode>().Count(a => a.Parent.Tag != null) > 1)
            {
                // The View toolbar docks beside Default in column 1 of row 0.
                _documentToolbarsManager.Toolbars["View"].DockedColumn = 1;
                _documentToolbarsManager.Toolbars["View"].DockedRow = 0;
                _documentToolbarsManager.Toolbars["View"].Visible = true;
                _documentToolbarsManager.Toolbars["View"].Tools["ViewMoveUp"].SharedProps.Visible = true;
                _documentToolbarsManager.Toolbars["View"].Tools["ViewMoveDown"].SharedProps.Visible = true;
            }
            else
            {
                _documentToolbarsManager.Toolbars["View"].Visible = false;
                _documentToolbarsManager.Toolbars["View"].Tools["ViewMoveUp"].SharedProps.Visible = false;
                _documentToolbarsManager.Toolbars["View"].Tools["ViewMoveDown"].SharedProps.Visible = false;
            }//Make the Views Invisible

            //Categories will only be included in the view panel
            //in the right menu.
            if (doc?.ViewCategories.Count > 0)
            {
                if (_documentToolbarsManager.Tools["ultraContextView"] is PopupMenuTool)
                {
                    PopupMenuTool context = _documentToolbarsManager.Tools["ultraContextView"] as PopupMenuTool;
                    if (context != null)
                    {
                        // RemoveFromCategory is removed on every call and added back only when the
                        // view sits under a ViewCategory node. This keeps the menu item from
                        // carrying over from a previously selected view.
                        int index = _documentToolbarsManager.Tools.IndexOf("RemoveFromCategory");
                        if (index >= 0)
                            _documentToolbarsManager.Tools.RemoveAt(index);
                        if (node.Parent.Tag is ViewCategory)
                        {

                            ToolBase button = new ButtonTool("RemoveFromCategory");

                            button.SharedProps.Caption = Resources.Strings.strRemoveViewFromCategory;
                            Appearance app = new Appearance();
                            app.Image = null;
                            button.SharedProps.AppearancesSmall.Appearance = app;
                            button.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                            _documentToolbarsManager.Tools.Add(button);
                            context.Tools.AddTool(button.Key);
                        }

                        // The MoveToCategory popup is created once and then reused, and only its
                        // children are rebuilt below.
                        if (!context.Tools.Exists("MoveToCategory"))
                        {

                            ToolBase button = new PopupMenuTool("MoveToCategory");

                            button.SharedProps.Caption = Resources.Strings.strMoveTo;
                            Appearance app = new Appearance();
                            app.Image = null;
                            button.SharedProps.AppearancesSmall.Appearance = app;
                            button.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                            _documentToolbarsManager.Tools.Add(button);
                            context.Tools.AddTool(button.Key);
                        }

                        var sub = _documentToolbarsManager.Tools["MoveToCategory"] as PopupMenuTool;
                        if (sub != null)
                        {
                            // The child keys are copied into a list before any tool is removed
                            // from the manager, so the removals do not disturb the sequence being
                            // enumerated.
                            foreach (string item in sub.Tools.Cast<ToolBase>().Select(a => a.Key)
                                .ToList())
                            {
                                {
                                    if (_documentToolbarsManager.Tools.Exists(item))
                                    {
                                        index = _documentToolbarsManager.Tools.IndexOf(item);
                                        if (index >= 0)
                                            _documentToolbarsManager.Tools.RemoveAt(index);
                                    }
                                }
                            }
                            // After the old entries are cleared, each category in the document
                            // gets one button, and its key and caption are both the
                            // ViewCategoryName. Two categories give two buttons under
                            // MoveToCategory.
                            sub.Tools.Clear();
                            foreach (ViewCategory item in doc.ViewCategories)
                            {
                                ToolBase button = new ButtonTool(item.ViewCategoryName);

                                button.SharedProps.Caption = item.ViewCategoryName;
                                Appearance app = new Appearance();
                                app.Image = null;
                                button.SharedProps.AppearancesSmall.Appearance = app;
                                button.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                                _documentToolbarsManager.Tools.Add(button);
                                sub.Tools.AddTool(button.Key);
                            }
                        }
                    }
                }
            }
            else if (_documentToolbarsManager.Tools["ultraContextView"] is PopupMenuTool)
            {
                // With no categories or no document, both category items are removed from the
                // manager, and so are the children of MoveToCategory.
                int index = _documentToolbarsManager.Tools.IndexOf("RemoveFromCategory");
                if (index >= 0)
                    _documentToolbarsManager.Tools.RemoveAt(index);
                index = _documentToolbarsManager.Tools.IndexOf("MoveToCategory");
                if (index >= 0)
                {
                    var sub = _documentToolbarsManager.Tools["MoveToCategory"] as PopupMenuTool;
                    if (sub != null)
                    {
                        foreach (string item in sub.Tools.Cast<ToolBase>().Select(a => a.Key)
                            .ToList())
                        {
                            {
                                if (_documentToolbarsManager.Tools.Exists(item))
                                {
                                    index = _documentToolbarsManager.Tools.IndexOf(item);
                                    if (index >= 0)
                                        _documentToolbarsManager.Tools.RemoveAt(index);
                                }
                            }
                        }
                    }
                    // The index is read again because the child removals above can shift where
                    // MoveToCategory sits in the collection.
                    index = _documentToolbarsManager.Tools.IndexOf("MoveToCategory");
                    _documentToolbarsManager.Tools.RemoveAt(index);
                }
            }
            // The context menu is attached to the tree again after its tools have been edited.
            _documentToolbarsManager.SetContextMenuUltra(_documentTree, "ultraContextView");
        }

        private void UpdatePanel()
        {
            // Every toolbar except Actions starts hidden, so only the handlers below decide what
            // is shown for the active node.
            foreach (UltraToolbar toolbar in _documentToolbarsManager.Toolbars)
            {
                if (toolbar.Key != "Actions")
                    toolbar.Visible = false;
            }

            UltraTreeNode node = _documentTree.ActiveNode;
            // With no active node, only the Actions toolbar stays visible.
            if (node == null)
                return;

            // The checks are separate ifs rather than else-ifs, so a Tag that matches several
            // types runs every matching handler.
            if (node.Tag is Document)
                projectNode_AddTasks();
            // Each handler gets the parent level of the tagged object. A building node passes its
            // environment, a story passes its building, and an apartment passes its building.
            if (node.Tag is BBuilding)
            {
                BEnvironment environment = (node.Tag as BBuilding).Parent as BEnvironment;
                environmentNode_AddTasks(environment);
            }
            if (node.Tag is BStory)
            {
                BBuilding building = (node.Tag as BStory).Parent as BBuilding;
                buildingNode_AddTasks(building);
            }
            if (node.Tag is BApartment)
            {
                BBuilding building = (node.Tag as BApartment).Parent as BBuilding;
                apartmentNode_AddTasks(building);
            }
            if (node.Tag is BFoil)
            {
                // For a foil, the story is taken from the Tag of the parent tree node, not from
                // the foil object. It is null when the foil hangs under a non-story node.
                BStory story = node.Parent.Tag as BStory;
                storyNode_AddTasks(story);
            }
            if (node.Tag is ViewCollList)
                viewCategoriesNode_AddTasks();
            if (node.Tag is ViewCategory)
                viewCategoryNode_AddTasks(node);
            // An ApartmentList node calls the apartment handler with no building.
            if (node.Tag is ApartmentList)
                apartmentNode_AddTasks();
            if (node.Tag is IView)
                FillRightPanel(node);
        }

        private UltraTreeNode FindDocumentNode(Document doc)
        {
            // Only the top-level nodes are searched, and the Tag is compared by reference. The
            // result is null when no root holds the document.
            foreach (UltraTreeNode node in _documentTree.Nodes)
            {
                if (node.Tag == doc)
                    return node;
            }
            return null;
        }

        //Checking and Unchecking have some functionality
        private void ChangedCheckFoil(ViewMan view, UltraTreeNode node, bool newState)
        {
            // Settles which foil, shell or building is current before the foil's visibility is
            // applied. Unchecking moves the current role away from the foil, and checking can take
            // the current role.
            if (node.Tag is BFoil)
            {
                BFoil foil = node.Tag as BFoil;
                BStory parentStory;
                if (!newState)
                {
                    parentStory = node.Parent.Tag as BStory;
                    // Unchecking the story's current foil hands the role to the first checked
                    // sibling. If no sibling is checked, the current foil stays as it is.
                    if (parentStory != null && foil == parentStory.CurrentFoil)
                    {
                        foreach (UltraTreeNode item in node.Parent.Nodes)
                        {
                            if (item.CheckedState == CheckState.Checked)
                            {
                                ActivateFoil(item.Tag as BFoil);
                                break;
                            }
                        }
                    }
                    // For a foil hanging directly under a building, the building node is unchecked
                    // once no other child remains checked. For example, if a building has only
                    // this foil checked, unchecking the foil unchecks the building.
                    if (node.Parent.Tag is BBuilding)
                    {
                        bool isChecked = false;
                        foreach (UltraTreeNode item in node.Parent.Nodes)
                        {
                            if (item != node && item.CheckedState == CheckState.Checked)
                            {
                                isChecked = true;
                            }
                        }
                        if (!isChecked)
                            node.Parent.CheckedState = CheckState.Unchecked;
                    }
                    else if (node.Tag is BFoilShell)
                    {

                        // The fore colour equal to _selectionForeColor marks the shell as current; only then does
                        // the first checked building take over as current, and the highlight moves
                        // from the shell to that building.
                        if (node.Override.NodeAppearance.ForeColor == _selectionForeColor)
                        {
                            // The first checked building among the siblings becomes current. The
                            // shell node is then disabled and the building node enabled.
                            foreach (UltraTreeNode root in node.Parent.Nodes)
                            {
                                BBuilding build = root.Tag as BBuilding;
                                if (build != null && root.CheckedState == CheckState.Checked)
                                {
                                    ActivateBuilding(build);
                                    EnableNode(node, false);
                                    EnableNode(root, true);
                                    break;
                                }
                            }

                        }
                    }
                }
                else
                {
                    // Checking a shell makes it current only when no sibling building is checked,
                    // so a checked building keeps precedence over the shell.
                    if (node.Tag is BFoilShell)
                    {
                        bool isChecked = false;
                        foreach (UltraTreeNode item in node.Parent.Nodes)
                        {

                            if (item.Tag is BBuilding && item.CheckedState == CheckState.Checked)
                            {
                                isChecked = true;
                                break;
                            }
                        }
                        if (!isChecked)
                        {
                            ActivateFoil(node.Tag as BFoilShell);
                            EnableNode(node, true);
                        }

                    }
                    else
                    {
                        // Checking an ordinary foil makes it current only when the story's current
                        // foil is in an unchecked sibling. For example, with foils A (current,
                        // unchecked) and B, checking B activates B. If A is checked, B is only
                        // shown.
                        bool currentFoilHidden = false;
                        parentStory = node.Parent.Tag as BStory;
                        if (parentStory != null)
                        {
                            foreach (UltraTreeNode item in node.Parent.Nodes)
                            {

                                if (item != node)
                                {
                                    BFoil siblingFoil = item.Tag as BFoil;
                                if (siblingFoil != null && siblingFoil == parentStory.CurrentFoil)
                                {
                                        if (item.CheckedState == CheckState.Unchecked)
                                        {
                                            currentFoilHidden = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (currentFoilHidden)
                            ActivateFoil(foil);
                    }
                }

                // Both branches end here, so visibility always follows newState whatever happened
                // to the current foil.
                ChangedCheckFoil(foil, view, newState);
            }
        }

        /// <summary>
        /// Shows or hides the foil in the view manager once the node-based handler has settled the
        /// current building, story and foil.
        /// </summary>
        private void ChangedCheckFoil(BFoil foil, ViewMan view, bool newState)
        {
            SetFoilVisibility(foil, view, newState);
        }

        private void ChangedCheckStory(ViewMan view, UltraTreeNode node, bool newState)
        {
            if (node.Tag is BStory)
            {
                BStory story = node.Tag as BStory;
                if (story == null)
                    return;

                // Without an environment the method returns at once, and no foil under this story
                // changes visibility.
                BEnvironment environment = AECManager.GetEnvironment(story.Document);
                if (environment == null)
                    return;


                if (newState)
                {


                    // Checking a story whose foils are all unchecked checks the node of its
                    // current foil, so at least that foil becomes visible.
                    bool tmpChecked = false;
                    foreach (UltraTreeNode item in node.Nodes)
                    {
                        if (item.CheckedState == CheckState.Checked)
                        {
                            tmpChecked = true;
                            break;
                        }
                    }

                    if (!tmpChecked)
                    {
                        foreach (UltraTreeNode item in node.Nodes)
                        {
                            BFoil foil = item.Tag as BFoil;
                            if (foil != null && foil == story.CurrentFoil)
                            {
                                item.CheckedState = CheckState.Checked;
                                break;
                            }
                        }
                    }

                    // If the current story is another sibling that is unchecked, that sibling's
                    // foil nodes are disabled and this story becomes current.
                    tmpChecked = false;
                    foreach (UltraTreeNode item in node.Parent.Nodes)
                    {

                        if (item != node)
                        {
                            BStory tmpStory = item.Tag as BStory;
                        if (tmpStory != null && tmpStory == GetCurrentStory() && item.CheckedState == CheckState.Unchecked)
                            {
                                tmpChecked = true;
                                foreach (UltraTreeNode c in item.Nodes)
                                {
                                    EnableNode(c, false);
                                }
                                break;
                            }
                        }
                    }

                    if (tmpChecked)
                        ActivateStory(story, false);

                }
                else
                {
                    // This loop includes the story's own node. The building-level handover runs
                    // only when no story node under the building is checked.
                    bool tmpChecked = false;
                    foreach (UltraTreeNode item in node.Parent.Nodes)
                    {
                        if (item.CheckedState == CheckState.Checked)
                        {
                            tmpChecked = true;
                            break;
                        }
                    }

                    if (!tmpChecked)
                    {
                        // When the story's building is the environment's current one, the first
                        // other checked building under the grandparent node takes over. If there
                        // is none, the current building stays.
                        if (story.Building == environment.CurrentBuilding)
                        {
                            BBuilding building = null;
                            foreach (UltraTreeNode item in node.Parent.Parent.Nodes)
                            {
                                BBuilding tmpBuild = item.Tag as BBuilding;
                                if (tmpBuild != null && tmpBuild != story.Building && item.CheckedState == CheckState.Checked)
                                {
                                    building = tmpBuild;
                                    break;
                                }
                            }

                            if (building != null)
                                ActivateBuilding(building);
                        }
                    }

                    // Unchecking the current story hands the role to the first checked sibling
                    // story, if there is one.
                    if (story == GetCurrentStory())
                    {
                        foreach (UltraTreeNode item in node.Parent.Nodes)
                        {
                            if (item.CheckedState == CheckState.Checked)
                            {

                                ActivateStory(item.Tag as BStory, false);
                                break;
                            }
                        }
                    }
                }

                // When the story is checked, each foil follows its own checkbox. When it is
                // unchecked, every foil is hidden and its checkbox is left alone. For example,
                // with foil A checked and B unchecked, checking the story shows A and hides B;
                // unchecking the story hides both, and A's box stays checked for the next check.
                foreach (UltraTreeNode c in node.Nodes)
                {
                    BFoil foil = c.Tag as BFoil;
                    if (foil != null)
                    {
                        if (newState)
                        {
                            ChangedCheckFoil(foil, view, c.CheckedState == CheckState.Checked);
                        }
                        else
                        {
                            ChangedCheckFoil(foil, view, newState);
                        }
                    }
                }

            }
        }

        private void ChangedCheckBuilding(ViewMan view, UltraTreeNode node, bool newState)
        {
            if (node.Tag is BBuilding)
            {
                BBuilding building = node.Tag as BBuilding;
                if (building == null)
                    return;
                // Without an environment the method returns before any story or foil is updated.
                BEnvironment environment = AECManager.GetEnvironment(building.Document);

                if (environment == null)
                    return;


                if (newState)
                {

                    // Checking a building makes it current only when no other building or shell
                    // sibling is already checked, so an earlier checked sibling keeps the current
                    // role.
                    bool tmpChecked = false;
                    foreach (UltraTreeNode item in node.Parent.Nodes)
                    {
                        if (item != node)
                        {
                            if (item.Tag is BBuilding || item.Tag is BFoilShell)
                            {
                                if (item.CheckedState == CheckState.Checked)
                                {
                                    tmpChecked = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!tmpChecked)
                    {
                        this.ActivateBuilding(building);
                    }

                    //If all story is not checked check the current
                    tmpChecked = false;

                    // If none of the building's stories is checked, the node of the building's
                    // current story is checked so that something becomes visible.
                    foreach (UltraTreeNode item in node.Nodes)
                    {
                        if (item.CheckedState == CheckState.Checked)
                        {
                            tmpChecked = true;
                            break;
                        }
                    }

                    if (!tmpChecked)
                    {
                        foreach (UltraTreeNode item in node.Nodes)
                        {
                            BStory story = item.Tag as BStory;
                            if (story != null && story == building.CurrentStory)
                            {
                                item.CheckedState = CheckState.Checked;
                                break;
                            }
                        }
                    }



                }

                // Stories follow the same rule as foils: on check each story uses its own
                // checkbox, and on uncheck each is passed false, which hides all of its foils
                // without touching their boxes.
                foreach (UltraTreeNode c in node.Nodes)
                {
                    BStory story = c.Tag as BStory;
                    if (story != null)
                    {
                        if (newState)
                        {
                            ChangedCheckStory(view, c, c.CheckedState == CheckState.Checked);
                        }
                        else
                        {
                            ChangedCheckStory(view, c, newState);
                        }
                    }
                }
                // After an uncheck, the first checked building sibling becomes current. If there
                // is none, the first checked shell is activated and its node enabled. If neither
                // exists, the current building is left unchanged.
                if (!newState)
                {
                    bool changeChecked = false;
                    foreach (UltraTreeNode item in node.Parent.Nodes)
                    {
                        if (item.CheckedState == CheckState.Checked)
                        {
                            BBuilding otherBuild = item.Tag as BBuilding;
                            if (otherBuild != null)
                            {
                                changeChecked = true;
                                ActivateBuilding(otherBuild);
                                break;
                            }
                        }
                    }

                    if (!changeChecked)
                    {
                        foreach (UltraTreeNode item in node.Parent.Nodes)
                        {
                            BFoilShell foilShell = item.Tag as BFoilShell;
                            if (foilShell != null && item.CheckedState == CheckState.Checked)
                            {
                                this.ActivateFoil(foilShell);
                                EnableNode(item, true);
                                break;
                            }
                        }
                    }
                }

            }
        }
    }
}
