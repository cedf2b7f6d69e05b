// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Tools
{
	public class ToolMove
	{
		public virtual Vector3 Translation { get; set; }
	}
}
