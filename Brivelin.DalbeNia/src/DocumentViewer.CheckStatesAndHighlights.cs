/*
 * Keeps a tree of views, foil shells, buildings, stories and their layers in step with the model's
 * current items and the view manager's visibility. Check states record what is shown, and
 * EnableNode calls record what is highlighted. EnsureCurrentItemsShown moves activation away from
 * a current building or story whose node was unchecked, then calls HighlightActiveItems.
 * UpdateCheckStates rewrites check states from form visibility, excluded foils, foil selection and
 * layer visibility. HighlightActiveItems clears every node's highlight, re-applies it for the
 * active document and ends with ViewMan.AdjustVisibility, while the shared flags
 * isPopulatingDocument and isUpdatingVisiblity decide which passes run.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinTree;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Infragistics.Win;
using Brivelin.CyUtil;
using Brivelin.CyCore.ViewCategories;
using System.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;

namespace Brivelin.DalbeNia
{
    public partial class DocumentViewer : UserControl, ISupportInitialize
    {
        /// <summary>
        /// Reads the tree, not the model, to find a current item whose node is unchecked. Example:
        /// buildings A and B, where A is the environment's CurrentBuilding and unchecked and B is
        /// checked. B goes to ActivateBuilding, highlights are rebuilt and the call ends. If A were
        /// checked instead, nothing would happen at building level and only the story pass could
        /// act.
        /// </summary>
        private void EnsureCurrentItemsShown(ViewMan requestedViewMan, UltraTreeNode documentNode)
        {
            // Returns before isPopulatingDocument is touched, so a call during a visibility update
            // neither runs nor uses up the skip described below.
            if (this.isUpdatingVisiblity)
            {
                return;
            }
            // A call made while isPopulatingDocument is already true only resets isPopulatingDocument to false and returns, so two calls
            // in a row do the work once. The first call raises isPopulatingDocument and runs on. Any later exit that
            // does not clear isPopulatingDocument leaves the next call as the one that gets skipped.
            if (!this.isPopulatingDocument)
            {
                this.isPopulatingDocument = true;
            }
            else
            {
                this.isPopulatingDocument = false;
                return;
            }
            // The environment comes from the Document held in the node's Tag. A node with any
            // other tag, or a document with no environment, ends the call.
            Document document = documentNode.Tag as Document;
            if (document == null)
            {
                return;
            }
            BEnvironment environment = AECManager.GetEnvironment(document);
            if (environment == null)
            {
                return;
            }
            // When no ViewMan is passed, the one from Application.ActiveViewMap is used. The other
            // two tree passes use the same fallback.
            ViewMan viewMan = requestedViewMan;
            if (viewMan == null)
            {
                IViewMap activeViewMap = Brivelin.CyCore.Application.ActiveViewMap;
                if (activeViewMap == null)
                {
                    return;
                }
                viewMan = activeViewMap.ViewMan;
            }
            // building is set only when the environment's CurrentBuilding has a node here that is
            // Unchecked. A Checked or Indeterminate current building leaves it null and skips both
            // building loops.
            BBuilding building = null;
            foreach (UltraTreeNode ultraTreeNode in documentNode.Nodes)
            {
                BBuilding nodeBuilding = ultraTreeNode.Tag as BBuilding;
                if (nodeBuilding != null && nodeBuilding == environment.CurrentBuilding && ultraTreeNode.CheckedState == CheckState.Unchecked)
                {
                    building = nodeBuilding;
                    break;
                }
            }
            if (building != null)
            {
                foreach (UltraTreeNode ultraTreeNode in documentNode.Nodes)
                {
                    BBuilding nodeBuilding = ultraTreeNode.Tag as BBuilding;
                    // Anything not Unchecked counts, so an Indeterminate building node also
                    // matches. Only the first such building is passed to ActivateBuilding before the highlights
                    // are rebuilt.
                    if (nodeBuilding != null && nodeBuilding != building && ultraTreeNode.CheckedState != CheckState.Unchecked)
                    {
                        // ActivateBuilding receives the other checked building, not the unchecked
                        // current one. HighlightActiveItems then runs while isPopulatingDocument
                        // is still raised, and the flag is lowered only afterwards.
                        this.ActivateBuilding(nodeBuilding);
                        this.HighlightActiveItems(viewMan, documentNode);
                        this.isPopulatingDocument = false;
                        return;
                    }
                }
                // Reached only when no other building node is checked. The first Checked foil
                // shell at the top level gets EnableNode true and is passed to ChangedCheckFoil
                // with true. With no such shell, control goes on to the story pass with
                // isPopulatingDocument still raised.
                foreach (UltraTreeNode ultraTreeNode in documentNode.Nodes)
                {
                    BFoilShell foilShell = ultraTreeNode.Tag as BFoilShell;
                    if (foilShell != null && ultraTreeNode.CheckedState == CheckState.Checked)
                    {
                        EnableNode(ultraTreeNode, true);
                        this.ChangedCheckFoil(foilShell, viewMan, true);
                        this.isPopulatingDocument = false;
                        return;
                    }
                }
            }
            // Searches every building node, not only the current one, for a story node that is
            // that building's CurrentStory and Unchecked. The break leaves only the inner loop, so
            // when several buildings have such a story, the last one in node order is kept in
            // story and buildingNode.
            BStory story = null;
            UltraTreeNode buildingNode = null;
            foreach (UltraTreeNode ultraTreeNode in documentNode.Nodes)
            {
                BBuilding nodeBuilding = ultraTreeNode.Tag as BBuilding;
                if (nodeBuilding != null)
                {
                    foreach (UltraTreeNode storyNode in ultraTreeNode.Nodes)
                    {
                        BStory nodeStory = storyNode.Tag as BStory;
                        if (nodeStory != null && nodeStory == nodeBuilding.CurrentStory && storyNode.CheckedState == CheckState.Unchecked)
                        {
                            story = nodeStory;
                            buildingNode = ultraTreeNode;
                            break;
                        }
                    }
                }
            }
            // Only stories under the building that holds the unchecked current story are tried,
            // and the first other story not Unchecked goes to ActivateStory with false. Example:
            // stories S1 (current, unchecked) and S2 (checked) in one building give
            // ActivateStory(S2).
            if (story != null)
            {
                foreach (UltraTreeNode storyNode in buildingNode.Nodes)
                {
                    BStory nodeStory = storyNode.Tag as BStory;
                    if (nodeStory != null && nodeStory != story && storyNode.CheckedState != CheckState.Unchecked)
                    {
                        ActivateStory(nodeStory, false);
                        this.HighlightActiveItems(viewMan, documentNode);
                        this.isPopulatingDocument = false;
                        return;
                    }
                }
            }
            // Reached when no switch was made. Clearing the flag lets the next call do its work
            // again.
            this.isPopulatingDocument = false;
        }
        
        /// <summary>
        /// Rewrites check states in three passes over the document node's children: view lists,
        /// then foil shells, then buildings with their stories and layers. Of the activation
        /// methods, only ActivateFoil is called here, and only when a story's current layer is
        /// found hidden.
        /// </summary>
        private void UpdateCheckStates(ViewMan requestedViewMan, UltraTreeNode documentNode)
        {
            // isPopulatingDocument is raised for the whole update and cleared only at the normal end. The early
            // returns below leave it true, which makes the next EnsureCurrentItemsShown call
            // return at once.
            this.isPopulatingDocument = true;
            Document document = documentNode.Tag as Document;
            if (document == null)
            {
                return;
            }
            BEnvironment environment = AECManager.GetEnvironment(document);
            if (environment == null)
            {
                return;
            }
            ViewMan viewMan = requestedViewMan;
            if (viewMan == null)
            {
                IViewMap activeViewMap = Brivelin.CyCore.Application.ActiveViewMap;
                if (activeViewMap == null)
                {
                    return;
                }
                viewMan = activeViewMap.ViewMan;
            }
            // View nodes sit under a top-level node tagged ViewCollList, either inside
            // ViewCategory nodes or directly. Every view node is set Unchecked and then Checked
            // when its form is visible. A category ends Checked when at least one of its views
            // does: with two views of which one has a visible form, the category is Checked.
            foreach (UltraTreeNode ultraTreeNode in documentNode.Nodes)
            {
                if (ultraTreeNode.Tag is ViewCollList)
                {
                    foreach (UltraTreeNode childNode in ultraTreeNode.Nodes)
                    {
                        if (childNode.Tag is ViewCategory)
                        {
                            bool @checked = false;
                            foreach (UltraTreeNode viewNode in childNode.Nodes)
                            {
                                IView view = viewNode.Tag as IView;
                                if (view != null)
                                {
                                    viewNode.CheckedState = CheckState.Unchecked;
                                    if (view.ViewMap.ViewForm.Visible)
                                    {
                                        viewNode.CheckedState = CheckState.Checked;
                                        @checked = true;
                                    }
                                }
                            }
                            childNode.CheckedState = CheckState.Unchecked;
                            if (@checked)
                            {
                                childNode.CheckedState = CheckState.Checked;
                            }
                        }
                        // A child tagged directly with an IView follows the same visible-form rule
                        // as views inside a category.
                        IView childView = childNode.Tag as IView;
                        if (childView != null)
                        {
                            childNode.CheckedState = CheckState.Unchecked;
                            if (childView.ViewMap.ViewForm.Visible)
                            {
                                childNode.CheckedState = CheckState.Checked;
                            }
                        }
                    }
                }
            }
            // This pass only ever turns a shell on. A shell not listed in
            // viewMan.ViewVisibilities.ExcludedFoils is checked, while an already checked shell
            // stays checked even if it is listed. Shells after the one that stops the loop are not
            // looked at.
            bool shellHighlighted = false;
            foreach (UltraTreeNode ultraTreeNode in documentNode.Nodes)
            {
                BFoilShell foilShell = ultraTreeNode.Tag as BFoilShell;
                if (foilShell != null)
                {
                    if (ultraTreeNode.CheckedState == CheckState.Unchecked && !viewMan.ViewVisibilities.ExcludedFoils.Contains(foilShell))
                    {
                        ultraTreeNode.CheckedState = CheckState.Checked;
                    }
                    // A checked foil shell whose fore color equals _selectionForeColor sets shellHighlighted. The loop stops at
                    // the first such shell. While shellHighlighted is true, no building, story or layer below
                    // gets EnableNode(..., true) in the main loop.
                    if (ultraTreeNode.CheckedState == CheckState.Checked && ultraTreeNode.Override.NodeAppearance.ForeColor == DocumentViewer._selectionForeColor)
                    {
                        shellHighlighted = true;
                        break;
                    }
                }
            }
            // anyBuildingChecked records whether any building has selected foils. The current
            // building is the one from GetCurrentBuilding, compared by reference.
            bool anyBuildingChecked = false;
            BBuilding building = GetCurrentBuilding(environment);
            foreach (UltraTreeNode ultraTreeNode in documentNode.Nodes)
            {
                BBuilding nodeBuilding = ultraTreeNode.Tag as BBuilding;
                if (nodeBuilding != null)
                {
                    bool isCurrentBuilding = nodeBuilding == building;
                    bool buildingHasSelectedFoils = this.checkIfFoilsAreSelected(viewMan, nodeBuilding);
                    // A building's check state comes only from checkIfFoilsAreSelected. A checked
                    // building that is not the current one gets no EnableNode call in this pass
                    // and keeps whatever highlight it had. An unchecked building always gets
                    // EnableNode false.
                    ultraTreeNode.CheckedState = CheckState.Unchecked;
                    if (buildingHasSelectedFoils)
                    {
                        anyBuildingChecked = true;
                        ultraTreeNode.CheckedState = CheckState.Checked;
                        if (isCurrentBuilding)
                        {
                            EnableNode(ultraTreeNode, !shellHighlighted);
                        }
                    }
                    else
                    {
                        EnableNode(ultraTreeNode, false);
                    }
                    
                    // GetCurrentStory is called once per building. For other buildings, story
                    // stays the result of that call, so their stories count as current only when
                    // they are that same object.
                    BStory story = GetCurrentStory();
                    if (isCurrentBuilding && story == null)
                    {
                        story = nodeBuilding.CurrentStory;
                    }
                    bool anyStoryChecked = false;
                    foreach (UltraTreeNode storyNode in ultraTreeNode.Nodes)
                    {
                        BStory nodeStory = storyNode.Tag as BStory;
                        if (nodeStory != null)
                        {
                            bool isCurrentStory = nodeStory == story;
                            bool storyHasSelectedFoils = this.checkIfFoilsAreSelected(viewMan, nodeStory);
                            // Under an unchecked building, stories go to DisableNode and keep
                            // their previous check state. Under a checked building, each story is
                            // rechecked from checkIfFoilsAreSelected.
                            if (!buildingHasSelectedFoils)
                            {
                                DisableNode(storyNode);
                            }
                            else
                            {
                                // A story is highlighted only when no flagged foil shell was
                                // found, its building is the current one, and the story is the
                                // chosen one. The chosen story is GetCurrentStory when that is non-null,
                                // otherwise the building's CurrentStory.
                                EnableNode(storyNode, !shellHighlighted && isCurrentBuilding && isCurrentStory);
                                storyNode.CheckedState = CheckState.Unchecked;
                                if (storyHasSelectedFoils)
                                {
                                    anyStoryChecked = true;
                                    storyNode.CheckedState = CheckState.Checked;
                                }
                            }
                            // anyFoilChecked is set only when a layer of a story with selected
                            // foils is visible. currentFoilHidden is set only when the story's
                            // CurrentFoil is found not visible outside a visibility update.
                            bool anyFoilChecked = false;
                            bool currentFoilHidden = false;
                            foreach (UltraTreeNode foilNode in storyNode.Nodes)
                            {
                                BFoil foil = foilNode.Tag as BFoil;
                                if (foil != null)
                                {
                                    // Outside the isUpdatingVisiblity state, a layer that IsFoilVisible reports as not shown is
                                    // unchecked. If that layer is its story's current layer, currentFoilHidden
                                    // is set so the replacement search below runs.
                                    bool isCurrentFoil = foil == nodeStory.CurrentFoil;
                                    bool foilVisible = IsFoilVisible(viewMan, foil);
                                    if (!this.isUpdatingVisiblity && !foilVisible)
                                    {
                                        if (isCurrentFoil)
                                        {
                                            EnableNode(foilNode, false);
                                            currentFoilHidden = true;
                                        }
                                        foilNode.CheckedState = CheckState.Unchecked;
                                    }
                                    // Layers of a story with no selected foils go to DisableNode
                                    // and keep their check state unless the hidden rule above
                                    // cleared it. Otherwise each layer is rechecked from
                                    // IsFoilVisible, so a visible layer ends Checked even in the
                                    // isUpdatingVisiblity state.
                                    if (!storyHasSelectedFoils)
                                    {
                                        DisableNode(foilNode);
                                    }
                                    else
                                    {
                                        // A layer is highlighted only when all of these hold: no
                                        // highlighted foil shell, the current building, the
                                        // current story, the current layer, and the current layer
                                        // was not just hidden.
                                        EnableNode(foilNode, !shellHighlighted && isCurrentBuilding && isCurrentStory && isCurrentFoil && !currentFoilHidden);
                                        foilNode.CheckedState = CheckState.Unchecked;
                                        if (foilVisible)
                                        {
                                            anyFoilChecked = true;
                                            foilNode.CheckedState = CheckState.Checked;
                                        }
                                    }
                                }
                            }
                            // The current layer was turned off above, so the first other layer in
                            // this story that is still checked is passed to ActivateFoil and highlighted.
                            // The continue then skips the fallback below, which would otherwise
                            // highlight the hidden current layer again.
                            if (currentFoilHidden)
                            {
                                foreach (UltraTreeNode foilNode in storyNode.Nodes)
                                {
                                    BFoil foil = foilNode.Tag as BFoil;
                                    if (foil != nodeStory.CurrentFoil && foilNode.CheckedState == CheckState.Checked)
                                    {
                                        this.ActivateFoil(foil);
                                        EnableNode(foilNode, true);
                                        break;
                                    }
                                }
                                continue;
                            }
                            // anyFoilChecked is also false for every story without selected foils.
                            // This fallback can therefore give EnableNode true to the chosen
                            // story's current layer right after its layers went to DisableNode. It
                            // needs isCurrentStory, but not isCurrentBuilding and not a checked
                            // layer.
                            if (!anyFoilChecked)
                            {
                                foreach (UltraTreeNode treeNode in storyNode.Nodes)
                                {
                                    var foil = treeNode.Tag as BFoil;
                                    if (foil != null && isCurrentStory && foil == nodeStory.CurrentFoil)
                                    {
                                        EnableNode(treeNode, true);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // When no story of this building is checked, the story equal to GetCurrentStory is
                    // highlighted and then passed to DisableNode. This happens only for the current
                    // building.
                    if (!anyStoryChecked)
                    {
                        foreach (UltraTreeNode storyNode in ultraTreeNode.Nodes)
                        {
                            BStory nodeStory = storyNode.Tag as BStory;
                            if (nodeStory != null)
                            {
                                if (isCurrentBuilding && nodeStory == GetCurrentStory())
                                {
                                    EnableNode(storyNode, true);
                                    DisableNode(storyNode);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // With no building holding selected foils, each unchecked foil shell gets EnableNode
            // false and checked shells are left alone.
            if (!anyBuildingChecked)
            {
                foreach (UltraTreeNode shellNode in documentNode.Nodes)
                {
                    if (shellNode.Tag is BFoilShell && shellNode.CheckedState == CheckState.Unchecked)
                    {
                        EnableNode(shellNode, false);
                    }
                }
            }
            // Only this normal end lowers the flag.
            this.isPopulatingDocument = false;
        }
        
        /// <summary>
        /// Every node of the subtree gets EnableNode false whatever its tag, so views, shells,
        /// buildings, stories and layers all lose their highlights.
        /// </summary>
        private void ClearHighlights(UltraTreeNode node)
        {
            // A null node means every root in _documentTree. Otherwise children are cleared before the node
            // itself, over the whole subtree.
            if (node == null)
            {
                foreach (UltraTreeNode ultraTreeNode in this._documentTree.Nodes)
                {
                    this.ClearHighlights(ultraTreeNode);
                }
                return;
            }
            foreach (UltraTreeNode ultraTreeNode in node.Nodes)
            {
                this.ClearHighlights(ultraTreeNode);
            }
            EnableNode(node, false);
        }
        /// <summary>
        /// Starts from a fully cleared tree across all documents and highlights only inside the
        /// active document. The returns for an inactive document, a missing environment or no view
        /// manager all end before AdjustVisibility. The foil shell case calls AdjustVisibility and
        /// returns early, skipping the building pass.
        /// </summary>
        private void HighlightActiveItems(ViewMan requestedViewMan, UltraTreeNode documentNode)
        {
            this.ClearHighlights(null);
            Document document = documentNode.Tag as Document;
            if (document == null)
            {
                return;
            }
            // Nodes of every other document stay without highlight, because the clear above
            // covered all roots.
            if (document != Brivelin.CyCore.Application.ActiveDocument)
            {
                return;
            }
            // The document node is highlighted before the environment check, so it stays
            // highlighted even when the method returns just after.
            EnableNode(documentNode, true);
            BEnvironment environment = AECManager.GetEnvironment(document);
            if (environment == null)
            {
                return;
            }
            ViewMan viewMan = requestedViewMan;
            if (viewMan == null)
            {
                IViewMap activeViewMap = Brivelin.CyCore.Application.ActiveViewMap;
                if (activeViewMap == null)
                {
                    return;
                }
                viewMan = activeViewMap.ViewMan;
            }
            // Only the view that is Application.ActiveView gets EnableNode true, and every other
            // view node gets false. Category nodes themselves get no call and stay as
            // ClearHighlights left them.
            UltraTreeNode viewsNode = FindViewsNode(documentNode, document);
            if (viewsNode != null)
            {
                foreach (UltraTreeNode childNode in viewsNode.Nodes)
                {
                    if (childNode.Tag is ViewCategory)
                    {
                        foreach (UltraTreeNode viewNode in childNode.Nodes)
                        {
                            IView view = viewNode.Tag as IView;
                            if (view != null)
                            {
                                if (view == Brivelin.CyCore.Application.ActiveView)
                                {
                                    EnableNode(viewNode, true);
                                }
                                else
                                {
                                    EnableNode(viewNode, false);
                                }
                            }
                        }
                    }
                    IView childView = childNode.Tag as IView;
                    if (childView != null)
                    {
                        if (childView == Brivelin.CyCore.Application.ActiveView)
                        {
                            EnableNode(childNode, true);
                        }
                        else
                        {
                            EnableNode(childNode, false);
                        }
                    }
                }
            }
            // Each shell is compared by reference with the active view map's ActiveFoil. A checked
            // match wins over every building, so only that shell is highlighted and the building,
            // story and layer nodes stay cleared.
            foreach (UltraTreeNode shellNode in documentNode.Nodes)
            {
                BFoilShell foilShell = shellNode.Tag as BFoilShell;
                if (foilShell != null && Brivelin.CyCore.Application.ActiveViewMap.ActiveFoil == foilShell && shellNode.CheckedState == CheckState.Checked)
                {
                    EnableNode(shellNode, true);
                    viewMan.AdjustVisibility();
                    return;
                }
            }
            bool anyBuildingChecked = false;
            BBuilding building = GetCurrentBuilding(environment);
            foreach (UltraTreeNode topNode in documentNode.Nodes)
            {
                BBuilding nodeBuilding = topNode.Tag as BBuilding;
                // Top-level nodes that are not buildings never reach the story and layer logic,
                // because both branches end in continue.
                if (nodeBuilding == null)
                {
                    BFoilShell foilShell = topNode.Tag as BFoilShell;
                    if (foilShell != null && Brivelin.CyCore.Application.ActiveViewMap.ActiveFoil == foilShell && topNode.CheckedState == CheckState.Checked)
                    {
                        EnableNode(topNode, true);
                        continue;
                    }
                    continue;
                }
                else
                {
                    // Only a checked current building is passed to ActivateBuilding and
                    // highlighted. Another checked building gets EnableNode false but still sets
                    // buildingChecked, so its stories and layers take the enabled branch below.
                    // Example: with A current and checked and B checked, the result is
                    // ActivateBuilding(A), A on, B off and anyBuildingChecked true.
                    BStory story = GetCurrentStory();
                    bool buildingChecked = false;
                    bool @checked = topNode.CheckedState == CheckState.Checked;
                    bool isCurrentBuilding = nodeBuilding == building;
                    if (@checked)
                    {
                        if (isCurrentBuilding)
                        {
                            if (story != null)
                            {
                                // When the current building is checked, its CurrentStory is
                                // overwritten with GetCurrentStory when GetCurrentStory is non-null, before ActivateBuilding runs.
                                nodeBuilding.CurrentStory = story;
                            }
                            this.ActivateBuilding(nodeBuilding);
                        }
                        buildingChecked = true;
                        anyBuildingChecked = true;
                        EnableNode(topNode, isCurrentBuilding);
                    }
                    else
                    {
                        EnableNode(topNode, false);
                    }
                    // The chosen story falls back to the building's CurrentStory only for the
                    // current building. Other buildings keep GetCurrentStory, which may be null.
                    if (isCurrentBuilding && story == null)
                    {
                        story = nodeBuilding.CurrentStory;
                    }
                    bool anyStoryChecked = false;
                    foreach (UltraTreeNode storyNode in topNode.Nodes)
                    {
                        BStory nodeStory = storyNode.Tag as BStory;
                        if (nodeStory != null)
                        {
                            bool storyChecked = storyNode.CheckedState == CheckState.Checked;
                            bool isCurrentStory = nodeStory == story;
                            // enableChildren always equals buildingChecked. A story's children are highlighted only
                            // when their building node is checked; otherwise they go to DisableNode.
                            bool enableChildren = buildingChecked;
                            // The EnableNode call here can be overridden. After the layer loop,
                            // every story of a checked building gets EnableNode with
                            // isCurrentStory alone, so a chosen but unchecked story also ends
                            // highlighted.
                            if (buildingChecked)
                            {
                                if (isCurrentBuilding && @checked && isCurrentStory && storyChecked)
                                {
                                    EnableNode(storyNode, true);
                                }
                            }
                            else
                            {
                                enableChildren = false;
                            }
                            if (storyChecked)
                            {
                                anyStoryChecked = true;
                            }
                            bool anyFoilChecked = false;
                            foreach (UltraTreeNode foilNode in storyNode.Nodes)
                            {
                                BFoil foil = foilNode.Tag as BFoil;
                                if (foil != null)
                                {
                                    bool foilChecked = foilNode.CheckedState == CheckState.Checked;
                                    bool isCurrentFoil = foil == nodeStory.CurrentFoil;
                                    // Under a checked building, each layer is first turned off,
                                    // then turned on only when building, story and layer are all
                                    // checked and current. HighlightActiveFoil then searches the
                                    // layer's BFoil children for Application.ActiveFoil. Example:
                                    // a checked current layer inside an unchecked chosen story
                                    // stays off.
                                    if (enableChildren)
                                    {
                                        EnableNode(foilNode, false);
                                        if (isCurrentBuilding && @checked && isCurrentStory && storyChecked && foilChecked && isCurrentFoil)
                                        {
                                            EnableNode(foilNode, true);
                                        }
                                        HighlightActiveFoil(foilNode);
                                    }
                                    else
                                    {
                                        DisableNode(foilNode);
                                    }
                                    if (foilChecked)
                                    {
                                        anyFoilChecked = true;
                                    }
                                }
                            }
                            if (enableChildren)
                            {
                                EnableNode(storyNode, isCurrentStory);
                            }
                            else
                            {
                                DisableNode(storyNode);
                            }
                            // In the isUpdatingVisiblity state, a story whose layers are all unchecked gets the
                            // current layer of the building's current story checked and passed to
                            // ChangedCheckFoil. This runs for each such story node and always targets the
                            // current story, not the story being visited.
                            if (this.isUpdatingVisiblity && !anyFoilChecked)
                            {
                                // FindNode is nested: the inner call finds the node of the
                                // building's CurrentStory under topNode, and the outer call finds
                                // its CurrentFoil under that. anyFoilChecked is reset per story,
                                // so a building with several stories whose layers are all
                                // unchecked repeats this for the same layer.
                                UltraTreeNode currentFoilNode = FindNode(FindNode(topNode, nodeBuilding.CurrentStory), nodeBuilding.CurrentStory.CurrentFoil);
                                EnableNode(currentFoilNode, false);
                                currentFoilNode.CheckedState = CheckState.Checked;
                                EnableNode(currentFoilNode, true);
                                this.ChangedCheckFoil(nodeBuilding.CurrentStory.CurrentFoil, viewMan, true);
                                anyFoilChecked = true;
                            }
                        }
                    }
                    // In the isUpdatingVisiblity state, a building with no checked story gets its current story node
                    // checked. EnableNode is called with false before the check and with true after it.
                    if (this.isUpdatingVisiblity && !anyStoryChecked)
                    {
                        UltraTreeNode currentStoryNode = FindNode(topNode, nodeBuilding.CurrentStory);
                        EnableNode(currentStoryNode, false);
                        currentStoryNode.CheckedState = CheckState.Checked;
                        EnableNode(currentStoryNode, true);
                        anyStoryChecked = true;
                    }
                }
            }
            if (!anyBuildingChecked)
            {
                foreach (UltraTreeNode shellNode in documentNode.Nodes)
                {
                    if (shellNode.Tag is BFoilShell && shellNode.CheckedState == CheckState.Checked)
                    {
                        EnableNode(shellNode, true);
                    }
                }
            }
            // Runs on the ViewMan chosen above, either the one passed in or the active view map's.
            viewMan.AdjustVisibility();
        }
        /// <summary>
        /// Only a direct BFoil child equal to Application.ActiveFoil and this node itself are
        /// turned on. A match found by the recursive call turns on that child's own node but not
        /// this one, because no result is passed back up.
        /// </summary>
        private static void HighlightActiveFoil(UltraTreeNode node)
        {
            bool activeFoilFound = false;
            // activeFoilFound is tested inside the loop, so once a match is found the parent is
            // highlighted again on every later pass. Only BFoil children are searched further;
            // other child nodes stop the descent.
            foreach (UltraTreeNode childNode in node.Nodes)
            {
                BFoil foil = childNode.Tag as BFoil;
                if (foil != null)
                {
                    if (foil == Brivelin.CyCore.Application.ActiveFoil)
                    {
                        DocumentViewer.EnableNode(childNode, true);
                        activeFoilFound = true;
                    }
                    else
                    {
                        DocumentViewer.HighlightActiveFoil(childNode);
                    }
                }
                if (activeFoilFound)
                {
                    DocumentViewer.EnableNode(node, true);
                }
            }
        }

        /// <summary>
        /// The node key joins the document's DocumentGuid with the view's ViewGuid string. The
        /// label joins the document name, Document.docNameViewNameSeperator and the view's name.
        /// When the Tag is not a Document, nothing is added and the method ends with no effect on
        /// the tree.
        /// </summary>
        private void InsertViewNode(UltraTreeNode documentNode, UltraTreeNode parentNode, IView view)
        {
            string text = view.ViewGuid.ToString();
            Document document = documentNode.Tag as Document;
            if (document != null)
            {
                text = document.DocumentGuid + text;
            }
            UltraTreeNode ultraTreeNode = null;
            // ViewFoil may be null. The name and image then come from the view's form, cast to
            // Form for its Text and Icon.
            BView viewFoil = view.ViewMap.ViewFoil;
            try
            {
                if (document != null)
                {
                    ultraTreeNode = parentNode.Nodes.Add(text, document.DocumentName + Document.docNameViewNameSeperator + (viewFoil != null ? viewFoil.ViewName : ((Form)view.ViewMap.ViewForm).Text));
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the label or adding the node is logged as an error.
                // The method then returns before images, style, check state or Tag are set.
                Logging.Log(null, "InsertViewNode", ex, LoggingType.Error);
                return;
            }
            if (ultraTreeNode != null)
            {
                if (viewFoil != null)
                {
                    ultraTreeNode.LeftImages.Add(viewFoil.CreateTreeImage());
                }
                else
                {
                    // The form's icon is drawn into a 16 by 16 bitmap for the node's left image.
                    Bitmap value = new Bitmap(((Form)view.ViewMap.ViewForm).Icon.ToBitmap(), 16, 16);
                    ultraTreeNode.LeftImages.Add(value);
                }
                // The label can be edited and the node uses the standard style. It starts Checked
                // and drops to Unchecked when the view's form is hidden, the same rule
                // UpdateCheckStates applies. The Tag is set last, and the check and highlight
                // passes find the view through it.
                ultraTreeNode.Override.LabelEdit = DefaultableBoolean.True;
                ultraTreeNode.Override.NodeStyle = NodeStyle.Standard;
                ultraTreeNode.CheckedState = CheckState.Checked;
                if (!view.ViewMap.ViewForm.Visible)
                {
                    ultraTreeNode.CheckedState = CheckState.Unchecked;
                }
                ultraTreeNode.Tag = view;
            }
        }
    }
}
