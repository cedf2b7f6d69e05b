// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyCore.UndoRedo
{
	/// <summary>An undo entry of a document built on its own: the elements are added, then the entry is closed onto the document's undo stack.</summary>
	public class TreeUndoEntry : UndoEntry
	{
		private readonly Document m_document;

		public TreeUndoEntry(Document document, UndoManager.UndoType type, string text)
			: base(type, text)
		{
			m_document = document;
		}

		/// <summary>Records the roof's state before it is changed.</summary>
		public virtual void AddUndoElement(BaseRoof shape1)
		{
			AddChanged(shape1);
		}

		/// <summary>Puts the entry, if it recorded anything, on the document's undo stack.</summary>
		public virtual void CloseEntry()
		{
			if (m_document != null && Steps.Count > 0)
				m_document.DocUndoManager.AddOneEntry(this);
		}
	}
}
