// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public enum TreeMutationReason
	{
		Added,
		RemoveParent,
		Other,
		AddChild,
		eUndo,
		DOCUMENT_OPEN,
		eTransform,
		UpdateRedo,
		Copy,
		Add,
		AddRedo,
		eMirror,
		Branch,
		Modified,
	}
}
