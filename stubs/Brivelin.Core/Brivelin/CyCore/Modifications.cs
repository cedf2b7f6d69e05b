// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public enum Modifications
	{
		onObjectAdd,
		TRANSLATION,
		PIVOT,
		VERTEX,
		INTERNAL,
		INTERNAL_GUID,
		FIXED,
		ModDelete,
		Select,
		EnabledVisibility,
		Reference,
		Protect,
		eMove,
		eRotate,
		eMirror,
		eReshape
	}
}
