// Stand-in for the program's missing core framework.
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class AECElement : BConstructionalElement, IAECElement
	{
		public AECElement CloneWithChildren(TypeList types, bool recursive, Type recursiveStop)
		{
			return CloneWithChildren(types, recursive, recursiveStop, false);
		}

		/// <summary>The element's AEC properties (the first of its properties that is one), or null.</summary>
		public AECProperties GetAECProperties
		{
			get { return objectProps.GetTypedObject(typeof(AECProperties)) as AECProperties; }
		}

		/// <summary>Builds the element's 3D scene node from the faces of its solids; none without faces.</summary>
		public override Brivelin.CyVisu.Public.ISceneNode CreateVisualizationObject()
		{
			var node = new Brivelin.CyVisu.SceneGraph.GeometryNode();
			foreach (Brivelin.CySolid.Solid solid in Solids ?? new Brivelin.CySolid.Collections.SolidCollList())
				node.AddPolygons(solid.FacesPolys());
			node.Name = Name;
			return node.VertexCount > 0 ? node : null;
		}

		/// <summary>Inserts the 2D outline of the element's solid into the view manager; cutting the solid needs the solid kernel, so the stand-in inserts nothing.</summary>
		public virtual void InsertSolid2DRep(ViewMan2D viewMan, Brivelin.CyGUI.Drawing.LineProperties lineProperties, Brivelin.CyCore.Hatchures.HatchFillProperties hatchFillProperties)
		{
		}

		/// <summary>The element that is rebuilt for a change of the tree; null where this one rebuilds nothing.</summary>
		public virtual object GetRebuildElement(object sender, TreeMutationReason reason)
		{
			return null;
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no update data: null).</summary>
		public virtual object GetUpdateData(TreeMutationReason reason)
		{
			return default(object);
		}

		/// <summary>Overridden by the parts' elements that hand the tree their rebuild delegates; the base element hands none.</summary>
		public virtual void InitDelegates(TreeMutationReason reason)
		{
		}

		/// <summary>Overridden by the elements whose solids depend on others; the base element's depend on none.</summary>
		public virtual void OnReconstructSolidGeometry()
		{
		}

		/// <summary>Adds the element to this element's children; returns its index.</summary>
		/// <summary>Adds the child without recording it for undo.</summary>
		public int AddChildElement(IAECElement childElement)
		{
			return AddChildElement(childElement, false);
		}

		public virtual int AddChildElement(IAECElement childElement, bool undoRedo)
		{
			BaseObjectList.Add(childElement);
			childElement.Parent = this;
			if (Foil != null)
				Foil.InsertTree(childElement, true);
			return BaseObjectList.Count - 1;
		}

		public override ISceneNode GetVisualizationObject()
		{
			return CreateVisualizationObject();
		}

		/// <summary>
		/// Moves the element's own frame (its transformation) by the translation, z included. Its
		/// children are not moved: an element that keeps geometry of its own or in its children (a
		/// roof's sections, an area's outlines) moves that in its override.
		/// </summary>
		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			if (createUndoEntry && Document != null)
				Document.DocUndoManager.AddElement(this);
			Transformation.Move(translation);
		}

		/// <summary>Overridden by the elements that have solids; the base element builds none.</summary>
		public override void ConstructSolidGeometry()
		{
		}

		/// <summary>Overridden by the elements that answer their objects' notifications; the base element answers none.</summary>
		protected virtual void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
		{
		}

		/// <summary>Overridden by the parts' tree elements, which take a bough out of their tree; the base element holds no tree.</summary>
		public virtual void RemoveBough(AECElement treeElement, Document.UndoMode undoMode)
		{
		}

		/// <summary>Overridden by the elements that refer to others by id; the base element refers to none.</summary>
		public override void OnReconstructReferences()
		{
		}

		/// <summary>The tool tip of the element: its name, else its type.</summary>
		public virtual ObjectToolTipInfo GetToolTipInfo()
		{
			return new ObjectToolTipInfo(this, GetToolTipInfoObjectText());
		}

		/// <summary>The constraint a tool keeps while it changes the element (null: none).</summary>
		public virtual Brivelin.CyCore.Tools.ToolConstraint GetMutationConstraint(Brivelin.CyCore.Tools.Tool tool, Modifications modification)
		{
			return null;
		}

		/// <summary>Gives the element the shape its reshape data carry.</summary>
		public virtual void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
		{
		}

		/// <summary>
		/// A copy of the element with copies of its children (of <paramref name="types"/> when given;
		/// their children too when <paramref name="recursive"/>, except below a <paramref name="recursiveStop"/>);
		/// with <paramref name="guidsBeOver"/> the copies keep the ids of their originals.
		/// </summary>
		public virtual AECElement CloneWithChildren(TypeList types, bool recursive, Type recursiveStop, bool guidsBeOver)
		{
			AECElement clone = (AECElement)Clone();
			clone.Document = Document;
			KeepClonedChildren(this, clone, types, recursive, recursiveStop, guidsBeOver, true);
			return clone;
		}

		private static void KeepClonedChildren(IBaseObject source, IBaseObject clone, TypeList types, bool recursive, Type recursiveStop, bool guidsBeOver, bool top)
		{
			if (guidsBeOver)
				((BaseObject)clone).ObjectGuid = ((BaseObject)source).ObjectGuid;
			IBaseObject[] sourceChildren = source.BaseObjectList.ToArray();
			IBaseObject[] clonedChildren = clone.BaseObjectList.ToArray();
			bool descend = top || (recursive && (recursiveStop == null || !recursiveStop.IsInstanceOfType(source)));
			for (int i = 0; i < clonedChildren.Length; i++)
			{
				bool typed = types == null || types.Any(type => type.IsInstanceOfType(clonedChildren[i]));
				if (!descend || !typed || i >= sourceChildren.Length)
				{
					clone.BaseObjectList.Remove(clonedChildren[i]);
					continue;
				}
				KeepClonedChildren(sourceChildren[i], clonedChildren[i], types, recursive, recursiveStop, guidsBeOver, false);
			}
		}

		/// <summary>False for the base element: only a part's element (the roof merge group) says it is handled by the manager's intersection.</summary>
		public virtual bool IsHandledByAECManagerIntersection()
		{
			return default(bool);
		}

		/// <summary>
		/// Rebuilds the element's tree after a change of it: the element that its tree names for the rebuild (itself
		/// where it names none) is built anew from the update data (that given, else the tree's update data). The
		/// callers that keep an undo entry add it themselves.
		/// </summary>
		public virtual void UpdateTree(Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents)
		{
			bool initialized = InitializeUpdate();
			Tree.GetRebuildElement(TreeMutationReason.Modified);
			Tree.RebuildTree(updateData);
			// The tree was just built anew: the end of this update need not build the element again.
			m_treeRebuilt = true;
			FinalizeUpdate(initialized);
		}

		/// <summary>Builds the element anew after a change of its tree (a tree element's own rebuild replaces this).</summary>
		public virtual void RebuildTree(AECElement sender, object data)
		{
			ConstructSolidGeometry();
		}

		/// <summary>
		/// Ends a change of the element: the end of the update that opened it (InitializeUpdate answered true) builds the
		/// element anew from its changed data (OnReconstructSolidGeometry), once; not again from within that rebuild, nor
		/// where UpdateTree has just built its tree; then it tells the document's listeners that the element changed
		/// (ObjectModified: 013's parts lists are rebuilt on it).
		/// </summary>
		public override void FinalizeUpdate(bool initializeResult)
		{
			base.FinalizeUpdate(initializeResult);
			bool treeRebuilt = m_treeRebuilt;
			if (!initializeResult || m_rebuilding)
				return;
			m_treeRebuilt = false;
			if (!treeRebuilt)
			{
				m_rebuilding = true;
				try
				{
					OnReconstructSolidGeometry();
				}
				finally
				{
					m_rebuilding = false;
				}
			}
			if (Document != null)
				Document.OnBaseObjectModified(this, BaseObjectEventDescription.ObjectModified, null);
		}

		/// <summary>Whether UpdateTree built the tree within the running update; whether the element is being rebuilt.</summary>
		[NonSerialized]
		private bool m_treeRebuilt;
		[NonSerialized]
		private bool m_rebuilding;

		public virtual void RemoveChildElement(AECElement area, bool onlyParent)
		{
			RemoveChildElement((IAECElement)area, onlyParent);
		}

		public AECElement()
		{
		}

		public AECElement(Document doc)
			: base(doc)
		{
		}



		public AECElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>The nearest parent of the given type, or null.</summary>
		public virtual AECElement FindParent(Type type)
		{
			IBaseObject parent = Parent;
			while (parent != null && !type.IsInstanceOfType(parent))
				parent = (parent as BaseObject)?.Parent;
			return parent as AECElement;
		}

		/// <summary>The element's own children.</summary>
		public virtual List<IAECElement> Children
		{
			get { return FindChildren(typeof(IAECElement), false).Cast<IAECElement>().ToList(); }
		}

		/// <summary>
		/// Takes all children out of this element. The document keeps each tree element in its foil,
		/// so a child let go of stays there, on its own, in the foil this element sits in.
		/// </summary>
		public virtual void RemoveChildren()
		{
			BFoil foil = Foil;
			foreach (IAECElement child in Children)
			{
				if (foil != null)
					foil.RemoveTree(child, true);
				BaseObjectList.Remove(child);
				child.Parent = null;
				if (foil != null && Document != null)
					Document.Insert(child, foil, Document.UndoMode.WithoutUndo);
			}
		}

		/// <summary>The element's solids, built by its ConstructSolidGeometry.</summary>
		protected Brivelin.CySolid.Collections.SolidCollList solids = new Brivelin.CySolid.Collections.SolidCollList();

		[NonSerialized]
		private AECElementTree tree;

		/// <summary>The element tree the element belongs to (made for the element when first asked for).</summary>
		public virtual AECElementTree Tree
		{
			get { return tree != null && tree.Element == this ? tree : (tree = new AECElementTree(this)); }
			set { tree = value; }
		}

		/// <summary>Takes the element, with its children, out of the document (its callers keep the undo entry).</summary>
		public virtual void RemoveTreeFromDocument(TreeArgs defaultTreeArgs)
		{
			if (Document != null)
				Document.Remove(this, Document.UndoMode.WithoutUndo);
		}

		/// <summary>Puts the element, with its children, into the foil (its callers keep the undo entry).</summary>
		public virtual void InsertTreeToDocument(TreeArgs defaultTreeArgs, BFoil foil, bool boolean)
		{
			if (Document != null && foil != null)
				Document.Insert(this, foil, Document.UndoMode.WithoutUndo);
		}

		/// <summary>The element's 3D representation, as last built.</summary>
		public virtual ISceneNode visualizationObject { get; set; }

		/// <summary>Drops the element's 3D representation as last built, to be built anew.</summary>
		public virtual void DisposeVisualizationObject(bool boolean)
		{
			visualizationObject = null;
		}

		/// <summary>Drops the element's solids before they are built again.</summary>
		public virtual void ClearSolidGeometry()
		{
			if (solids != null)
				solids.Clear();
		}

		/// <summary>The materials of the element's 3D representation.</summary>
		public virtual Brivelin.CyVisu.Collections.MaterialList visualizationMaterials { get; set; } = new Brivelin.CyVisu.Collections.MaterialList();

		/// <summary>Frees what the renderer and the solid kernel hold for the element: the stand-in holds nothing there.</summary>
		public virtual void Dispose()
		{
		}

		public override Brivelin.CySolid.Collections.SolidCollList Solids { get { return solids; } set { solids = value; } }

		public AECElement(AECElement source)
			: base(source)
		{
		}

		/// <summary>Takes the element out of this element's children.</summary>
		public virtual void RemoveChildElement(IAECElement roofRef, bool boolean)
		{
			if (Foil != null)
				Foil.RemoveTree(roofRef, true);
			if (BaseObjectList.Remove(roofRef))
				roofRef.Parent = null;
		}

		/// <summary>The children (with <paramref name="searchRec"/> also their children, and so on) that are of <paramref name="type"/>.</summary>
		public virtual BaseObjectCollList FindChildren(Type type, bool searchRec)
		{
			return FindChildren(type, searchRec, null);
		}

		/// <summary>As <see cref="FindChildren(Type, bool)"/>, but the search does not go down into children of <paramref name="stopType"/>.</summary>
		public virtual BaseObjectCollList FindChildren(Type type, bool searchRec, Type stopType)
		{
			BaseObjectCollList result = new BaseObjectCollList();
			CollectChildren(this, type, searchRec, stopType, result);
			return result;
		}

		private static void CollectChildren(IBaseObject parent, Type type, bool searchRec, Type stopType, BaseObjectCollList result)
		{
			if (parent.BaseObjectList == null)
				return;
			foreach (IBaseObject child in parent.BaseObjectList)
			{
				if (type == null || type.IsInstanceOfType(child))
					result.Add(child);
				if (searchRec && (stopType == null || !stopType.IsInstanceOfType(child)))
					CollectChildren(child, type, searchRec, stopType, result);
			}
		}

		/// <summary>Whether the element is a member of a tree that another element manages.</summary>
		public virtual bool IsPartOfTree { get; set; }

		/// <summary>Whether the element is managed as an element tree (a tree element).</summary>
		public bool IsTreeElement
		{
			get { return this is IAECTreeElement; }
		}

		/// <summary>The topmost element of the tree the element belongs to (itself at the top).</summary>
		public AECElement GetRoot()
		{
			AECElement root = this;
			while (root.Parent is AECElement && root.Parent is IAECTreeElement)
				root = (AECElement)root.Parent;
			return root;
		}

		/// <summary>Updates the branch below the element through the element tree; the stand-in has no tree engine, so nothing is updated.</summary>
		public virtual void UpdateBough(AECElement treeElement, Document.UndoMode undoMode)
		{
		}

		/// <summary>Builds the element's 3D representation again.</summary>
		public virtual void UpdateVisualizationObject()
		{
			visualizationObject = CreateVisualizationObject();
		}
	}
}
