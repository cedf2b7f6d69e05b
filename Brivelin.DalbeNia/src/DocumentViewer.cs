/*
 * Keeps a tree of open documents and their contents (views, view categories, buildings, stories,
 * foils, apartments) in step with the application's document manager. It also turns toolbar
 * clicks, label edits and check-box changes in that tree into changes on the model. The
 * constructor subscribes to document-manager events. LoadDocument and CreateDocument attach
 * Document_DocumentBaseObjectModified to each document, and CloseDocument detaches it. Boolean
 * flags shared between the handlers (bChanging, bEventChange, bActiveChange, bFoilChange,
 * bVisFoilChange, isPopulatingDocument) suppress refreshes while either the control or the model
 * is changing the other. Most refreshes go through UpdateDocumentNode, Populate and
 * ReloadDocuments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.ViewCategories;
using Brivelin.DalbeNia.Resources;
using Brivelin.CyUtil.Collections;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Application=Brivelin.CyCore.Application;

namespace Brivelin.DalbeNia
{
    /// <summary>UserControl for viewing the hierarchy of Documents, ViewCategories, and Views.</summary>
    [ToolboxItem(true)]
    public partial class DocumentViewer : UserControl, ISupportInitialize
    {
        /// <summary>
        /// Designer container; Dispose releases it when disposing is true.
        /// </summary>
        private IContainer components;
        private UltraTree _documentTree;
        /// <summary>
        /// Backing field for ToolbarFlags; the setter is its only writer here.
        /// </summary>
        private ViewerToolbarFlags toolbarFlags;
        private UltraToolbarsManager _documentToolbarsManager;
        /// <summary>
        /// Set by OnDocumentLoading and cleared by LoadDocument or CreateDocument. While it is set,
        /// OnActiveDocumentChanged returns at once, and the view and foil change handlers skip
        /// their refreshes.
        /// </summary>
        private bool bChanging;
        private UltraToolbarsDockArea catalogToolbarsDockAreaLeft;
        private UltraToolbarsDockArea catalogToolbarsDockAreaRight;
        private UltraToolbarsDockArea catalogToolbarsDockAreaBottom;
        private UltraToolbarsDockArea catalogToolbarsDockAreaTop;
        /// <summary>
        /// Set by OnActiveDocumentChanged after it has added or refreshed the document node. The
        /// next OnActiveViewChanged sees it, skips a second refresh and clears it.
        /// OnActiveViewFoilChanged also returns while it is set.
        /// </summary>
        private bool bActiveChange;
        /// <summary>
        /// Set by CreateDocument and cleared by CreateView. In that window, model modifications are
        /// ignored, OnActiveDocumentChanged always calls AddDocument, and the active view and foil
        /// handlers skip work.
        /// </summary>
        private bool bEventChange;
        /// <summary>
        /// Raised while this control itself changes foils, stories or check states.
        /// OnActiveViewFoilChanged, DocTree_AfterSelect and DocTree_BeforeCheck then ignore the
        /// events that those changes raise.
        /// </summary>
        private bool bFoilChange;
        /// <summary>
        /// Raised around visibility changes made from the tree, so that OnViewVisibilityChanged and
        /// DocTree_BeforeCheck ignore the resulting notifications instead of feeding them back into
        /// the tree.
        /// </summary>
        private bool bVisFoilChange;
        private bool isUpdatingVisiblity;
        private bool isPopulatingDocument;
        private bool _skip;
        private bool _isCheck;
        /// <summary>
        /// Custom tasks mapped to their toolbar buttons. Each button's Tag is read as the owning
        /// document's Guid string. CloseDocument removes the entries for the closing document, and
        /// the default branch of OnDocToolbarTool runs the task whose button Guid matches the
        /// clicked key.
        /// </summary>
        private readonly Dictionary<CustomTask, ButtonTool> mapDocCustomTask2TBEntry = new Dictionary<CustomTask, ButtonTool>();

        #region Construction and Destruction
        /// <summary>Constructor.</summary>
        public DocumentViewer()
        {
            // Creates the tree and toolbar first, because the handlers subscribed below use
            // _documentTree and _documentToolbarsManager as soon as any event arrives.
            InitializeComponent();
            // The handlers subscribed here are the only route by which document, view and foil
            // changes reach the tree. DocumentLoading and DocumentLoaded bracket the bChanging
            // window.
            Application.DocManager.DocumentLoading += OnDocumentLoading;
            Application.DocManager.DocumentLoaded += LoadDocument;
            Application.DocManager.DocumentCreated += CreateDocument;
            Application.DocManager.DocumentClosed += CloseDocument;
            Application.DocManager.DocumentWritten += SaveDocument;
            Application.DocManager.ViewCreated += CreateView;
            Application.DocManager.ActiveDocumentChanged += OnActiveDocumentChanged;
            Application.DocManager.ActiveViewChanged += OnActiveViewChanged;
            Application.DocManager.ActiveViewFoilChanged += OnActiveViewFoilChanged;
            Application.DocManager.ViewClosed += OnViewClosed;
            Application.DocManager.ViewVisibilityChanged += OnViewVisibilityChanged;
        }

        /// <summary>Dispose managed resources.</summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional call covers a designer that created no components
                // container.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Indicating which toolbar items should not be visible.
        /// </summary>
        [Description("Indicating which toolbar items should not be visible.")]
        [DefaultValue(ViewerToolbarFlags.None)]
        [Category("DocumentViewer")]
        public ViewerToolbarFlags ToolbarFlags
        {
            get { return toolbarFlags; }
            set
            {
                // Assigning the current value is a no-op; otherwise only the field changes, and no
                // refresh happens here.
                if (toolbarFlags == value) return;
                toolbarFlags = value;
            }
        }
        #endregion

        #region ISupportInitialize Members
        /// <summary>Part of SupportInitializer implementation.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Part of SupportInitializer implementation.</summary>
        public void EndInit()
        {
        }
        #endregion

        #region Document Events
        /// <summary>
        /// Mirrors model changes in a document into the tree and, for replacements, into the model
        /// itself. The dispatch depends on args.Description and the sender's type. Nothing happens
        /// while bEventChange is set, that is, between CreateDocument and CreateView.
        /// </summary>
        private void Document_DocumentBaseObjectModified(Document document, BaseObjectEventArgs args)
        {
            if (!bEventChange)
            {
                // Additions refresh the node only for buildings, stories and subclasses of BFoil.
                // IsSubclassOf is false for an instance whose type is exactly BFoil, so such an
                // object does not trigger a refresh.
                if (args.Description == BaseObjectEventDescription.Add)
                {                    
                    if ( args.Sender is BBuilding || args.Sender is BStory || args.Sender.GetType().IsSubclassOf(typeof(BFoil)))
                    {
                        UpdateDocumentNode(document);                        
                    }
                }
                else if (args.Description == BaseObjectEventDescription.Set)
                {
                    // Same type filter as for additions. Here bFoilChange is held while views are
                    // switched, so the ActiveViewFoilChanged events raised below do not re-enter
                    // the tree handlers.
                    if (args.Sender is BBuilding || args.Sender is BStory || args.Sender.GetType().IsSubclassOf(typeof(BFoil)))
                    {
                        bFoilChange = true;
                        // Only a foil sender changes model state. For a building or story,
                        // fNewFoil is null and the node is simply refreshed.
                        BFoil fNewFoil = args.Sender as BFoil;
                        if( fNewFoil != null )
                        {
                            // The foil's story becomes its building's current story before every
                            // view of the foil's document is pointed at the foil, so that
                            // building, story and active foil agree.
                            BStory fStory = AECManager.GetStoryFromFoil(fNewFoil.Document, fNewFoil);
                            if (fStory != null)
                            {
                                BBuilding fBld = fStory.Parent as BBuilding;
                                if (fBld != null)
                                    fBld.CurrentStory = fStory;
                            }
                            foreach (IView view in fNewFoil.Document.Views)
                            {
                                view.ViewMap.ActiveFoil = fNewFoil;
                            }
                        }
                        UpdateDocumentNode(document);
                        bFoilChange = false;
                    }
                }
                else if (args.Description == BaseObjectEventDescription.Delete)
                {
                    // A deleted view needs both a node refresh and a full Populate so that its
                    // entry disappears from the tree.
                    if (args.Sender is BView)
                    {
                        UpdateDocumentNode(document);
                        Populate(document);
                    }
                    else if ((args.Sender is BFoil))
                    {
                        // Need to remove old foil from current story's foil list
                        // and add new foil to current story.
                        var oldFoil = args.Sender as BFoil;
                        var newFoil = args.Data as BFoil;
                        // args.Data carries the replacement foil. When it is not a BFoil, the
                        // model is left untouched and only the tree is refreshed and repopulated.
                        if (newFoil != null)
                        {
                            // The story is looked up from the old foil while that foil still
                            // belongs to it.
                            var story = AECManager.GetStoryFromFoil(document, oldFoil);
                            if (story != null)
                            {
                                story.RemoveFoil(oldFoil, true, Document.UndoMode.None);	// Remove from batch.
                                story.AddFoil(newFoil);
                            }
                            foreach (IView view in document.Views)
                            {
                                view.ViewMap.ActiveFoil = newFoil;
                            }
                        }
                        UpdateDocumentNode(document);
                        Populate(document);
                    }
                    else if (args.Sender is BStory)
                    {
                        // For a story, Delete means replacement: args.Data holds the new story,
                        // and nothing happens when it is missing.
                        BStory oldStory = (BStory)args.Sender;
                        BStory newStory = args.Data as BStory;
                        if (newStory != null)
                        {
                            bFoilChange = true;
                            BBuilding fBldg = oldStory.Building;
                            if (fBldg != null)
                            {
                                fBldg.RemoveStory(oldStory, true, false);
                                // The new story takes over the old story's ReInsertIndex before
                                // AddStory is called.
                                newStory.ReInsertIndex = oldStory.ReInsertIndex;
                                fBldg.AddStory(newStory);
                                BEnvironment env = fBldg.Parent as BEnvironment;
                                if (env != null && env.Terrain.TerrainObject != null)
                                {
                                    // The terrain is rebuilt when either story starts below the
                                    // terrain top level and reaches it. Example: TopLevel 0, old
                                    // Level -3, Height 3 gives top 0, and -3 < 0 with 0 >= 0, so
                                    // the terrain is rebuilt. A story at Level 0 never triggers a
                                    // rebuild, since 0 < 0 is false.
                                    double oldTop = oldStory.Level + oldStory.Height;
                                    double newTop = newStory.Level + newStory.Height;
                                    if ((oldStory.Level < env.Terrain.TopLevel && oldTop >= env.Terrain.TopLevel) || (newStory.Level < env.Terrain.TopLevel && newTop >= env.Terrain.TopLevel))
                                        env.Terrain.TerrainObject.Rebuild(false);
                                }


                                foreach (IView view in document.Views)
                                {
                                    view.ViewMap.ActiveFoil = newStory.CurrentFoil;
                                }

                                UpdateDocumentNode(document);
                                bFoilChange = false;
                            }
                        }
                    }
                    else if (args.Sender is BBuilding)
                    {
                        // For a building, the same object is removed from and re-added to its
                        // environment (args.Data is not read). Every view then shows the
                        // building's current story's current foil.
                        BBuilding oldBld = (BBuilding)args.Sender;
                        BEnvironment env = oldBld.Parent as BEnvironment;
                        if (env != null)
                        {
                            env.RemoveBuilding(oldBld);
                            env.AddBuilding(oldBld);
                        }
                        foreach (IView view in document.Views)
                        {
                            view.ViewMap.ActiveFoil = oldBld.CurrentStory.CurrentFoil;
                        }
                        UpdateDocumentNode(document);
                    }
                }
                else if (args.Description == BaseObjectEventDescription.RemoveFromBatch)
                {
                    {
                        // Each of the three blocks below casts the sender to one type and does
                        // nothing when that cast fails.
                        var bld = args.Sender as BBuilding;
                        if (bld != null)
                        {
                            var env = bld.Parent as BEnvironment;
                            if (env != null)
                            {
                                env.RemoveBuilding(bld);
                            }
                            UpdateDocumentNode(document);
                        }
                    }
                    {
                        var story = args.Sender as BStory;
                        if (story != null)
                        {
                            // Assumes the story still has a building; the story is removed from it
                            // together with its batch entry.
                            story.Building.RemoveStory(story, true);
                            UpdateDocumentNode(document);
                        }
                    }
                    {
                        var foil = args.Sender as BFoilAEC;
                        if (foil != null)
                        {
                            // The terrain is rebuilt and the node refreshed unless the story is
                            // not batched and another BFoilAEC in the document group belongs to
                            // the same story. In that case both the rebuild and the refresh are
                            // skipped.
                            var deleteTerrain = true;
                            if (foil.Story.Foil == null)	// Not batched
                            {
                                foreach (BFoil obj in document.DocumentGroup.BaseObjectList)
                                {
                                    var otherFoil = obj as BFoilAEC;
                                    if (otherFoil != null && otherFoil.Story == foil.Story)
                                    {
                                        deleteTerrain = false;
                                        break;
                                    }
                                }
                            }
                            if (deleteTerrain)
                            {
                                var env = AECManager.GetEnvironment(document);
                                if (env != null && env.Terrain.TerrainObject != null)
                                {
                                    env.Terrain.TerrainObject.Rebuild(false);
                                }
                                UpdateDocumentNode(document);
                            }
                        }
                    }
                }
                else if (args.Description == BaseObjectEventDescription.UndoRemoveFromBatch)
                {
                    {
                        var building = args.Sender as BBuilding;
                        if (building != null)
                        {
                            var env = building.Parent as BEnvironment;
                            if (env != null)
                            {
                                env.AddBuilding(building);
                            }
                            foreach (var view in document.Views)
                            {
                                view.ViewMap.ActiveFoil = building.CurrentStory.CurrentFoil;
                            }
                            UpdateDocumentNode(building.Document);
                        }
                    }
                    {
                        var story = args.Sender as BStory;
                        if (story != null)
                        {
                            // Guards against adding the story twice when it is still listed in its
                            // building.
                            if (!story.Building.Stories.Contains(story))
                            {
                                story.Building.AddStory(story);
                            }
                            // Unlike RemoveFromBatch, restoring a story always rebuilds the
                            // terrain when one exists.
                            var env = AECManager.GetEnvironment(document);
                            if (env != null && env.Terrain.TerrainObject != null)
                            {
                                env.Terrain.TerrainObject.Rebuild(false);
                            }
                            foreach (var view in story.Document.Views)
                            {
                                view.ViewMap.ActiveFoil = story.CurrentFoil;
                            }
                            UpdateDocumentNode(story.Document);
                        }
                    }
                }
            }
        }
        #endregion

        #region DocumentManager events
        private void OnDocumentLoading(DocumentCancelEventArgs e)
        {
            // Stays set until LoadDocument or CreateDocument clears it.
            bChanging = true;
            // Fasten seatbelt for next event - new tools will be added.
        }

        private void LoadDocument(DocumentEventArgs e)
        {
            // The Guid lookup ensures the tool is registered on the Edit toolbar only once,
            // however many documents load. The tool is hidden by default and routes clicks to
            // OnMoveToFoil.
            if (Application.MDIParent.FindToolByID(new Guid("{10B2936B-B8B9-45B0-B339-241F221F117F}").ToString()) == null)
            {
                // Add Move Objects to Foil / Create Foil From Selected Items tool
                var tdMoveToFoil = new ToolsData(new Guid("{10B2936B-B8B9-45B0-B339-241F221F117F}"))
                {
                    ToolType = ToolsData.TypeOfTool.ButtonTool,
                    RibbonToolType = ToolsData.TypeOfTool.ButtonTool,
                    ToolName = Strings.strMoveObjectToFoil,
                    ToolTipText = Strings.strMoveObjectToFoil,
                    ToolImageIndex = -1,
                    IsHiddenByDefault = true,
                };
                tdMoveToFoil.ToolClickHandler += OnMoveToFoil;
                var tdMoveToFoilImages = new System.Collections.Generic.List<Image>();
                tdMoveToFoilImages.Add(ResourceHelper.LoadBitmap("imgCreatePerspectiveView"));
                Application.MDIParent.ToolbarAddTool(ApplicationToolbars.Edit, tdMoveToFoilImages, tdMoveToFoil, 6);
            }

            // bChanging is cleared before AddDocument, so that the control's own handlers respond
            // again once the node exists.
            bChanging = false;
            AddDocument(e.Document);
            // Subscribed after AddDocument, so model events raised while the node is being built
            // are not routed to Document_DocumentBaseObjectModified.
            e.Document.DocumentBaseObjectModified += Document_DocumentBaseObjectModified;
        }

        private void CreateDocument(DocumentEventArgs e)
        {
            // Same one-time tool registration as in LoadDocument.
            if (Application.MDIParent.FindToolByID(new Guid("{10B2936B-B8B9-45B0-B339-241F221F117F}").ToString()) == null)
            {
                // Add Move Objects to Foil / Create Foil From Selected Items tool
                var tdMoveToFoil = new ToolsData(new Guid("{10B2936B-B8B9-45B0-B339-241F221F117F}"))
                {
                    ToolType = ToolsData.TypeOfTool.ButtonTool,
                    RibbonToolType = ToolsData.TypeOfTool.ButtonTool,
                    ToolName = Strings.strMoveObjectToFoil,
                    ToolTipText = Strings.strMoveObjectToFoil,
                    ToolImageIndex = -1,
                    IsHiddenByDefault = true,
                };
                tdMoveToFoil.ToolClickHandler += OnMoveToFoil;
                var tdMoveToFoilImages = new System.Collections.Generic.List<Image>();
                tdMoveToFoilImages.Add(ResourceHelper.LoadBitmap("imgCreatePerspectiveView"));
                Application.MDIParent.ToolbarAddTool(ApplicationToolbars.Edit, tdMoveToFoilImages, tdMoveToFoil, 6);
            }

            // No node is added here. Instead bEventChange is set, so the following
            // OnActiveDocumentChanged adds the node and model events are ignored until CreateView
            // clears the flag.
            bChanging = false;
            bEventChange = true;
            e.Document.DocumentBaseObjectModified += Document_DocumentBaseObjectModified;
        }

        private void CloseDocument(DocumentEventArgs e)
        {
            // While other documents remain, only this document's node is removed; otherwise the
            // whole tree is cleared and the panel refreshed.
            if (Application.DocList.Count > 0)
            {
                RemoveDocument(e.Document);
            }
            else
            {
                _documentTree.Nodes.Clear();
                UpdatePanel();
            }
            e.Document.DocumentBaseObjectModified -= Document_DocumentBaseObjectModified;

            // Matching entries are collected first and removed afterwards, because changing a
            // Dictionary while enumerating it throws InvalidOperationException. Tags that do not
            // parse as a Guid are skipped by TryParse.
            var toRemove = new BaseList<KeyValuePair<CustomTask, ButtonTool>>();
            foreach (var kvp in mapDocCustomTask2TBEntry)
            {
                Guid docGuid;
                if (Guid.TryParse(kvp.Value.Tag.ToString(), out docGuid) && e.Document.DocumentGuid == docGuid)
                    toRemove.Add(kvp);
            }
            foreach (var kvp in toRemove)
            {
                mapDocCustomTask2TBEntry.Remove(kvp.Key);
                _documentToolbarsManager.Tools.Remove(kvp.Value);
            }
        }

        private void CreateView(ViewEventArgs e)
        {
            // Ends the quiet window that CreateDocument opened with bEventChange.
            bEventChange = false;
        }

        private void SaveDocument(DocumentEventArgs e)
        {
            var node = FindDocumentNode(e.Document);
            if (node != null)
            {
                // Assumes the node key is a Guid string; new Guid throws FormatException
                // otherwise.
                Guid nodeGuid = new Guid(node.Key);
                // When the document's Guid no longer matches the key, the node is re-keyed with
                // the new Guid and refreshed.
                if (!nodeGuid.Equals(e.Document.DocumentGuid))
                {
                    node.Key = e.Document.DocumentGuid.ToString();
                    UpdateDocumentNode(e.Document, node);
                }
            }
        }

        private void OnActiveDocumentChanged(DocumentEventArgs e)
        {
            // Ignored during loading; LoadDocument adds the node itself.
            if( bChanging ) {return;}
            if( bEventChange ) {
                AddDocument(e.Document);
            } else {
                // Outside the creation window, a node is added only if the document has none;
                // otherwise the existing node is refreshed.
                if (FindDocumentNode(e.Document) == null)
                    AddDocument(e.Document);
                else
                    UpdateDocumentNode(e.Document);
            }
            // Tells the ActiveViewChanged that follows that the document node is already current.
            bActiveChange = true;
        }

        private void OnActiveViewChanged(ViewEventArgs e)
        {
            // Refreshes only when no flag marks the change as already handled. bActiveChange is
            // always cleared, so it suppresses exactly one view change.
            if( !bEventChange && !bActiveChange && !bChanging ) {UpdateDocumentNode(e.View.Document);}
            bActiveChange = false;
        }

        private void OnActiveViewFoilChanged(ViewEventArgs e)
        {
            if (bEventChange || bActiveChange || bChanging || bFoilChange) return;
            if (e.View == null) return;
            var foil = e.View.ActiveFoil;
            if (foil == null) return;
            var node = FindDocumentNode( foil.Document );
            if (node == null) return;
            // When no node exists for the foil, the whole tree is reloaded and the search retried
            // once.
            var foundNode = FindNode(node, foil, true);
            if (foundNode == null)
            {
                ReloadDocuments();
                foundNode = FindNode(node, foil, true);
            }
            if (foundNode != null)
            {
                // An unchecked foil node is checked and the foil made visible, so the newly active
                // foil is never left hidden in the tree.
                if ( ( foundNode.CheckedState == CheckState.Unchecked ) )
                {
                    foundNode.CheckedState = CheckState.Checked;
                    SetFoilVisibility(foil, e.View.ViewMap.ViewMan, true);
                }
            }
            HighlightActiveItems(e.View.ViewMap.ViewMan, node);
        }

        private void OnViewClosed(ViewEventArgs e)
        {
            // When the closed view was the document's last, the tree is left alone; CloseDocument
            // handles the document node.
            if (e.View.Document.Views.Count > 0)
                UpdateDocumentNode(e.View.Document);
        }

        private void OnViewVisibilityChanged(ViewEventArgs e)
        {
            // Ignored while the tree itself is changing visibility, to avoid feeding the change
            // back.
            if (e.View == null || bVisFoilChange) return;
            var node = FindDocumentNode(e.View.Document);
            if (node == null) return;
            UpdateCheckStates(e.View.ViewMap.ViewMan, node);
            HighlightActiveItems(e.View.ViewMap.ViewMan, node);
        }
        #endregion

        #region Event Handlers
        private void OnDocToolbarTool(object sender, ToolClickEventArgs e)
        {
            // Refresh overrides tree selection, which may be null
            if (e.Tool.Key == "Refresh")
            {
                ReloadDocuments();
                return;
            }

            // Every other tool acts on the active node and does nothing when none is active.
            if (_documentTree.ActiveNode != null)
            {
                var node = _documentTree.ActiveNode;
                switch (e.Tool.Key)
                {
                    case "Rename":
                        node.BeginEdit();
                        break;
                    case "CloseDocument":
                        CloseDocument(node);
                        break;
                    case "CloseView":
                        HideView(node);
                        break;
                    case "SetCurrent":
                        // Both flags are held during activation, so the foil, visibility,
                        // selection and check handlers ignore the events it raises.
                        bFoilChange = true;
                        bVisFoilChange = true;
                        SetActive(node);
                        node.ExpandAll(ExpandAllType.OnlyNodesWithChildren);
                        bVisFoilChange = false;
                        bFoilChange = false;
                        break;
                    case "Properties":
                        ShowProperties(node);
                        break;
                    case "Delete":
                        {
                            cmdRemovePublic(node);
                            break;
                        }
                    case "NewBuilding":
                        AddBuilding(node);
                        break;
                    case "NewApartment":
                        AddApartment(node);
                        break;
                    case "NewStoryAbove":
                        AddStory(node, true);
                        break;
                    case "NewStoryBelow":
                        AddStory(node, false);
                        break;
                    case "NewApartmentView":
                        AddApartmentView(node);
                        break;
                    case "NewCategory":
                        {
                            AddCategory(node);
                            break;
                        }
                    case "RemoveCategory":
                        RemoveCategory(node);
                        break;
                    case "RemoveFromCategory":
                        RemoveFromCategory(node);
                        break;
                    case "BuildingMoveUp":
                        BuildingMove(node, true);
                        break;
                    case "BuildingMoveDown":
                        BuildingMove(node, false);
                        break;
                    case "BuildingSortAscending":
                        BuildingSort(node, true);
                        break;
                    case "BuildingSortDescending":
                        BuildingSort(node, false);
                        break;
                    case "NewFoil":
                        cmdNewFoilHandle(node);
                        break;
                    case "FoilMoveUp":
                        {
                            cmdLowerRaiseFoilModelHandle(node, true);
                            break;
                        }
                    case "FoilMoveDown":
                        cmdLowerRaiseFoilModelHandle(node, false);
                        break;
                    case "FoilSortAscending":
                        cmdLowerRaiseFoilNameHandle(node, true);
                        break;
                    case "FoilSortDescending":
                        cmdLowerRaiseFoilNameHandle(node, false);
                        break;
                    case "ViewMoveUp":
                        cmdLowerRaiseViewModelHandle(node, true);
                        break;
                    case "ViewMoveDown":
                        cmdLowerRaiseViewModelHandle(node, false);
                        break;
                    case "CategoryMoveUp":
                        cmdLowerRaiseViewFolderModelHandle(node, true);
                        break;
                    case "CategoryMoveDown":
                        cmdLowerRaiseViewFolderModelHandle(node, false);
                        break;
                    case "ApartmentMoveUp":
                        cmdLowerRaiseApartmentModelHandle(node, true);
                        break;
                    case "ApartmentMoveDown":
                        cmdLowerRaiseApartmentModelHandle(node, false);
                        break;
                    default:
                        // Move to ViewCategory
                        {
                            // An unmatched key is tried both as a view category name and as a
                            // custom task button Guid, and both parts run.
                            var view = node.Tag as IView;
                            if (view != null)
                            {
                                // Remove from current view category
                                var vc = Application.ActiveDocument.ViewCategories.Find(c => c.ViewGuidList.Contains(view.ViewGuid));
                                if (vc != null)
                                    vc.ViewGuidList.Remove(view.ViewGuid);
                                // Add to new vc
                                vc = Application.ActiveDocument.ViewCategories.Find(c => c.ViewCategoryName == e.Tool.Key);
                                if (vc != null)
                                    vc.ViewGuidList.Add(view.ViewGuid);
                                UpdateDocumentNode(Application.ActiveDocument);
                            }
                        }
                        // Execute function in CustomTask.
                        foreach (var kvp in mapDocCustomTask2TBEntry)
                        {
                            // Every task whose button Guid string equals the key runs, with this
                            // control as sender.
                            if (kvp.Key.ButtonDescription.ButtonGuid.ToString() == e.Tool.Key)
                            {
                                var func = kvp.Key.OnClick;
                                if (func != null)
                                    func(this, new EventArgs());
                            }
                        }
                        break;
                }
            }
        }

        private void docContents_MouseUp(object sender, MouseEventArgs e)
        {
            // Only right clicks are handled, and a click on empty space changes nothing.
            if (e.Button != MouseButtons.Right) return;
            var node = _documentTree.GetNodeFromPoint(new Point(e.X, e.Y));
            if (node != null)
            {
                // The node is selected and made active before UpdatePanel, so the toolbar reflects
                // the clicked node.
                node.Selected = true;
                _documentTree.ActiveNode = node;
                UpdatePanel();
            }
        }

        private void DocTree_DoubleClick(object sender, EventArgs e)
        {
            // Only Ctrl+double-click activates the first selected node; a plain double-click does
            // nothing here.
            if (_documentTree.SelectedNodes != null && _documentTree.SelectedNodes.Count > 0 && (System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control)
                SetActive(_documentTree.SelectedNodes[0]);
        }

        private void OnClick(object sender, EventArgs e)
        {
            // A click only selects; DocTree_AfterSelect updates the toolbar.
        }

        private void DocTree_ClipboardCopy(object sender, EventArgs e)
        {
            // The copy gesture opens properties for the active node instead of copying anything.
            ShowProperties(_documentTree.ActiveNode);
        }

        private void DocTree_AfterSelect(object sender, SelectEventArgs e)
        {
            // Selections made during foil changes, and cleared selections, leave the panel
            // unchanged.
            if (bFoilChange) return;
            if (e.NewSelections.Count == 0) return;
            UpdatePanel();
        }

        private void DocTree_BeforeCollapse(object sender, NodeEventArgs e)
        {
        }

        private void DocTree_BeforeExpand(object sender, NodeEventArgs e)
        {
        }

        private void DocTree_AfterLabelEdit(object sender, NodeEventArgs e)
        {
            // The branches test the Tag types in a fixed order, and the first match wins.
            var viewCategory = e.TreeNode.Tag as ViewCategory;
            Document doc;
            IView view;
            BStory story;
            BFoil foil;
            BBuilding bldg;
            BApartment apt;
            if ((doc = e.TreeNode.Tag as Document) != null)
            {
                // Each view name is rebuilt as new document name + separator + base view name from
                // ViewFoil. Example: renaming to "Plan" with base name "Ground" gives "Plan", the
                // separator, then "Ground".
                doc.DocumentName = e.TreeNode.Text;
                foreach (IView v in doc.Views)
                {
                    var viewName = v.ViewMap.ViewFoil.ViewName;
                    var newViewName = e.TreeNode.Text + Document.docNameViewNameSeperator + viewName;
                    v.ViewName = newViewName;
                    v.ViewMap.UpdateView( ViewUpdateReason.ViewChange, v.ViewMap );
                }
                Application.MDIParent.UpdateTitleBar();
                UpdateDocumentNode(doc);
            }
            else if ((view = e.TreeNode.Tag as IView) != null)
            {
                Document viewDocument = view.Document;
                BView baseView = view.ViewMap.ViewFoil;
                // An undo entry is opened only when none is current, so the rename joins any entry
                // already in progress.
                if( viewDocument.DocUndoManager.CurrentEntry == null )
                    viewDocument.DocUndoManager.AddOneEntry( UndoManager.UndoType.Update, baseView );
                string baseViewName;
                // Text without the separator is taken entirely as the base name and re-prefixed
                // with the document name. Otherwise the text before the first separator renames
                // the document and the rest becomes the base name, so "A<sep>B" gives document "A"
                // and view "B".
                var sep = e.TreeNode.Text.IndexOf(Document.docNameViewNameSeperator);
                if (sep < 0)
                {
                    baseViewName = e.TreeNode.Text;
                    e.TreeNode.Text = viewDocument.DocumentName + Document.docNameViewNameSeperator + baseViewName;
                }
                else
                {
                    baseViewName = e.TreeNode.Text.Substring(sep + Document.docNameViewNameSeperator.Length);
                    viewDocument.DocumentName = e.TreeNode.Text.Substring(0, sep);
                }

                baseView.ViewName = baseViewName;
                view.ViewName = e.TreeNode.Text;

                view.ViewMap.UpdateView( ViewUpdateReason.ViewChange, view.ViewMap );
                UpdateDocumentNode( viewDocument );
            }
            else if ((story = e.TreeNode.Tag as BStory) != null)
            {
                ((BaseProperties) story.Props).ObjectName = e.TreeNode.Text;
            }
            else if ((foil = e.TreeNode.Tag as BFoil) != null)
            {
                // As with views, an undo entry is opened only when none is current.
                if (((BaseObject) foil).Document.DocUndoManager.CurrentEntry == null)
                    ((BaseObject) foil).Document.DocUndoManager.AddOneEntry( UndoManager.UndoType.Update, foil );
                ((BGroup) foil).Name = e.TreeNode.Text;
            }
            else if ((bldg = e.TreeNode.Tag as BBuilding) != null)
            {
                ((BaseProperties) bldg.Props).ObjectName = e.TreeNode.Text;
            }
            else if ((apt = e.TreeNode.Tag as BApartment) != null)
            {
                ((BaseProperties) apt.Props).ObjectName = e.TreeNode.Text;
                // After an apartment is renamed, each of its rooms raises its changed event.
                foreach (BRoom r in apt.Props.Rooms)
                {
                    r.FireChangedEvent(false);
                }
            }
            else if (viewCategory != null)
            {
                // A category node's document is taken from the Tag of its grandparent node.
                var categoryDocument = e.TreeNode.Parent.Parent.Tag as Document;
                if (categoryDocument != null)
                    categoryDocument.ViewCategories.Find(vc => vc == viewCategory).ViewCategoryName = e.TreeNode.Text;
            }
        }

        private void DocTree_BeforeCheck(object sender, NodeEventArgs e)
        {
            // Check states that UpdateCheckStates sets while it rebuilds the tree (isPopulatingDocument) are not the user's.
            if (bFoilChange || bVisFoilChange || isPopulatingDocument) return;
            // Falls back to the node's own view map when no view map is active; without either,
            // nothing happens.
            var viewMap = Application.ActiveViewMap ?? GetViewMapForNode(e.TreeNode);
            if (viewMap == null) return;
            bool foundView = true;
            var viewMan = viewMap.ViewMan;
            if (e.TreeNode.Tag is ViewCategory)
                SelectViewCategory(viewMan, e.TreeNode);

            // For a view node that reads Unchecked when the document has at most one view, or at
            // most one visible view form, the node is forced back to Checked under bFoilChange and
            // no visibility change is applied. Example: 3 views with 1 visible gives count 1, so
            // the node is forced back.
            if (e.TreeNode.Tag is IView && e.TreeNode.CheckedState == CheckState.Unchecked)
            {
                var count = viewMan.ViewManDoc.Views.Where(t => t.ViewMap.ViewForm.Visible).Count();
                if (viewMan.ViewManDoc.Views.Count <= 1 || count <= 1)
                {
                    bFoilChange = true;
                    e.TreeNode.CheckedState = CheckState.Checked;
                    foundView = false;
                    bFoilChange = false;
                }
            }

            if (foundView)
            {
                // bVisFoilChange is held while subnode visibility, check states and view
                // visibility are updated, so OnViewVisibilityChanged ignores the notifications
                // these raise.
                bVisFoilChange = true;
                SetDocTreeSubNodesVisibility(viewMan, e.TreeNode, e.TreeNode.CheckedState == CheckState.Checked);
                var node = FindDocumentNode(viewMan.ViewManDoc);
                UpdateCheckStates(viewMan, node);
                viewMan.AdjustVisibility();
                bVisFoilChange = false;
            }
        }
        #endregion
    }
}
