// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Collections;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Collections
{
	[Serializable]
	public class AECElementList : BaseObjectCollList
	{
		public AECElementList()
		{
		}

		public AECElementList(int capacity) : base(capacity)
		{
		}
	}
}
