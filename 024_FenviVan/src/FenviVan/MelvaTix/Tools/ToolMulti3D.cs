using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Tools
{
	public class ToolMulti3D : ToolNestable
	{
		protected ToolMulti3D(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, object nestedData)
			: base(doc, foil, undoText, cursor, nestedData)
		{
		}

		public virtual dynamic FoilRef { get; set; }

		public virtual dynamic UndoTextRef { get; set; }
	}
}
