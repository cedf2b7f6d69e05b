/*
 * Tool base class that exposes the inherited Foil and UndoText through public virtual properties,
 * which subclasses may override.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Tools
{
	public class ToolMulti3D : ToolNestable
	{
		/// <summary>
		/// Protected, so only subclasses construct it; every argument goes unchanged to
		/// ToolNestable.
		/// </summary>
		protected ToolMulti3D(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Brivelin.CyCore.Collections.TypeList selTypeList)
			: base(doc, foil, undoText, cursor, selTypeList)
		{
		}

		/// <summary>The foil the tool inserts on.</summary>
		public virtual BFoil FoilRef
		{
			get { return Foil; }
		}

		/// <summary>The tool's undo text.</summary>
		public virtual string UndoTextRef
		{
			get { return UndoText; }
		}
	}
}
