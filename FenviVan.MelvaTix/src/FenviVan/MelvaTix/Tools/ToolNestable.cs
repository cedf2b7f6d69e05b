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
		public virtual int Step { get; set; }

		/// <summary>Leaves the tool: the tool itself is the result, so the tool that called it can read its selection.</summary>
		public virtual Tool.Result LeaveObject()
		{
			ResultingObject = this;
			return Result.FINISHED_CONTINUE;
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

		protected bool boolFlagOverLine;

		public virtual bool IsCursor { get; set; }


		/// <summary>Raised when the tool selected or deselected an object.</summary>
		public event EventHandler<ToolEventSenderArgs> OnSelectedObject;

		public virtual void FireOnSelectedObject(ToolNestable toolBeamSelect, ToolEventSenderArgs toolEventSenderArgs)
		{
			if (OnSelectedObject != null)
				OnSelectedObject(toolBeamSelect, toolEventSenderArgs);
		}

		/// <summary>The point under the mouse, moved by <paramref name="delta"/> along the view direction (towards the viewer where negative).</summary>
		public virtual Vector3 GetPoint(double delta)
		{
			if (currentPoint == null)
				return null;
			ViewMapGeo viewMap = CurrentViewMap as ViewMapGeo;
			if (viewMap == null || delta == 0.0)
				return new Vector3(currentPoint);
			Ray ray = viewMap.GetViewRay(currentPoint);
			if (ray == null || ray.direction == null)
				return new Vector3(currentPoint);
			return currentPoint + Vector3.Normalize(ray.direction) * delta;
		}
	}
}
