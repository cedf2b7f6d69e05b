// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.UndoRedo
{
    /// <summary>One step of an undo entry: an object inserted into, removed from or changed in its parent's list.</summary>
    public class UndoStep
    {
        public enum StepKind
        {
            Inserted,
            Removed,
            Changed,
        }

        private readonly BaseObjectList m_list;
        private readonly int m_index;
        private IBaseObject m_element;
        private IBaseObject m_other;

        private UndoStep(StepKind kind, IBaseObject element, BaseObjectList list, int index)
        {
            Kind = kind;
            m_element = element;
            m_list = list;
            m_index = index;
        }

        public StepKind Kind { get; }

        public IBaseObject Element
        {
            get { return m_element; }
        }

        /// <summary>The other state of a changed element (the copy kept for the way back), else the element.</summary>
        public IBaseObject Other
        {
            get { return m_other ?? m_element; }
        }

        public static UndoStep Inserted(IBaseObject element, BaseObjectList list)
        {
            return new UndoStep(StepKind.Inserted, element, list, list.IndexOf(element));
        }

        public static UndoStep Removed(IBaseObject element, BaseObjectList list, int index)
        {
            return new UndoStep(StepKind.Removed, element, list, index);
        }

        /// <summary>Keeps a copy of the element as it is now, before the change.</summary>
        public static UndoStep Changed(IBaseObject element)
        {
            var parent = BaseObject.ContainerOf(element);
            var list = parent != null ? parent.BaseObjectList : null;
            var step = new UndoStep(StepKind.Changed, element, list, list != null ? list.IndexOf(element) : -1);
            var baseObject = element as BaseObject;
            step.m_other = baseObject != null ? (IBaseObject)baseObject.CloneUndo() : null;
            return step;
        }

        /// <summary>
        /// Takes the list's object of the element's id for the element: undoing or redoing a change puts the kept copy
        /// (CloneUndo keeps the id) in the element's place, and the steps before and after it go on with that copy.
        /// </summary>
        private void FindElement()
        {
            if (m_list != null && !m_list.Contains(m_element))
                m_element = m_list.Find(o => o.ObjectGuid == m_element.ObjectGuid) ?? m_element;
        }

        public void Undo()
        {
            FindElement();
            switch (Kind)
            {
                case StepKind.Inserted:
                    m_list.Remove(m_element);
                    break;
                case StepKind.Removed:
                    m_list.Insert(System.Math.Min(m_index, m_list.Count), m_element);
                    break;
                case StepKind.Changed:
                    Swap();
                    break;
            }
        }

        public void Redo()
        {
            FindElement();
            switch (Kind)
            {
                case StepKind.Inserted:
                    m_list.Insert(System.Math.Min(m_index, m_list.Count), m_element);
                    break;
                case StepKind.Removed:
                    m_list.Remove(m_element);
                    break;
                case StepKind.Changed:
                    Swap();
                    break;
            }
        }

        /// <summary>Puts the kept state in the element's place and keeps the replaced one for the way back.</summary>
        private void Swap()
        {
            if (m_list == null || m_other == null)
            {
                return;
            }
            int index = m_list.IndexOf(m_element);
            if (index < 0)
            {
                return;
            }
            m_list.RemoveAt(index);
            m_list.Insert(index, m_other);
            IBaseObject current = m_element;
            m_element = m_other;
            m_other = current;
        }
    }
}
