/*
 * Left and Right carry -1 and 1, so a value can act as a sign factor.
 */
using Brivelin.CyMath.Collections;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview
{
	public enum eMoveDirection
	{
		Left = -1,
		Right = 1
	}

}
