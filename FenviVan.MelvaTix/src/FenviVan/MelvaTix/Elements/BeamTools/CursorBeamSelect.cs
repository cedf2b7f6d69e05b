using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
	/// <summary>
	/// The cursor of the beam selecting tools: it holds what it shows (target beams, planes, lines, beams);
	/// drawing them is the renderer's, and the stand-in draws nothing.
	/// </summary>
	public class CursorBeamSelect : CursorBaseObject
	{
		private readonly List<TargetBeam> targetBeams = new List<TargetBeam>();
		private readonly List<Triangle3List> planes = new List<Triangle3List>();
		private readonly List<Line3> lines = new List<Line3>();
		private readonly List<AECNcNodeElement> beams = new List<AECNcNodeElement>();

		public CursorBeamSelect()
		{
		}

		public CursorBeamSelect(ToolBeamSelectTarget toolBeamSelectTarget)
			: base(toolBeamSelectTarget, (BaseObjectCollList)null, null)
		{
		}

		public virtual CursorBeamSelectFlags cursorFlags { get; set; }

		/// <summary>Clears the target beams and the planes shown with them.</summary>
		public virtual void ClearTargetBeams()
		{
			targetBeams.Clear();
			planes.Clear();
		}

		public virtual void AddTargetBeam(TargetBeam tb)
		{
			targetBeams.Add(tb);
		}

		public virtual void AddPlane(Triangle3List tl)
		{
			planes.Add(tl);
		}

		public virtual void ClearLines()
		{
			lines.Clear();
		}

		public virtual void AddLine(Line3 toolLine)
		{
			lines.Add(toolLine);
		}

		public virtual void ClearBeams()
		{
			beams.Clear();
		}

		public virtual void AddBeam(AECNcNodeElement beam)
		{
			beams.Add(beam);
		}

		public CursorBeamSelect(ToolBeamSelect toolBeamSelect)
			: base(toolBeamSelect, (BaseObjectCollList)null, null)
		{
		}

		internal CursorBeamSelect(ToolBeamsOnLine toolBeamsOnLine)
			: base(toolBeamsOnLine, (BaseObjectCollList)null, null)
		{
		}
	}
}
