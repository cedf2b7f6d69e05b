// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using System.Windows.Forms;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Tools
{
	public class ToolNestable : Tool
	{
		protected ToolNestable(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, object nestedData)
			: base(doc, foil, undoText, cursor)
		{
		}

		public virtual Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
		{
			return default(Tool.Result);
		}

		public virtual void Menu_ExitClick(object sender, EventArgs e)
		{
		}

		public virtual Tool.Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			return default(Tool.Result);
		}

		public virtual int Step { get; set; }

		public virtual Tool.Result LeaveObject()
		{
			return default(Tool.Result);
		}

		public virtual int SelectionCount { get; set; }

		public ToolNestable(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, TypeList selTypeList)
			: base(doc, foil, undoText)
		{
			Cursor = cursor;
		}

		public virtual dynamic SnapBeamComponents(Vector3 point)
		{
			return default(AECElement);
		}

		public virtual bool ShiftSelectionActive { get; set; }

		public virtual ContextMenu menu { get; set; }

		protected bool boolFlagOverLine;

		public virtual bool IsCursor { get; set; }

		public virtual Vector3 GetPoint(int int32)
		{
			return default(Vector3);
		}

		public virtual void UpdateAllViews(object mouseMove)
		{
		}

		public virtual void FireOnSelectedObject(ToolNestable toolBeamSelect, ToolEventSenderArgs toolEventSenderArgs)
		{
		}

		public virtual Vector3 GetPoint(double delta)
		{
			return default(Vector3);
		}
	}
}
