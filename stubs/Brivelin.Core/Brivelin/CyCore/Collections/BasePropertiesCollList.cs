// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
	public class BasePropertiesCollList : List<BaseProperties>
	{
	}
}
