/*
 * Declares an empty serializable class with no members of its own.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	public class DynamicJointRoofStructure
	{
	}
}
