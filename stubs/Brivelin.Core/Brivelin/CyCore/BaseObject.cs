// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Base of every object of a document's model. Objects are written to and read from document files
    /// through their serialisation (GetObjectData and the serialisation constructor).
    /// </summary>
    [Serializable]
    public class BaseObject : IBaseObject, ISerializable, ICloneable, IDeserializationCallback
    {
        [NonSerialized] private Document m_document;
        [NonSerialized] private IBaseObject m_parent;
        [NonSerialized] private IBaseObject[] m_deserializedChildren;
        [NonSerialized] private List<KeyValuePair<System.Reflection.FieldInfo, object>> m_deserializedFields;
        [NonSerialized] private List<KeyValuePair<System.Reflection.FieldInfo, Guid>> m_references;
        protected Guid objectGuid = Guid.NewGuid();
        private string m_name;
        protected BaseObjectList baseObjectList;
        /// <summary>The object's properties (those its dialog shows).</summary>
        protected Collections.BasePropertiesCollList objectProps = new Collections.BasePropertiesCollList();

        /// <summary>The object's placement (its move and rotation into the model).</summary>
        public virtual Transform3D Transformation { get; set; } = new Transform3D();

        public delegate void CursorRequestEventHandler(BaseObject sender, CursorRequestEventArgs e);

        /// <summary>Asks the plug-ins for the cursor a tool shows for an object of theirs.</summary>
        public static event CursorRequestEventHandler CursorRequest;

        /// <summary>The object's 3D representation; a plain object has none.</summary>
        public virtual CyVisu.Public.ISceneNode GetVisualizationObject()
        {
            return null;
        }

        /// <summary>Any object a tool or handler attaches to this one (not saved).</summary>
        [field: NonSerialized]
        public object Tag { get; set; }

        public BaseObject()
        {
            objectProps.Owner = this;
            baseObjectList = new BaseObjectList(this);
        }

        public BaseObject(Document document) : this()
        {
            m_document = document;
        }

        /// <summary>Copy: the same values and copies of the children, under a new id.</summary>
        public BaseObject(BaseObject source) : this(source.Document)
        {
            m_name = source.m_name;
            Transformation = new Transform3D(source.Transformation);
            foreach (BaseProperties properties in source.objectProps)
            {
                objectProps.Add((BaseProperties)properties.Clone());
            }
            foreach (IBaseObject child in source.BaseObjectList)
            {
                var clone = child is ICloneable ? ((ICloneable)child).Clone() as IBaseObject : null;
                if (clone != null)
                {
                    baseObjectList.Add(clone);
                }
            }
        }

        protected BaseObject(SerializationInfo info, StreamingContext context)
        {
            objectGuid = (Guid)info.GetValue("ObjectGuid", typeof(Guid));
            m_name = info.GetString("Name");
            baseObjectList = new BaseObjectList(this);
            objectProps = (Collections.BasePropertiesCollList)info.GetValue("Properties", typeof(Collections.BasePropertiesCollList));
            // The children are complete only when the whole graph is read: they join the list then.
            m_deserializedChildren = (IBaseObject[])info.GetValue("Children", typeof(IBaseObject[]));
            // The fields of the object's classes, written by GetObjectData; set here and again once the graph is read
            // (after the classes' own constructors, and with arrays and lists read after the object complete).
            m_deserializedFields = new List<KeyValuePair<System.Reflection.FieldInfo, object>>();
            var fields = SerializedFields(GetType()).ToDictionary(f => FieldKey(f));
            foreach (SerializationEntry entry in info)
            {
                System.Reflection.FieldInfo field;
                if (fields.TryGetValue(entry.Name, out field))
                    m_deserializedFields.Add(new KeyValuePair<System.Reflection.FieldInfo, object>(field, entry.Value));
            }
            SetDeserializedFields();
        }

        /// <summary>The instance fields that the object's classes save (all but those marked NonSerialized and those written above; of the base its drawing priority).</summary>
        private static IEnumerable<System.Reflection.FieldInfo> SerializedFields(Type type)
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                                         System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            for (; type != null && typeof(BaseObject).IsAssignableFrom(type); type = type.BaseType)
                foreach (System.Reflection.FieldInfo field in type.GetFields(flags))
                    if (!field.IsNotSerialized && (type != typeof(BaseObject) || field.Name.Contains("k__BackingField") || field.Name == "drawingPriority"))
                        yield return field;
        }

        private static string FieldKey(System.Reflection.FieldInfo field)
        {
            return "Field:" + field.DeclaringType.FullName + "." + field.Name;
        }

        private void SetDeserializedFields()
        {
            foreach (var pair in m_deserializedFields)
            {
                var reference = pair.Value as ObjectReference;
                if (reference == null)
                    pair.Key.SetValue(this, pair.Value);
                else
                    (m_references = m_references ?? new List<KeyValuePair<System.Reflection.FieldInfo, Guid>>()).Add(
                        new KeyValuePair<System.Reflection.FieldInfo, Guid>(pair.Key, reference.Guid));
            }
        }

        /// <summary>
        /// Stands for an object outside the objects copied (the story a wall stands on, a section's opposite one): the copy
        /// finds it again by its id in the document it joins.
        /// </summary>
        [Serializable]
        private sealed class ObjectReference
        {
            public Guid Guid;
        }

        /// <summary>Whether the object lies in one of the objects being copied (the streaming context's, an object or a list of them); true when none are named.</summary>
        private static bool IsCopied(IBaseObject baseObject, object copied)
        {
            var roots = copied is IBaseObject ? new[] { copied } : copied as System.Collections.IEnumerable;
            if (roots == null)
                return true;
            for (IBaseObject container = baseObject; container != null; container = ContainerOf(container))
                foreach (object root in roots)
                    if (root == container)
                        return true;
            return false;
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (m_deserializedFields != null)
            {
                m_references = null;
                SetDeserializedFields();
                m_deserializedFields = null;
            }
            // The properties read belong to the object read (their list's owner and parent are not written).
            if (objectProps != null && objectProps.Owner == null)
            {
                objectProps.Owner = this;
                foreach (BaseProperties properties in objectProps)
                    if (properties != null)
                        properties.Parent = this;
            }
            if (m_deserializedChildren == null)
            {
                return;
            }
            foreach (IBaseObject child in m_deserializedChildren)
            {
                baseObjectList.Add(child);
            }
            m_deserializedChildren = null;
            // A view's foil and its objects, of a document being opened, finish once the document is complete, shown in its views.
            if (ReadObjects != null && (this is BView || Container is BView))
                ReadObjects.Add(this);
            else
                OnDeserializationFinished();
            OnDeserialization(sender);
        }

        /// <summary>While a document is opened (DocManager.OpenDocument): the views' foils and objects read, in the order they were read.</summary>
        [ThreadStatic]
        internal static List<BaseObject> ReadObjects;

        /// <summary>Called once the object and its children are read.</summary>
        public virtual void OnDeserialization(object sender)
        {
        }

        /// <summary>Releases what the object holds besides its model data.</summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>The title of the object's properties dialog: its type's name, with its name if it has one.</summary>
        public virtual string DialogTitle
        {
            get { return string.IsNullOrEmpty(Name) ? GetTypeName(TypeNameCase.Title) : GetTypeName(TypeNameCase.Title) + " " + Name; }
        }

        /// <summary>Whether views draw the object pale (as not on the active foil).</summary>
        public virtual bool IsPale(IViewMap viewMap)
        {
            return viewMap != null && viewMap.ActiveFoil != null && Foil != null && Foil != viewMap.ActiveFoil;
        }

        /// <summary>Takes over what the object keeps when it is changed.</summary>
        public virtual void UpdateModified(BaseObjectEventArgs eventArgs)
        {
        }

        /// <summary>Whether texts are measured the old way (without the font's padding).</summary>
        protected bool OldTextMeasure { get; set; }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ObjectGuid", objectGuid);
            info.AddValue("Name", m_name);
            info.AddValue("Properties", objectProps);
            info.AddValue("Children", baseObjectList.ToArray());
            foreach (System.Reflection.FieldInfo field in SerializedFields(GetType()))
            {
                object value = field.GetValue(this);
                Guid reference = Guid.Empty;
                if (value is BaseObject && !IsCopied((BaseObject)value, context.Context))
                    reference = ((BaseObject)value).ObjectGuid;
                else if (value == null && m_references != null)
                    reference = m_references.Find(r => r.Key == field).Value;
                info.AddValue(FieldKey(field), reference != Guid.Empty ? new ObjectReference { Guid = reference } : value);
            }
        }

        public Guid ObjectGuid
        {
            get { return objectGuid; }
            set { objectGuid = value; }
        }

        /// <summary>The foil the object lies in: the nearest foil among its parents.</summary>
        public virtual BFoil Foil
        {
            get
            {
                if (m_foil != null)
                    return m_foil;
                IBaseObject parent = Container;
                while (parent != null && !(parent is BFoil))
                    parent = (parent as BaseObject)?.Container;
                return parent as BFoil;
            }
        }

        /// <summary>The text that names the object in tool tips: its name, else its type.</summary>
        public virtual string GetToolTipInfoObjectText()
        {
            return string.IsNullOrEmpty(Name) ? GetType().Name : Name;
        }

        /// <summary>The display name of the object's type (its registered name, else the class name).</summary>
        public virtual string GetTypeName(TypeNameCase nameCase)
        {
            foreach (ObjectTypeRegistration registration in Application.BaseObjectTypes)
                if (registration.ObjectType == GetType())
                    return registration.TypeName;
            return GetType().Name;
        }

        /// <summary>Starts changing the object; returns whether this call opened the update (else one is running).</summary>
        public bool InitializeUpdate()
        {
            if (m_updating)
                return false;
            m_updating = true;
            return true;
        }

        /// <summary>Ends the update that InitializeUpdate opened (when it returned true).</summary>
        public virtual void FinalizeUpdate(bool initialized)
        {
            if (initialized)
                m_updating = false;
        }

        [NonSerialized]
        private bool m_updating;

        /// <summary>The level of the object it is inserted into (its story's, at the top).</summary>
        public virtual double Level
        {
            get { return Container != null ? Container.Level : 0.0; }
        }

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>The document (the name the objects of the plug-ins read it by).</summary>
        protected Document objectDocument
        {
            get { return m_document; }
        }

        /// <summary>The foil the object lies in (the name the objects of the plug-ins read it by).</summary>
        protected BFoil objectFoil
        {
            get { return Foil; }
        }

        /// <summary>The id of the foil the object lies in (empty when it lies in none).</summary>
        protected Guid objectFoilGuid
        {
            get { return Foil == null ? Guid.Empty : Foil.ObjectGuid; }
        }

        /// <summary>The id of the foil the object lies in (empty when it lies in none).</summary>
        public Guid FoilGuid
        {
            get { return objectFoilGuid; }
        }

        /// <summary>The document; setting it hands it down to the children.</summary>
        public Document Document
        {
            get { return m_document; }
            set
            {
                m_document = value;
                if (value != null && m_references != null)
                {
                    // The objects a copy refers to outside itself, found in the document it joins.
                    foreach (var reference in m_references.ToArray())
                    {
                        BaseObject found = value.FindObject(reference.Value);
                        if (found != null && reference.Key.FieldType.IsInstanceOfType(found))
                        {
                            reference.Key.SetValue(this, found);
                            m_references.Remove(reference);
                        }
                    }
                }
                foreach (IBaseObject child in baseObjectList)
                {
                    child.Document = value;
                    child.Parent = this;
                }
            }
        }

        /// <summary>
        /// The element the object belongs to. A foil holds its elements but is not their parent:
        /// setting a foil (as its list does) records the foil the object lies in, the parent stays.
        /// </summary>
        public IBaseObject Parent
        {
            get { return m_parent; }
            set
            {
                if (value is BFoil && !(this is BFoil))
                {
                    m_foil = (BFoil)value;
                    return;
                }
                m_parent = value;
                if (value != null)
                    m_foil = null;
            }
        }

        [NonSerialized] private BFoil m_foil;

        /// <summary>The object whose list holds this one: its parent, else the foil it lies in.</summary>
        internal IBaseObject Container
        {
            get { return m_parent ?? m_foil; }
        }

        /// <summary>Whether the object is an element of a tree that its foil's list also holds.</summary>
        internal bool KeptInFoil
        {
            get { return m_parent != null && m_foil != null; }
        }

        /// <summary>Forgets the foil the object lay in (once its foil's list no longer holds it).</summary>
        internal void LeaveFoil()
        {
            m_foil = null;
        }

        /// <summary>The object whose list holds <paramref name="baseObject"/>.</summary>
        internal static IBaseObject ContainerOf(IBaseObject baseObject)
        {
            return baseObject is BaseObject ? ((BaseObject)baseObject).Container : baseObject.Parent;
        }

        /// <summary>Takes <paramref name="child"/> out of this object's children.</summary>
        public virtual void RemoveChildElement(IBaseObject child, bool createUndo)
        {
            if (child == null)
                return;
            if (Foil != null && Foil != this && child is Brivelin.CyAEC.Elements.IAECElement)
                Foil.RemoveTree(child, true);
            baseObjectList.Remove(child);
            if (child.Parent == this)
                child.Parent = null;
        }

        /// <summary>Whether the object belongs to one view only, not to the model.</summary>
        public virtual bool IsViewSpecific { get; set; }

        /// <summary>Whether the object allows the change.</summary>
        public virtual bool IsMutableBy(Modifications modification)
        {
            return true;
        }

        /// <summary>The tool that makes the change on the object (a move of its pivot handle), or null: the core changes it itself.</summary>
        public virtual Tools.Tool GetMutationTool(Modifications modification)
        {
            return null;
        }

        public BaseObjectList BaseObjectList
        {
            get { return baseObjectList; }
        }

        /// <summary>The order in which views draw the object (higher on top).</summary>
        public int DrawingPriority
        {
            get { return drawingPriority; }
            set { drawingPriority = value; }
        }

        protected int drawingPriority;

        /// <summary>
        /// Shows the object's properties dialog over the data that <see cref="PreparePageDialog"/> hands
        /// out (no data: no dialog, Cancel): the pages that the data and the plug-ins add for it, else a property
        /// grid; on OK the edited data is applied to the object.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public virtual System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            // The dialog the object's data is prepared for (it may give it its title).
            var pageDialog = new CyGUI.Base.CyPageDialog { Text = ToString() };
            System.Collections.IList data = PreparePageDialog(new CyGUI.Base.CyDialogPageArgs(pageDialog, pageDialog.PageContainer, null));
            if (data == null)
            {
                return System.Windows.Forms.DialogResult.Cancel;
            }
            if (System.Linq.Enumerable.All(System.Linq.Enumerable.Cast<object>(data), item => item is CyGUI.Base.CyDialogData))
            {
                System.Windows.Forms.DialogResult pagesResult = PropertiesDialog.ShowPages(owner, System.Linq.Enumerable.OfType<CyGUI.Base.CyDialogData>(data), pageDialog.Text, false);
                if (pagesResult == System.Windows.Forms.DialogResult.OK)
                {
                    ApplyDataToObject(data, new CyGUI.Base.CyDialogChangeEventArgs(CyGUI.Base.DialogChangeReason.DataChanged, null));
                }
                return pagesResult;
            }
            using (var dialog = new PropertiesDialog(data, ToString()))
            {
                System.Windows.Forms.DialogResult result = dialog.ShowDialog(owner);
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    ApplyDataToObject(data, new CyGUI.Base.CyDialogChangeEventArgs(CyGUI.Base.DialogChangeReason.DataChanged, null));
                }
                return result;
            }
        }

        /// <summary>The data the object's properties dialog edits: copies of its properties.</summary>
        public virtual System.Collections.IList PreparePageDialog(CyGUI.Base.CyDialogPageArgs args)
        {
            return GetDataFromObject(true);
        }

        /// <summary>Takes the data edited in the object's dialog into the object.</summary>
        public virtual bool ApplyDataToObject(System.Collections.IList dataObjects, CyGUI.Base.CyDialogChangeEventArgs eventArgs)
        {
            ApplyData(dataObjects);
            return true;
        }

        public virtual bool ApplyDataToObject(CyGUI.Base.CyDialogData data, CyGUI.Base.CyDialogChangeEventArgs eventArgs)
        {
            return ApplyDataToObject(new System.Collections.ArrayList { data }, eventArgs);
        }

        /// <summary>A copy under new ids (used by copy and paste).</summary>
        public Collections.BasePropertiesCollList Properties
        {
            get { return objectProps; }
        }

        public virtual void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            Transform(Matrix4.Rotation(center, axis, angle), createUndoEntry);
        }

        /// <summary>Mirrors the object at the vertical plane through the centre whose normal is the axis (its callers hand the mirror line's normal).</summary>
        public virtual void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
            var mirror = new Matrix4();
            mirror.InitMirrored(center, axis);
            Transform(mirror, createUndoEntry);
        }

        /// <summary>Mirrors the object at the plane.</summary>
        public virtual void Mirror(Plane plane, bool createUndoEntry)
        {
            Vector3 n = Vector3.Normalize(plane.Normal);
            Vector3 c = plane.Point;
            var reflection = new Matrix34(
                1 - 2 * n.x * n.x, -2 * n.x * n.y, -2 * n.x * n.z,
                -2 * n.x * n.y, 1 - 2 * n.y * n.y, -2 * n.y * n.z,
                -2 * n.x * n.z, -2 * n.y * n.z, 1 - 2 * n.z * n.z,
                0, 0, 0);
            Transform(new Matrix4(Matrix34.Translation(-c.x, -c.y, -c.z) * reflection * Matrix34.Translation(c)), createUndoEntry);
        }

        /// <summary>Inserts the object's plan representation into the view manager (none unless a type draws one).</summary>
        public virtual void Insert2DRep(ViewMan2D viewMan)
        {
        }

        public virtual void Insert3DRep(ViewMan3D viewMan)
        {
        }

        /// <summary>Takes the object's representations out of the view manager.</summary>
        public virtual void RemoveRepresentation(ViewMan viewMan, bool redraw)
        {
            ViewMan2D viewMan2D = viewMan as ViewMan2D;
            if (viewMan2D != null)
            {
                viewMan2D.RemoveV2DObjects(this);
            }
        }

        /// <summary>Copies of the object's properties, for a properties dialog.</summary>
        public virtual System.Collections.IList GetDataFromObject(bool deepCopyDataObjects)
        {
            var data = new Collections.BasePropertiesCollList(this, objectProps.Count);
            foreach (BaseProperties properties in objectProps)
            {
                data.Add(deepCopyDataObjects ? (BaseProperties)properties.Clone() : properties);
            }
            var dataObjects = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<CyGUI.Base.CyDialogData>(data));
            foreach (BaseProperties properties in data)
                properties.DialogDataObjects = dataObjects;
            return data;
        }

        /// <summary>Takes the edited properties back into the object.</summary>
        public void ApplyData(System.Collections.IList data)
        {
            ApplyingDataCancelEventArgs applying = new ApplyingDataCancelEventArgs(data);
            OnApplyingData(applying);
            if (applying.Cancel)
                return;
            foreach (BaseProperties edited in data)
            {
                // An object may hold several properties of a type (a dormer's walls): each goes back to its own sub type's.
                BaseProperties own = objectProps.Find(p => p != null && p.GetType() == edited.GetType() && p.ObjectSubType == edited.ObjectSubType);
                if (own != null && own != edited)
                {
                    edited.CopyValuesTo(own);
                }
            }
            OnAppliedData(new AppliedDataEventArgs(data));
        }

        protected virtual void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
        }

        /// <summary>Tells the object that its own properties were changed in place (as after ApplyData).</summary>
        public virtual void FireAppliedData(object sender)
        {
            OnAppliedData(new AppliedDataEventArgs(objectProps));
        }

        /// <summary>The version the object is written with.</summary>
        public int ObjectVersion { get; set; }

        /// <summary>Whether the object is hidden.</summary>
        public bool IsHide { get; set; }

        /// <summary>Whether the object is selected.</summary>
        public bool IsSelected
        {
            get { return objectSelected; }
            set { objectSelected = value; }
        }

        [NonSerialized] protected bool objectSelected;

        /// <summary>Whether the object is shown highlighted (under the cursor).</summary>
        [NonSerialized] protected bool objectHighlighted;

        /// <summary>The object's state flags.</summary>
        protected BaseObjectFlags objectFlags;

        /// <summary>Shows the object as selected in the view manager.</summary>
        public void Select(ViewMan viewMan)
        {
            IsSelected = true;
        }

        /// <summary>Records the object in the document's undo manager: as an entry of its own, appended to the open entry, or not at all.</summary>
        public void AddUndoEntry(Document.UndoMode undoMode, Brivelin.CyCore.UndoRedo.UndoManager.UndoType undoType)
        {
            Document doc = Document;
            if (doc == null || doc.DocUndoManager == null || undoMode == Document.UndoMode.WithoutUndo)
                return;
            if (undoMode == Document.UndoMode.AppendToEntry && doc.DocUndoManager.CurrentEntry != null)
                doc.DocUndoManager.AddElement(this);
            else
                doc.DocUndoManager.AddOneEntry(undoType, this);
        }

        /// <summary>Before dialog data is applied; setting Cancel keeps the object as it is.</summary>
        protected virtual void OnApplyingData(ApplyingDataCancelEventArgs cancelEventArgs)
        {
        }

        /// <summary>The point a change (move, rotation ...) of the object starts from; null where the object gives none.</summary>
        public virtual Vector3 GetMutationOrigin(Modifications modification)
        {
            return null;
        }

        /// <summary>Adds the offsets the object can be toggled through for the change; false where it has none.</summary>
        public virtual bool AddToggleOffsets(Brivelin.CyMath.Collections.Vector3List toggleOffsets, Modifications modification)
        {
            return false;
        }

        /// <summary>Called on the copy after the object was pasted.</summary>
        public virtual void OnPastedObject(CopyObjectsEventArgs eventArgs)
        {
        }

        /// <summary>The text that describes the object in lists (its type's name).</summary>
        public virtual string ItemDescription
        {
            get { return GetType().Name; }
        }

        /// <summary>Called when the document the object was read with is complete.</summary>
        public virtual void OnDeserializationFinished()
        {
        }

        /// <summary>Builds the object's 3D scene node; plain objects have none.</summary>
        public virtual Brivelin.CyVisu.Public.ISceneNode CreateVisualizationObject()
        {
            return null;
        }

        public virtual object Clone()

        {
            var clone = (BaseObject)CloneUndo();
            clone.RenewGuids();
            return clone;
        }

        /// <summary>A copy with the same ids, kept by the undo manager to restore this object's state.</summary>
        public virtual object CloneUndo()
        {
            return SerializedCopy();
        }

        /// <summary>A deep copy (with its children) through serialization, with the same ids.</summary>
        protected BaseObject SerializedCopy()
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone, this));
                formatter.Serialize(stream, this);
                stream.Position = 0;
                var clone = (BaseObject)formatter.Deserialize(stream);
                clone.Document = m_document;
                return clone;
            }
        }

        protected void RenewGuids()
        {
            objectGuid = Guid.NewGuid();
            foreach (IBaseObject child in baseObjectList)
            {
                var baseObject = child as BaseObject;
                if (baseObject != null)
                {
                    baseObject.RenewGuids();
                }
            }
        }

        /// <summary>Transforms the object's geometry; the base transforms its children.</summary>
        public virtual void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            if (createUndoEntry && m_document != null)
            {
                m_document.DocUndoManager.AddElement(this);
            }
            foreach (IBaseObject child in baseObjectList)
            {
                var baseObject = child as BaseObject;
                if (baseObject != null)
                {
                    baseObject.Transform(matrix, false);
                }
            }
        }

        public override string ToString()
        {
            return m_name ?? GetType().Name;
        }

        /// <summary>The object whose change of the kind carries this one along (its parent object, not the foil it lies on), else null.</summary>
        public virtual BaseObject GetMutationParent(Modifications modification)
        {
            // A foil holds its objects; their changes are their own.
            return Parent is BFoil ? null : Parent as BaseObject;
        }

        /// <summary>The object's outline in a plan view (null: it has none of its own).</summary>
        public virtual CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            return null;
        }

        /// <summary>Lets the object find the objects it refers to again after it was read.</summary>
        public virtual void OnReconstructReferences()
        {
        }
	}
}
