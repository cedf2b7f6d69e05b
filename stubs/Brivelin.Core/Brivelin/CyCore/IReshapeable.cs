// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public interface IReshapeable
	{
		/// <summary>Whether the object may be changed in the way asked.</summary>
		bool IsModifiableBy(ReshapeModifications modification);

		/// <summary>The geometry that a reshape changes.</summary>
		Brivelin.CyMath.Geo3D.IGeo3D GeometricData { get; }
	}
}
