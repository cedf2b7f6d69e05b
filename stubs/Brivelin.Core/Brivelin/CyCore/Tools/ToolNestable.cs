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
		protected ToolNestable(Document doc, BFoil foil, string undoText, System.Windows.Forms.Cursor cursor, object nestedData)
			: base(doc, foil, undoText, cursor)
		{
		}

		public virtual Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			return default(Tool.Result);
		}

		public virtual Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
		{
			return default(Tool.Result);
		}

		public virtual Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			return default(Tool.Result);
		}

		public virtual void Menu_ExitClick(object sender, EventArgs e)
		{
		}

		public virtual void SetStatusbarText()
		{
		}

		public virtual Tool.Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			return default(Tool.Result);
		}

		public virtual void OnDataReceived(Tool.Result result)
		{
		}

		public virtual void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
		}

		protected dynamic flags;

		public virtual dynamic ToolFlags { get; set; }

		public virtual CursorBaseObject cursor { get; set; }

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

		/// <summary>The core's own cursor object that the nested tool was started with.</summary>
		public new Brivelin.CyCore.Cursors.Cursor Cursor { get; private set; }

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

		protected dynamic foil;

		public virtual void FireOnSelectedObject(ToolNestable toolBeamSelect, ToolEventSenderArgs toolEventSenderArgs)
		{
		}

		public virtual dynamic document { get; set; }

		public virtual dynamic resultingObject { get; set; }

		protected string undoText;

		public virtual Vector3 GetPoint(double delta)
		{
			return default(Vector3);
		}
	}
}
