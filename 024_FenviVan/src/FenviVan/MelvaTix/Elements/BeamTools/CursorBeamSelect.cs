using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Cursors;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
	public class CursorBeamSelect : CursorBaseObject
	{
		public CursorBeamSelect()
		{
		}

		public CursorBeamSelect(ToolBeamSelectTarget toolBeamSelectTarget)
		{
		}

		public virtual CursorBeamSelectFlags cursorFlags { get; set; }

		public virtual void ClearTargetBeams()
		{
		}

		public virtual void AddTargetBeam(TargetBeam tb)
		{
		}

		public virtual void AddPlane(Triangle3List tl)
		{
		}

		public virtual void ClearLines()
		{
		}

		public virtual void AddLine(Line3 toolLine)
		{
		}

		public virtual void ClearBeams()
		{
		}

		public virtual void AddBeam(AECNcNodeElement beam)
		{
		}

		public CursorBeamSelect(ToolBeamSelect toolBeamSelect)
		{
		}

		internal CursorBeamSelect(ToolBeamsOnLine toolBeamsOnLine)
		{
		}
	}
}
