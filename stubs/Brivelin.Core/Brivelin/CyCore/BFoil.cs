// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>A foil (layer): the elements inserted into it are its children.</summary>
    [Serializable]
    public class BFoil : BGroup
    {
        private bool m_isSelectable = true;
        private bool m_isVisible = true;

        public BFoil()
        {
        }

        public BFoil(Document document, string name) : base(document)
        {
            Name = name;
        }

        /// <summary>A foil of that name, whose parent is the given object.</summary>
        public BFoil(Document document, string name, IBaseObject parent) : this(document, name)
        {
            Parent = parent;
        }

        /// <summary>Adds an object to the foil; a story finds its rooms anew when a wall is added to its foil.</summary>
        public override void AddBaseObject(BaseObject child)
        {
            base.AddBaseObject(child);
            var wall = child as BaseWall;
            if (wall != null && wall.ParentStory != null)
                wall.ParentStory.UpdateRooms();
        }

        public BFoil(BFoil source) : base(source)
        {
            m_isSelectable = source.m_isSelectable;
            m_isVisible = source.m_isVisible;
        }

        protected BFoil(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_isSelectable = info.GetBoolean("IsSelectable");
            m_isVisible = info.GetBoolean("IsVisible");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("IsSelectable", m_isSelectable);
            info.AddValue("IsVisible", m_isVisible);
        }

        /// <summary>
        /// Keeps <paramref name="element"/> (with <paramref name="withElement"/>) and the elements of its tree, at
        /// any depth, in this foil's list: the core keeps each tree element in its foil, beside its parent.
        /// </summary>
        internal void InsertTree(IBaseObject element, bool withElement)
        {
            if (withElement && !BaseObjectList.Contains(element))
                BaseObjectList.Add(element);
            foreach (IBaseObject child in element.BaseObjectList.ToArray())
                if (child is IAECElement)
                    InsertTree(child, true);
        }

        /// <summary>Takes <paramref name="element"/> (with <paramref name="withElement"/>) and its tree's elements out of this foil's list.</summary>
        internal void RemoveTree(IBaseObject element, bool withElement)
        {
            if (withElement && BaseObjectList.Remove(element) && element is BaseObject)
                ((BaseObject)element).LeaveFoil();
            foreach (IBaseObject child in element.BaseObjectList)
                if (child is IAECElement)
                    RemoveTree(child, true);
        }

        public bool IsSelectable
        {
            get { return m_isSelectable; }
            set { m_isSelectable = value; }
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
            set { m_isVisible = value; }
        }


		/// <summary>Takes the element out of the foil's list (it is moved to another foil).</summary>
		public virtual void RemoveBaseObject(AECElement child)
		{
			if (BaseObjectList.Remove(child))
				child.LeaveFoil();
		}

        /// <summary>The foil's name, under the name the document tree sorts by.</summary>
        public string NameExtended
        {
            get { return FoilName; }
        }

        public string FoilName
        {
            get { return Name; }
        }

        /// <summary>The plane the foil draws in.</summary>
        public WorkingPlane WorkingPlane
        {
            get { return m_workingPlane ?? (m_workingPlane = new WorkingPlane(Name)); }
            set { m_workingPlane = value; }
        }

        private WorkingPlane m_workingPlane;

        /// <summary>Makes this foil the active foil of every view of its document.</summary>
        public void SetActive()
        {
            if (Document == null)
                return;
            foreach (IView view in Document.Views)
                view.ViewMap.ActiveFoil = this;
        }

        /// <summary>The foil's own settings in a property grid; a foil with properties (a symbol's) shows their pages as any object does.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            if (objectProps.Count > 0)
                return base.ShowDialog(owner);
            using (var dialog = new PropertiesDialog(this, Name))
                return owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
        }
    }
}
