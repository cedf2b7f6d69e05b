using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using FenviVan.MelvaTix.Elements.Beams;
using System.Windows.Forms;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Tools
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

		/// <summary>The beam whose solids' bounds hold the point (within the snap distance), or null.</summary>
		public virtual AECNcNodeElement SnapBeamComponents(Vector3 point)
		{
			const double snapDistance = 0.01;
			Brivelin.CyAEC.Model.BEnvironment environment = document == null ? null : Brivelin.CyAEC.AECManager.GetEnvironment(document);
			if (environment == null)
				return null;
			foreach (IBaseObject baseObject in environment.GetObjects(Brivelin.CyAEC.Model.ObjectSearchScope.Everthing, null, typeof(AECNcNodeElement)))
			{
				AECNcNodeElement beam = baseObject as AECNcNodeElement;
				if (beam == null || beam.Solids == null)
					continue;
				foreach (Brivelin.CySolid.Solid solid in beam.Solids)
				{
					if (solid == null || solid.IsEmpty)
						continue;
					Vector3 min = new Vector3(), max = new Vector3();
					solid.GetBounds(min, max);
					if (point.x >= min.x - snapDistance && point.x <= max.x + snapDistance
						&& point.y >= min.y - snapDistance && point.y <= max.y + snapDistance
						&& point.z >= min.z - snapDistance && point.z <= max.z + snapDistance)
						return beam;
				}
			}
			return null;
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
