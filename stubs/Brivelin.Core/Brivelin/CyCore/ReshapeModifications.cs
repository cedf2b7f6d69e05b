// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public enum ReshapeModifications
	{
		Translate
	}
}
