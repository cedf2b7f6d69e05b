// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public enum eRefPageTyp
	{
		Global,
		SIDE_X,
		yzPlane,
		xyPlane,
		topPage,
		Right,
		Left,
		Bottom,
		RP_Minimum,
		BODY,
	}
}
