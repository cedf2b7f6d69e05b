// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.UndoRedo
{
    /// <summary>
    /// A document's undo and redo stacks. An entry collects the objects that a model change inserted,
    /// removed or changed (a changed object is kept as it was before, through CloneUndo); undoing an entry
    /// reverses these steps in reverse order, redoing it repeats them.
    /// </summary>
    public class UndoManager
    {
        /// <summary>Kind of an undo entry.</summary>
        public enum UndoType
        {
            None,
            Normal,
            Single,
            Action,
            AddElement,
            Insert,
            Create,
            New,
            DeleteElement,
            Remove,
            ChangeElement,
            ObjectMutated,
            ObjectRegeneration,
            Update,
            eModify,
            SizeObj,
            TRANSFORMATION,
            Group,
            MultipleGroup,
            Append,
            NoAppend,
            DialogColorChanged,
            MeModifiedText,
            FreezeRedo,
            NonInteractive,
            StateBefore,
            Undo,
            UserEntry,
        }

        private readonly Document m_document;
        private readonly List<UndoEntry> m_undoEntries = new List<UndoEntry>();
        private readonly List<UndoEntry> m_redoEntries = new List<UndoEntry>();
        private UndoEntry m_currentEntry;
        private int m_openCount;

        public UndoManager(Document document)
        {
            m_document = document;
        }

        /// <summary>The entry that is open, or null.</summary>
        public UndoEntry CurrentEntry
        {
            get { return m_currentEntry; }
        }

        public int UndoCount
        {
            get { return m_undoEntries.Count; }
        }

        public int RedoCount
        {
            get { return m_redoEntries.Count; }
        }

        /// <summary>Opens an entry; the last argument (whether the views are redrawn on closing) needs no work here.</summary>
        public void OpenEntry(UndoType type, string text, object tag, bool redraw)
        {
            OpenEntry(type, text, tag);
        }

        /// <summary>Opens an entry; nested opens add to the outer one. True: the entry is open (to be closed).</summary>
        public bool OpenEntry(UndoType type, string text)
        {
            OpenEntry(type, text, null);
            return true;
        }

        public void OpenEntry(UndoType type, string text, object tag)
        {
            if (m_openCount++ == 0)
            {
                m_currentEntry = new UndoEntry(type, text);
            }
        }

        /// <summary>Closes the open entry; the outermost close puts a non-empty entry on the undo stack.</summary>
        public void CloseEntry()
        {
            if (m_openCount == 0 || --m_openCount > 0)
            {
                return;
            }
            UndoEntry entry = m_currentEntry;
            m_currentEntry = null;
            if (entry.Steps.Count > 0)
            {
                AddOneEntry(entry);
            }
        }

        /// <summary>Puts a complete entry on the undo stack and clears the redo stack.</summary>
        public void AddOneEntry(UndoEntry entry)
        {
            m_undoEntries.Add(entry);
            m_redoEntries.Clear();
            m_document.Modified = true;
            var mdiParent = Application.MDIParent;
            if (mdiParent != null)
            {
                mdiParent.AddToUndoListBox(entry.Text);
                mdiParent.ClearRedoListBox();
                mdiParent.EnableUndoButton(true);
                mdiParent.EnableRedoButton(false);
            }
        }

        /// <summary>Records the object's state before a change of the given kind, as an entry of its own.</summary>
        public void AddOneEntry(UndoType type, IBaseObject element)
        {
            AddOneEntry(type, element, type.ToString());
        }

        /// <summary>Records the object's state before a change of the given kind, as an entry of its own with the text.</summary>
        public void AddOneEntry(UndoType type, IBaseObject element, string undoText)
        {
            var entry = new UndoEntry(type, undoText);
            entry.AddChanged(element);
            AddOneEntry(entry);
        }

        /// <summary>Removes the newest entry from the undo stack.</summary>
        public void RemoveOneEntry()
        {
            if (UndoCount > 0)
                RemoveOneEntry(0);
        }

        /// <summary>Removes the entry at the given position (0 is the newest) from the undo stack.</summary>
        public void RemoveOneEntry(int index)
        {
            m_undoEntries.RemoveAt(m_undoEntries.Count - 1 - index);
            var mdiParent = Application.MDIParent;
            if (mdiParent != null)
            {
                mdiParent.RemoveFromUndoListBox(index);
                mdiParent.EnableUndoButton(m_undoEntries.Count > 0);
            }
        }

        /// <summary>Records the object's state before it is changed.</summary>
        public void AddElement(IBaseObject element)
        {
            if (m_currentEntry != null)
            {
                m_currentEntry.AddChanged(element);
            }
        }

        internal void Record(UndoStep step, string text)
        {
            if (m_currentEntry != null)
            {
                m_currentEntry.Steps.Add(step);
                return;
            }
            var entry = new UndoEntry(UndoType.Single, text);
            entry.Steps.Add(step);
            AddOneEntry(entry);
        }

        public void Undo()
        {
            if (m_undoEntries.Count == 0)
            {
                return;
            }
            UndoEntry entry = m_undoEntries[m_undoEntries.Count - 1];
            m_undoEntries.RemoveAt(m_undoEntries.Count - 1);
            for (int i = entry.Steps.Count - 1; i >= 0; i--)
            {
                entry.Steps[i].Undo();
            }
            m_redoEntries.Add(entry);
            OnChanged(entry, true);
        }

        public void Redo()
        {
            if (m_redoEntries.Count == 0)
            {
                return;
            }
            UndoEntry entry = m_redoEntries[m_redoEntries.Count - 1];
            m_redoEntries.RemoveAt(m_redoEntries.Count - 1);
            foreach (UndoStep step in entry.Steps)
            {
                step.Redo();
            }
            m_undoEntries.Add(entry);
            OnChanged(entry, false);
        }

        private void OnChanged(UndoEntry entry, bool undone)
        {
            m_document.Modified = true;
            m_document.SelectedObjects.Clear();
            m_document.ListFoils();
            m_document.Scene.Update(null);
            Tools.Tool activeTool = m_document.ToolStack.Peek();
            if (activeTool != null)
            {
                activeTool.OnUndoRedo(new UndoRedoData { UndoRedoEntry = entry });
            }
            var mdiParent = Application.MDIParent;
            if (mdiParent == null)
            {
                return;
            }
            if (undone)
            {
                mdiParent.RemoveFromUndoListBox(0);
                mdiParent.AddToRedoListBox(entry.Text);
            }
            else
            {
                mdiParent.RemoveFromRedoListBox(0);
                mdiParent.AddToUndoListBox(entry.Text);
            }
            mdiParent.EnableUndoButton(m_undoEntries.Count > 0);
            mdiParent.EnableRedoButton(m_redoEntries.Count > 0);
        }

        /// <summary>Shows the entries of the document (none without one) in the main window's undo and redo lists, newest on top.</summary>
        internal static void ShowInWindow(Document document)
        {
            var mdiParent = Application.MDIParent;
            if (mdiParent == null)
            {
                return;
            }
            mdiParent.ClearUndoListBox();
            mdiParent.ClearRedoListBox();
            if (document == null)
            {
                return;
            }
            UndoManager manager = document.DocUndoManager;
            manager.m_undoEntries.ForEach(entry => mdiParent.AddToUndoListBox(entry.Text));
            manager.m_redoEntries.ForEach(entry => mdiParent.AddToRedoListBox(entry.Text));
            mdiParent.EnableUndoButton(manager.m_undoEntries.Count > 0);
            mdiParent.EnableRedoButton(manager.m_redoEntries.Count > 0);
        }

        /// <summary>Empties both stacks (a document was loaded or closed).</summary>
        public void Clear()
        {
            m_undoEntries.Clear();
            m_redoEntries.Clear();
            m_currentEntry = null;
            m_openCount = 0;
        }
	}
}
