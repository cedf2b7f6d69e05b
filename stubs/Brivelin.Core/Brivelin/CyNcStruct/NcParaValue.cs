// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// The computed value of an NC parameter.
	/// </summary>
	[Serializable]
	public struct NcParaValue
	{
		public double dVal;
	}
}
