using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class DynamicJointRoofStructure
	{
	}
}
