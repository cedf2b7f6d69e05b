// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcMovementTranslation
	{
		public NcMovementTranslation()
		{
		}

		public NcMovementTranslation(Vector3 vector3)
		{
		}
	}
}
