// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.ViewCategories;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>
    /// A document: its model objects (DocumentGroup), its foils (FoilShell), the selection, the tools that run
    /// on it, its undo stacks and its views. It is written to a file as DocumentData through the
    /// serialisation of its objects.
    /// </summary>
    public class Document
    {
        /// <summary>Whether and how a model change is recorded for undo; the parts spell it many ways.</summary>
        public enum UndoMode
        {
            Standard,
            Add = Standard,
            ADD_NEW_UNDO = Standard,
            CreateUndo = Standard,
            UndoCreate = Standard,
            SaveUndos = Standard,
            Undo = Standard,
            Permanent = Standard,
            NonCancel = Standard,
            EntireGlobalAction = Standard,
            PostModEntryWithRedraw = Standard,
            DialogColorChanged = Standard,
            DontTouchStatus = Standard,
            UndoEntryClosed = Standard,
            AppendToEntry,
            AddToCurrentBlock = AppendToEntry,
            WithoutUndo,
            NoUndo = WithoutUndo,
            Off = WithoutUndo,
            None = WithoutUndo,
            eNone = WithoutUndo,
            SkipUndo = WithoutUndo,
            UndoNothing = WithoutUndo,
        }

        public delegate void DocumentBaseObjectEventHandler(Document document, BaseObjectEventArgs args);
        public delegate void InsertObjectsEventHandler(Document document, InsertObjectsEventArgs args);
        public delegate void RemoveObjectsEventHandler(Document document, RemoveObjectsEventArgs args);
        public delegate void DocumentDifferentPasteEventHandler(Document sender, PasteObjectEventArgs e);

        /// <summary>Raised (for every document) after objects were inserted, removed or changed.</summary>
        public static event InsertObjectsEventHandler InsertedObjects;
        public static event RemoveObjectsEventHandler RemovedObjects;
        public static event ChangeObjectsEventHandler ChangedObjects;

        /// <summary>Raised before an object is selected.</summary>
        public event SelectObjectEventHandler SelectingBaseObject;

        private readonly BaseObject m_documentGroup;
        private readonly BFoilShell m_foilShell;
        private readonly BaseObjectCollList m_selectedObjects = new BaseObjectCollList();
        private readonly ViewCollList m_views = new ViewCollList();
        private readonly List<ViewMan> m_viewMans = new List<ViewMan>();
        private readonly Dictionary<string, string> m_properties = new Dictionary<string, string>();

        public Document()
        {
            DocumentGuid = Guid.NewGuid();
            m_documentGroup = new BaseObject(this);
            m_foilShell = new BFoilShell(this);
            ToolStack = new ToolStack();
            ToolStack.DefaultTool = new ToolSelect(this, null, "Select");
            DocUndoManager = new UndoManager(this);
            DataObjects = new Collections.DataObjectList();
            DataObjects.Add(new CyAEC.Model.ProjectOwnerAdressData());
            DataObjects.Add(new CyAEC.Model.ProjectSiteAdressData());
            DataObjects.Add(new CyAEC.Model.ProjectPlannerAdressData());
        }

        /// <summary>The project's data that belongs to no model object (its addresses ...).</summary>
        public Collections.DataObjectList DataObjects { get; private set; }

        public event DocumentBaseObjectEventHandler DocumentBaseObjectModified;
        public event EventHandler SelectedObjectsChanged;

        /// <summary>Raised (for every document) before objects are selected, with the selections to be made; a handler may add to them.</summary>
        public static event SelectedObjectsChangingEventHandler SelectedObjectsChanging;

        /// <summary>Raised for pasted objects that are pasted their own way (IDifferentPasteable) instead of being inserted.</summary>
        public static event DocumentDifferentPasteEventHandler PasteCopiedObject;

        /// <summary>Lets the plug-ins show another object's properties dialog in place of an object's.</summary>
        public event EventHandler<Brivelin.CyGUI.Base.ReroutePropertiesDialogEventArgs> ReroutePropertiesDialog;

        public Guid DocumentGuid { get; private set; }

        /// <summary>The file the document was read from or written to; null for a new document.</summary>
        public string DocumentFileName { get; set; }

        /// <summary>The document's title: its file name, or the name a new document was given.</summary>
        public string Name { get; set; }

        /// <summary>The document's title, under the name the document tree uses.</summary>
        public string DocumentName
        {
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>What separates the document's name from a view's name in the view's title.</summary>
        public const string docNameViewNameSeperator = ": ";

        /// <summary>The folders the document's views are sorted into.</summary>
        public List<ViewCategory> ViewCategories { get; } = new List<ViewCategory>();

        public bool Modified { get; set; }

        /// <summary>The root of the model: buildings' environment and other top-level objects.</summary>
        public BaseObject DocumentGroup
        {
            get { return m_documentGroup; }
        }

        /// <summary>The document's own foils (not those of stories) and the views' foils.</summary>
        /// <summary>The foil new elements go into: the active view's, where it shows this document; else none.</summary>
        public BFoil ActiveFoil
        {
            get
            {
                IView view = Application.ActiveView;
                return view != null && view.Document == this ? view.ActiveFoil : null;
            }
        }

        public BFoilShell FoilShell
        {
            get { return m_foilShell; }
        }

        public BaseObjectCollList SelectedObjects
        {
            get { return m_selectedObjects; }
        }

        public ToolStack ToolStack { get; }

        public UndoManager DocUndoManager { get; }

        public ViewCollList Views
        {
            get { return m_views; }
        }

        public List<ViewMan> ViewMans
        {
            get { return m_viewMans; }
        }

        /// <summary>Document properties (title, author, comments) that are written with the document.</summary>
        public Dictionary<string, string> Properties
        {
            get { return m_properties; }
        }

        /// <summary>The document's view managers, found by id.</summary>
        public ViewManContainer ViewManContainer
        {
            get { return new ViewManContainer(m_viewMans); }
        }

        public void AddViewMan(ViewMan viewMan)
        {
            if (!m_viewMans.Contains(viewMan))
            {
                m_viewMans.Add(viewMan);
            }
        }

        /// <summary>Adds a foil to the document's foils; with makeCurrent it also becomes the active foil of new views.</summary>
        public void AddFoil(BFoil foil, bool makeCurrent)
        {
            if (foil == null || m_foilShell.BaseObjectList.Contains(foil))
            {
                return;
            }
            foil.Document = this;
            m_foilShell.BaseObjectList.Add(foil);
            ListFoils();
        }

        /// <summary>The object of the given id in the model or among the foils, or null.</summary>
        /// <summary>The objects of the model of type <typeparamref name="T"/> itself, not of types derived from it (at any depth).</summary>
        public List<T> FindBaseObjectsByType<T>()
        {
            return GetAllObjects(m_documentGroup).Where(o => o.GetType() == typeof(T)).OfType<T>().ToList();
        }

        /// <summary>The objects of type <typeparamref name="T"/> itself in the model and the foils, hidden ones only with <paramref name="includeHidden"/>.</summary>
        public List<T> FindBaseObjectsByType<T>(bool includeHidden)
        {
            return GetAllObjects(m_documentGroup).Concat(GetAllObjects(m_foilShell)).Where(o => o.GetType() == typeof(T)).OfType<T>()
                .Where(o => includeHidden || !(o is BaseObject) || !((BaseObject)(object)o).IsHide).Distinct().ToList();
        }

        public IBaseObject FindBaseObjectByGuid(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return null;
            }
            return m_documentGroup.BaseObjectList.FindByGuid(guid) ?? m_foilShell.BaseObjectList.FindByGuid(guid);
        }

        /// <summary>The object of the document with the guid (FindBaseObjectByGuid); null where none is.</summary>
        public IBaseObject GetByKey(Guid key)
        {
            return FindBaseObjectByGuid(key);
        }

        /// <summary>The foils of the document, all selected (or all but the views when withViews is false).</summary>
        public FoilSelectionList GetFoilSelectionList(bool withViews)
        {
            var list = new FoilSelectionList();
            foreach (IBaseObject baseObject in GetAllObjects(m_documentGroup).Concat(GetAllObjects(m_foilShell)))
            {
                var foil = baseObject as BFoil;
                if (foil != null && (withViews || !(foil is BView)))
                    list.Add(foil);
            }
            return list;
        }

        /// <summary>All model objects below the given one (depth first).</summary>
        /// <summary>The object of the document (its tree or its foils) with that GUID, or null.</summary>
        public BaseObject FindObject(Guid objectGuid)
        {
            foreach (IBaseObject root in new IBaseObject[] { DocumentGroup, FoilShell })
                foreach (IBaseObject obj in GetAllObjects(root))
                {
                    BaseObject baseObject = obj as BaseObject;
                    if (baseObject != null && baseObject.ObjectGuid == objectGuid)
                        return baseObject;
                }
            return null;
        }

        /// <summary>
        /// Lists the document's foils (its own and its stories', not the views' nor the shells) in the document group
        /// after its children, where the parts look for them; the group does not hold them (their parent stays).
        /// </summary>
        internal void ListFoils()
        {
            m_documentGroup.BaseObjectList.RemoveAll(o => IsListedFoil(m_documentGroup, o));
            m_documentGroup.BaseObjectList.AddRange(GetAllObjects(m_documentGroup).Concat(GetAllObjects(m_foilShell))
                .OfType<BFoil>().Where(f => !(f is BFoilShell) && !(f is BView)).Distinct().ToList());
        }

        /// <summary>Whether <paramref name="child"/> is a foil that the document group lists but does not hold.</summary>
        private static bool IsListedFoil(IBaseObject root, IBaseObject child)
        {
            return child is BFoil && child.Parent != root && root.Document != null && root == root.Document.DocumentGroup;
        }

        public IEnumerable<IBaseObject> GetAllObjects(IBaseObject root)
        {
            return GetAllObjects(root, false);
        }

        /// <summary>As <see cref="GetAllObjects(IBaseObject)"/>; below a foil, the tree elements that its list holds are yielded there only.</summary>
        internal static IEnumerable<IBaseObject> GetAllObjects(IBaseObject root, bool belowFoil)
        {
            belowFoil |= root is BFoil;
            foreach (IBaseObject child in root.BaseObjectList)
            {
                if (belowFoil && !(root is BFoil) && child is BaseObject && ((BaseObject)child).KeptInFoil || IsListedFoil(root, child))
                {
                    continue;
                }
                yield return child;
                foreach (IBaseObject below in GetAllObjects(child, belowFoil))
                {
                    yield return below;
                }
            }
        }

        #region Inserting and removing

        [NonSerialized] private BFoilInternal m_foilInternal;

        /// <summary>The foil of the document's helper objects, which no tree or list shows.</summary>
        public BFoil FoilInternal
        {
            get { return m_foilInternal ?? (m_foilInternal = new BFoilInternal(this, "Internal")); }
        }

        /// <summary>Whether the document is embedded in another (then it keeps no helper objects).</summary>
        public bool IsEmbedded { get; set; }

        /// <summary>Inserts a helper object into the internal foil, as an undo entry of that text.</summary>
        public void InsertInternally(IBaseObject baseObject, string undoText)
        {
            Insert(baseObject, FoilInternal, undoText);
        }

        /// <summary>Checks the count of objects of the type against the licence's limit; the stand-in's licences set none.</summary>
        public void CheckBaseObjectLimit(Type objectType, bool showMessage, int count)
        {
            // No limit to check against: the stand-in's licences set none.
        }

        /// <summary>Inserts a helper object into the internal foil in the undo mode.</summary>

        public void InsertInternally(IBaseObject baseObject, UndoMode undoMode)
        {
            Insert(baseObject, FoilInternal, undoMode, true);
        }

        public void Insert(IBaseObject baseObject, IBaseObject foil)
        {

            Insert(baseObject, foil, UndoMode.Standard, true);
        }

        /// <summary>Inserts an object under a name (the name of an object that has none yet).</summary>
        /// <summary>Inserts the objects into the foil as one undo step named so.</summary>
        public void Insert(Collections.BaseObjectCollList baseObjects, IBaseObject foil, string name)
        {
            Insert((IEnumerable<IBaseObject>)baseObjects, foil, UndoMode.Standard);
        }

        /// <summary>Removes the objects.</summary>
        public void Remove(Collections.BaseObjectCollList baseObjects, UndoMode undoMode)
        {
            foreach (IBaseObject baseObject in baseObjects.ToArray())
                Remove(baseObject, undoMode);
        }

        public void Insert(IBaseObject baseObject, IBaseObject foil, string name)
        {
            var named = baseObject as BaseObject;
            if (named != null && string.IsNullOrEmpty(named.Name))
            {
                named.Name = name;
            }
            Insert(baseObject, foil, UndoMode.Standard, true);
        }

        public void Insert(IBaseObject baseObject, IBaseObject foil, UndoMode undoMode)
        {
            Insert(baseObject, foil, undoMode, true);
        }

        /// <summary>Inserts an object into a foil (or another container), recorded for undo unless the mode says otherwise.</summary>
        public void Insert(IBaseObject baseObject, IBaseObject foil, UndoMode undoMode, bool redraw)
        {
            if (baseObject == null)
            {
                throw new ArgumentNullException("baseObject");
            }
            // Without a foil, an object that its parent holds already (a story, a story's foil) stays there.
            IBaseObject container = foil ?? baseObject.Parent ?? m_documentGroup;
            baseObject.Document = this;
            // A tree element that its foil already holds beside its parent is not held twice, nor a held object.
            if (!(container is BFoil) && container != baseObject.Parent || !container.BaseObjectList.Contains(baseObject))
            {
                container.BaseObjectList.Add(baseObject);
            }
            if (container is BFoil && !(container is BFoilShell))
            {
                ((BFoil)container).InsertTree(baseObject, false);
            }
            if (undoMode != UndoMode.WithoutUndo)
            {
                DocUndoManager.Record(UndoStep.Inserted(baseObject, container.BaseObjectList), "Insert");
            }
            Modified = true;
            OnBaseObjectModified(baseObject, BaseObjectEventDescription.Add, null);
        }

        public void Insert(IEnumerable<IBaseObject> baseObjects, IBaseObject foil, UndoMode undoMode)
        {
            DocUndoManager.OpenEntry(UndoManager.UndoType.Insert, "Insert", null);
            try
            {
                foreach (IBaseObject baseObject in baseObjects)
                {
                    Insert(baseObject, foil, undoMode, false);
                }
            }
            finally
            {
                DocUndoManager.CloseEntry();
            }
        }

        /// <summary>Moves an object by the offset.</summary>
        public void MoveObject(IBaseObject baseObject, Vector3 offset, bool withUndo)
        {
            var moved = baseObject as BaseObject;
            if (moved != null)
            {
                moved.Transform(Matrix4.Translation(offset), withUndo);
                Modified = true;
                OnBaseObjectModified(moved, BaseObjectEventDescription.Set, null);
            }
        }

        public void Remove(IBaseObject baseObject)
        {
            Remove(baseObject, UndoMode.Standard);
        }

        /// <summary>Moves objects to another foil, as one undo step when withUndo is set.</summary>
        public void ChangeObjectFoil(BaseObjectCollList baseObjects, BFoil destinationFoil, bool withUndo)
        {
            if (destinationFoil == null)
            {
                return;
            }
            UndoMode undoMode = withUndo ? UndoMode.Standard : UndoMode.WithoutUndo;
            DocUndoManager.OpenEntry(UndoManager.UndoType.Insert, "Move to foil", null);
            try
            {
                foreach (IBaseObject baseObject in baseObjects.ToArray())
                {
                    if (BaseObject.ContainerOf(baseObject) == destinationFoil)
                    {
                        continue;
                    }
                    Remove(baseObject, undoMode);
                    Insert(baseObject, destinationFoil, undoMode, false);
                }
            }
            finally
            {
                DocUndoManager.CloseEntry();
            }
        }

        /// <summary>Switches the view managers off while the model changes; true when they were on.</summary>
        public bool DisableAllViewMans(ViewManEnableToggleFlags flags)
        {
            bool wasEnabled = m_viewMansEnabled;
            m_viewMansEnabled = false;
            return wasEnabled;
        }

        public void EnableAllViewMans()
        {
            EnableAllViewMans(true);
        }

        public void EnableAllViewMans(bool enable)
        {
            m_viewMansEnabled = enable;
            if (enable)
            {
                UpdateAllViews(ViewUpdateReason.Property, null);
            }
        }

        private bool m_viewMansEnabled = true;

        /// <summary>The view map of the document's first view (the one updated first); null without views.</summary>
        public IViewMapGeo FirstUpdatViewMap
        {
            get
            {
                foreach (IView view in m_views)
                    if (view.ViewMap is IViewMapGeo)
                        return (IViewMapGeo)view.ViewMap;
                return null;
            }
        }

        /// <summary>Shows every view of the document anew.</summary>
        public void UpdateAllViews(ViewUpdateReason reason, IViewMap sender)
        {
            foreach (IView view in m_views)
            {
                if (view.ViewMap != null)
                {
                    view.ViewMap.UpdateView();
                }
            }
        }

        public void Remove(IBaseObject baseObject, UndoMode undoMode)
        {
            IBaseObject parent = BaseObject.ContainerOf(baseObject);
            if (parent == null)
            {
                return;
            }
            int index = parent.BaseObjectList.IndexOf(baseObject);
            if (index < 0)
            {
                return;
            }
            BFoil foil = baseObject is BaseObject ? ((BaseObject)baseObject).Foil : null;
            parent.BaseObjectList.RemoveAt(index);
            if (foil != null)
            {
                foil.RemoveTree(baseObject, foil != parent);
            }
            m_selectedObjects.Remove(baseObject);
            if (undoMode != UndoMode.WithoutUndo)
            {
                DocUndoManager.Record(UndoStep.Removed(baseObject, parent.BaseObjectList, index), "Delete");
            }
            Modified = true;
            OnBaseObjectModified(baseObject, BaseObjectEventDescription.Delete, null);
        }

        /// <summary>Tells the listeners that an object was added, changed or deleted (data: its replacement, if any).</summary>
        public void OnBaseObjectModified(IBaseObject baseObject, BaseObjectEventDescription description, object data)
        {
            // A story finds its rooms anew when one of its walls changes.
            var wall = baseObject as Brivelin.CyAEC.Elements.BaseWall;
            if (wall != null && wall.ParentStory != null)
            {
                wall.ParentStory.UpdateRooms();
            }
            ListFoils();
            var handler = DocumentBaseObjectModified;
            if (handler != null)
            {
                handler(this, new BaseObjectEventArgs(baseObject, description, data));
            }
            var objects = new BaseObjectCollList { baseObject };
            if (description == BaseObjectEventDescription.Add && InsertedObjects != null)
                InsertedObjects(this, new InsertObjectsEventArgs(objects));
            else if (description == BaseObjectEventDescription.Delete && RemovedObjects != null)
                RemovedObjects(this, new RemoveObjectsEventArgs(objects));
            else if (description == BaseObjectEventDescription.Set && ChangedObjects != null)
                ChangedObjects(this, new ChangeObjectsEventArgs(objects));
            Scene.Update(description == BaseObjectEventDescription.Set ? baseObject as BaseObject : null);
        }

        /// <summary>The document's objects in the application's 3D scene.</summary>
        internal Graphics3D.DocumentScene Scene
        {
            get { return m_scene ?? (m_scene = new Graphics3D.DocumentScene(this)); }
        }

        private Graphics3D.DocumentScene m_scene;

        #endregion

        #region Selection

        public void Select(IBaseObject baseObject, bool addToSelection)
        {
            if (!addToSelection)
            {
                m_selectedObjects.Clear();
            }
            var selections = new SelectionList();
            if (baseObject != null && SelectingBaseObject != null)
                SelectingBaseObject(this, new SelectObjectEventArgs(baseObject));
            if (baseObject != null)
            {
                selections.Add(new Selection(baseObject as BaseObject, 0));
            }
            if (SelectedObjectsChanging != null && selections.Count > 0)
            {
                SelectedObjectsChanging(this, selections);
            }
            foreach (Selection selection in selections)
            {
                IBaseObject selected = selection.BaseObject ?? baseObject;
                if (selected != null && !m_selectedObjects.Contains(selected))
                {
                    m_selectedObjects.Add(selected);
                }
            }
            OnSelectedObjectsChanged();
        }

        public void ClearSelection()
        {
            m_selectedObjects.Clear();
            OnSelectedObjectsChanged();
        }

        private void OnSelectedObjectsChanged()
        {
            var handler = SelectedObjectsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>True when exactly one group is selected.</summary>
        public bool SelectedObjectsAreOneGroup
        {
            get { return m_selectedObjects.Count == 1 && m_selectedObjects[0] is BGroup; }
        }

        public void DeleteSelectedObjects()
        {
            if (m_selectedObjects.Count == 0)
            {
                return;
            }
            var selection = new List<IBaseObject>(m_selectedObjects);
            DocUndoManager.OpenEntry(UndoManager.UndoType.DeleteElement, "Delete", null);
            try
            {
                foreach (IBaseObject baseObject in selection)
                {
                    Remove(baseObject, UndoMode.Standard);
                }
            }
            finally
            {
                DocUndoManager.CloseEntry();
            }
            ClearSelection();
        }

        #endregion

        #region Clipboard

        /// <summary>Copies the selected objects to the clipboard (as a serialised copy).</summary>
        public void CopySelection()
        {
            if (m_selectedObjects.Count == 0)
            {
                return;
            }
            var copies = new List<IBaseObject>();
            foreach (IBaseObject baseObject in m_selectedObjects)
            {
                var cloneable = baseObject as ICloneable;
                if (cloneable != null)
                {
                    copies.Add((IBaseObject)cloneable.Clone());
                }
            }
            using (var stream = new MemoryStream())
            {
                // What the copies refer to outside themselves is written as a reference, found again where they are pasted.
                new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone, copies)).Serialize(stream, copies.ToArray());
                ModelClipboard.Data = stream.ToArray();
            }
        }

        /// <summary>Copies the selected objects to the clipboard and removes them.</summary>
        public void CutSelection()
        {
            CopySelection();
            DeleteSelectedObjects();
        }

        /// <summary>Inserts the clipboard's objects into the view's active foil and selects them.</summary>
        public void Paste(IView view, bool atOriginalPosition)
        {
            byte[] data = ModelClipboard.Data;
            if (data == null)
            {
                return;
            }
            IBaseObject[] objects;
            using (var stream = new MemoryStream(data))
            {
                objects = (IBaseObject[])new BinaryFormatter().Deserialize(stream);
            }
            BFoil foil = view != null ? view.ActiveFoil : null;
            var baseObjects = new List<IBaseObject>();
            foreach (IBaseObject baseObject in objects)
            {
                // Every paste gets new ids, so that the same clipboard can be pasted again.
                var cloneable = baseObject as ICloneable;
                IBaseObject copy = cloneable != null ? (IBaseObject)cloneable.Clone() : baseObject;
                if (copy is IDifferentPasteable && PasteCopiedObject != null)
                {
                    // Pasted its own way: the copy (its Tag the clipboard's object) goes to the handlers.
                    var pasted = copy as BaseObject;
                    if (pasted != null)
                        pasted.Tag = baseObject;
                    PasteCopiedObject(this, new PasteObjectEventArgs(new Collections.BaseObjectCollList { copy }) { ActiveView = view });
                    continue;
                }
                baseObjects.Add(copy);
            }
            Insert(baseObjects, foil, UndoMode.Standard);
            m_selectedObjects.Clear();
            m_selectedObjects.AddRange(baseObjects);
            OnSelectedObjectsChanged();
        }

        #endregion

        #region Changing the selected objects

        /// <summary>Starts the tool that moves the selection by two points (base and target; byPoint is the variant that picks them on objects).</summary>
        public void MoveSelection(IView view, bool byPoint)
        {
            // An object that allows no move of its own is moved by the tool it gives for its pivot handle (a dormer's is rebuilt where the point falls).
            var element = m_selectedObjects.Count == 1 ? m_selectedObjects[0] as BaseObject : null;
            Tool tool = element != null && !element.IsMutableBy(Modifications.Move) ? element.GetMutationTool(Modifications.PIVOT) : null;
            if (tool != null)
            {
                ToolStack.Push(tool, true);
                return;
            }
            StartTransformTool(ToolTransformSelection.TransformKind.Move, AxisType.Z, false, "Move");
        }

        /// <summary>Starts the tool that mirrors the selection (or a copy of it) about a line of two points, or about a point.</summary>
        public void MirrorSelection(IView view, bool alongAxis, bool copy)
        {
            StartTransformTool(alongAxis ? ToolTransformSelection.TransformKind.Mirror : ToolTransformSelection.TransformKind.MirrorAtPoint,
                               AxisType.Z, copy, "Mirror");
        }

        /// <summary>Starts the tool that rotates the selection about the given axis by three points.</summary>
        public void RotateSelection(IView view, AxisType axis, bool byPoint)
        {
            StartTransformTool(ToolTransformSelection.TransformKind.Rotate, axis, false, "Rotate");
        }

        /// <summary>Rotation in the view's plane: about the z axis in the plan.</summary>
        public void RotateSelectionInViewPlane(IView view, bool byPoint)
        {
            RotateSelection(view, AxisType.Z, byPoint);
        }

        private void StartTransformTool(ToolTransformSelection.TransformKind kind, AxisType axis, bool copy, string undoText)
        {
            if (m_selectedObjects.Count == 0)
            {
                return;
            }
            ToolStack.Push(new ToolTransformSelection(this, kind, axis, copy, undoText), true);
        }

        /// <summary>Transforms the selected objects, or copies of them (the originals stay selected), as one undo entry.</summary>
        public void TransformSelection(Matrix4 matrix, bool copy, string undoText)
        {
            var selection = new List<IBaseObject>(m_selectedObjects);
            DocUndoManager.OpenEntry(UndoManager.UndoType.TRANSFORMATION, undoText, null);
            try
            {
                var copies = new List<IBaseObject>();
                foreach (IBaseObject baseObject in selection)
                {
                    var element = baseObject as BaseObject;
                    if (element == null)
                    {
                        continue;
                    }
                    if (copy)
                    {
                        var clone = (BaseObject)element.Clone();
                        clone.Transform(matrix, false);
                        Insert(clone, BaseObject.ContainerOf(element), UndoMode.Standard, false);
                        copies.Add(clone);
                    }
                    else
                    {
                        // The element's state before the move is kept whether or not its Transform records it (a roof's rebuilds its tree).
                        DocUndoManager.AddElement(element);
                        element.Transform(matrix, true);
                        OnBaseObjectModified(element, BaseObjectEventDescription.Set, null);
                    }
                }
            }
            finally
            {
                DocUndoManager.CloseEntry();
            }
            Modified = true;
        }

        /// <summary>Puts the selected objects of one container into a new group in their place.</summary>
        public void GroupSelectedObjects(IView view)
        {
            if (m_selectedObjects.Count < 2)
            {
                return;
            }
            var selection = new List<IBaseObject>(m_selectedObjects);
            IBaseObject container = BaseObject.ContainerOf(selection[0]);
            var group = new BGroup(this);
            DocUndoManager.OpenEntry(UndoManager.UndoType.Group, "Group", null);
            try
            {
                foreach (IBaseObject baseObject in selection)
                {
                    Remove(baseObject, UndoMode.Standard);
                }
                // The members go into the group before it is inserted, so the group's undo step restores them with it.
                foreach (IBaseObject baseObject in selection)
                {
                    group.BaseObjectList.Add(baseObject);
                }
                Insert(group, container, UndoMode.Standard, false);
            }
            finally
            {
                DocUndoManager.CloseEntry();
            }
            Select(group, false);
        }

        /// <summary>Replaces each selected group by its members.</summary>
        public void UngroupSelectedObjects(IView view)
        {
            var groups = new List<BGroup>();
            foreach (IBaseObject baseObject in m_selectedObjects)
            {
                var group = baseObject as BGroup;
                if (group != null)
                {
                    groups.Add(group);
                }
            }
            if (groups.Count == 0)
            {
                return;
            }
            m_selectedObjects.Clear();
            DocUndoManager.OpenEntry(UndoManager.UndoType.Group, "Ungroup", null);
            try
            {
                foreach (BGroup group in groups)
                {
                    IBaseObject container = BaseObject.ContainerOf(group);
                    var members = new List<IBaseObject>(group.BaseObjectList);
                    Remove(group, UndoMode.Standard);
                    foreach (IBaseObject member in members)
                    {
                        var copy = (IBaseObject)((BaseObject)member).CloneUndo();
                        Insert(copy, container, UndoMode.Standard, false);
                        m_selectedObjects.Add(copy);
                    }
                }
            }
            finally
            {
                DocUndoManager.CloseEntry();
            }
            OnSelectedObjectsChanged();
        }

        #endregion

        /// <summary>The changes that all the selected objects allow (none without a selection).</summary>
        public Modifications GetSelectedObjectsModifications()
        {
            if (m_selectedObjects.Count == 0)
            {
                return Modifications.Unknown;
            }
            return Modifications.Move | Modifications.CopyMove | Modifications.CopyMultiple | Modifications.Mirror
                 | Modifications.Rotate | Modifications.RotateViewPlane | Modifications.RotateXAxis
                 | Modifications.RotateYAxis | Modifications.RotateZAxis | Modifications.Priority;
        }

        /// <summary>
        /// Shows the properties of the selected object (of the document without a selection). The reroute handlers may
        /// show another object's dialog for the selection instead (a roof's for its surface). A tree element confirmed
        /// in its dialog, and each object the reroute changed, has its tree updated.
        /// </summary>
        public void PropertiesDialog(IViewMap viewMap)
        {
            IWin32Window owner = viewMap != null ? viewMap.ViewForm : null;
            if (m_selectedObjects.Count > 0 && ReroutePropertiesDialog != null)
            {
                var reroute = new Brivelin.CyGUI.Base.ReroutePropertiesDialogEventArgs { SelectedObjects = m_selectedObjects.Cast<IBaseObject>().ToList() };
                ReroutePropertiesDialog(this, reroute);
                if (reroute.called)
                {
                    if (reroute.DialogResult == DialogResult.OK)
                        UpdateTrees(reroute.ChangedObjects);
                    return;
                }
            }
            var selected = m_selectedObjects.Count == 1 ? m_selectedObjects[0] as BaseObject : null;
            if (selected != null)
            {
                if (selected.ShowDialog(owner) == DialogResult.OK && selected is IAECTreeElement)
                    UpdateTrees(new IBaseObject[] { selected });
            }
            else
            {
                ShowDialog(owner);
            }
        }

        private static void UpdateTrees(IEnumerable<IBaseObject> changed)
        {
            foreach (AECElement element in changed.OfType<AECElement>())
                element.UpdateTree(UndoMode.Standard, null, false, true, true);
        }

        /// <summary>Inserts an object that belongs to one view only: into the view's foil (or the active foil).</summary>
        public void InsertExclusively(IBaseObject baseObject, IViewMap viewMap, string name)
        {
            Insert(baseObject, ExclusiveFoil(viewMap), name);
        }

        public void InsertExclusively(IBaseObject baseObject, IViewMap viewMap, UndoMode undoMode)
        {
            Insert(baseObject, ExclusiveFoil(viewMap), undoMode);
        }

        private IBaseObject ExclusiveFoil(IViewMap viewMap)
        {
            if (viewMap == null)
                return null;
            return (IBaseObject)viewMap.ViewFoil ?? viewMap.ActiveFoil;
        }

        public void ViewManRemove(BaseObject baseObject)
        {
            ViewManRemove(baseObject, true);
        }

        public void ViewManInsert(BaseObject baseObject)
        {
            ViewManInsert(baseObject, true);
        }

        /// <summary>Selects an object (added to the selection or alone).</summary>
        public void SelectObject(IBaseObject baseObject, bool addToSelection)
        {
            Select(baseObject, addToSelection);
        }

        /// <summary>Takes an object out of the views' representation (before its drawing order changes).</summary>
        public void ViewManRemove(BaseObject baseObject, bool redraw)
        {
            // The stand-in's views draw the document's objects anew on each redraw: they hold no representation to take out.
        }

        /// <summary>Puts an object into the views' representation again and redraws them.</summary>
        public void ViewManInsert(BaseObject baseObject, bool redraw)
        {
            Modified = true;
            if (redraw)
            {
                foreach (IView view in m_views)
                {
                    if (view.ViewMap != null)
                    {
                        view.ViewMap.UpdateView();
                    }
                }
            }
        }

        #region Reading and writing

        /// <summary>What is written to a document file.</summary>
        public DocumentData GetDocumentData()
        {
            return new DocumentData
            {
                DocumentGuid = DocumentGuid,
                Objects = m_documentGroup.BaseObjectList.Where(o => !IsListedFoil(m_documentGroup, o)).ToArray(),
                Foils = m_foilShell.BaseObjectList.ToArray(),
                Properties = new Dictionary<string, string>(m_properties),
                ViewMans = m_viewMans.ToArray(),
                Views = m_views.Where(v => v.ViewMap.ViewFoil != null).Select(v => new[] { v.ViewGuid, v.ViewMap.ViewMan.ViewManGuid, v.ViewMap.ViewFoil.ObjectGuid,
                                                                                          v.ActiveFoil != null ? v.ActiveFoil.ObjectGuid : Guid.Empty }).ToList(),
            };
        }

        /// <summary>Of each view the document was read with: its id and those of its view manager, view foil and active foil.</summary>
        internal List<Guid[]> LoadedViews { get; private set; } = new List<Guid[]>();

        /// <summary>Takes over the objects read from a document file.</summary>
        public void SetDocumentData(DocumentData data)
        {
            DocumentGuid = data.DocumentGuid;
            m_documentGroup.BaseObjectList.Clear();
            m_foilShell.BaseObjectList.Clear();
            foreach (IBaseObject baseObject in data.Objects)
            {
                m_documentGroup.BaseObjectList.Add(baseObject);
            }
            foreach (IBaseObject foil in data.Foils)
            {
                m_foilShell.BaseObjectList.Add(foil);
            }
            m_documentGroup.Document = this;
            m_foilShell.Document = this;
            m_viewMans.Clear();
            m_viewMans.AddRange(data.ViewMans ?? new ViewMan[0]);
            m_viewMans.ForEach(viewMan => viewMan.Document = this);
            LoadedViews = data.Views ?? new List<Guid[]>();
            ListFoils();
            m_properties.Clear();
            if (data.Properties != null)
            {
                foreach (var pair in data.Properties)
                {
                    m_properties[pair.Key] = pair.Value;
                }
            }
            DocUndoManager.Clear();
            m_selectedObjects.Clear();
            Modified = false;
        }

        #endregion

        /// <summary>Shows the document's properties dialog.</summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dialog = new DocumentPropertiesDialog(this))
            {
                return dialog.ShowDialog(owner);
            }
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }


        /// <summary>Moves each object by its translation (the one at its index); with withUndo as one undo step.</summary>
        public virtual void MoveObjects(BaseObjectCollList baseObjects, Brivelin.CyMath.Collections.Vector3List translations, bool withUndo)
        {
            if (withUndo)
                DocUndoManager.OpenEntry(UndoManager.UndoType.ChangeElement, "Move");
            try
            {
                for (int i = 0; i < baseObjects.Count && i < translations.Count; i++)
                    MoveObject(baseObjects[i], translations[i], withUndo);
            }
            finally
            {
                if (withUndo)
                    DocUndoManager.CloseEntry();
            }
        }

        /// <summary>Gives each object the shape of its reshape data (the one at its index); with createUndoEntry as one undo step.</summary>
        public virtual void ReshapeObjects(BaseObjectCollList baseObjects, List<BaseObjectEventDataReshaped> reshapeData, bool createUndoEntry)
        {
            if (createUndoEntry)
                DocUndoManager.OpenEntry(UndoManager.UndoType.ChangeElement, "Reshape");
            try
            {
                for (int i = 0; i < baseObjects.Count && i < reshapeData.Count; i++)
                {
                    if (createUndoEntry)
                        DocUndoManager.AddElement(baseObjects[i]);
                    ReshapeObject(baseObjects[i], reshapeData[i], false);
                }
            }
            finally
            {
                if (createUndoEntry)
                    DocUndoManager.CloseEntry();
            }
        }

        /// <summary>Mirrors each object (by its own Mirror) at the axis through the centre; with createUndoEntry as one undo step.</summary>
        public virtual void MirrorObjects(BaseObjectCollList baseObjects, Vector3 center, Vector3 axis, bool createUndoEntry)
        {
            if (createUndoEntry)
                DocUndoManager.OpenEntry(UndoManager.UndoType.ChangeElement, "Mirror");
            try
            {
                foreach (IBaseObject baseObject in baseObjects)
                    MirrorObject(baseObject, center, axis, createUndoEntry);
            }
            finally
            {
                if (createUndoEntry)
                    DocUndoManager.CloseEntry();
            }
        }

        /// <summary>Mirrors the object (by its own Mirror) at the axis through the centre.</summary>
        public virtual void MirrorObject(IBaseObject baseObject, Vector3 center, Vector3 axis, bool createUndoEntry)
        {
            BaseObject mirrored = baseObject as BaseObject;
            if (mirrored == null)
                return;
            mirrored.Mirror(center, axis, createUndoEntry);
            Modified = true;
            OnBaseObjectModified(mirrored, BaseObjectEventDescription.Set, null);
        }

        /// <summary>Gives an element the shape its reshape data carry; with createUndoEntry its state before is an undo entry.</summary>
        public virtual void ReshapeObject(IBaseObject obj, BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
        {
            if (createUndoEntry)
            {
                DocUndoManager.AddOneEntry(UndoRedo.UndoManager.UndoType.ChangeElement, obj);
            }
            AECElement element = obj as AECElement;
            if (element != null)
            {
                element.Reshape(reshapeData, false);
            }
        }

        /// <summary>True once the document manager has closed the document.</summary>
        public virtual bool IsDisposed { get; set; }

        /// <summary>The document's views whose window is shown.</summary>
        public virtual int VisibleViewCount
        {
            get { return Views.Cast<IView>().Count(v => !(v is System.Windows.Forms.Control control) || control.Visible); }
        }
	}
}
