// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Attributes
{
	/// <summary>
	/// Whether a property takes part in exporting and importing assignable values.
	/// </summary>
	[Flags]
	public enum AssignablePropertyType
	{
		None = 0,
		Export = 1,
		Import = 2,
		Include = 4
	}
}
