// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.UndoRedo
{
	public class TreeUndoEntry : UndoEntry
	{
		public TreeUndoEntry(Document document, UndoManager.UndoType type, string text)
			: base(type, text)
		{
		}

		public virtual void AddUndoElement(BaseRoof shape1)
		{
		}

		public virtual void CloseEntry()
		{
		}
	}
}
