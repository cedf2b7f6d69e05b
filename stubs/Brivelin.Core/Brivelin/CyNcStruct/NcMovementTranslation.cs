// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	[Serializable]
	public class NcMovementTranslation
	{
		public NcMovementTranslation()
		{
		}

		public NcMovementTranslation(Vector3 vector3)
		{
			Vector = vector3;
		}

		/// <summary>The shift the movement applies to its node.</summary>
		public Vector3 Vector { get; private set; } = new Vector3();
	}
}
