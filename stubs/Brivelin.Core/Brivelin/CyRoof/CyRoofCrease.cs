// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	[Serializable]
	public class CyRoofCrease : CyRoofCreaseBase
	{
	}
}
