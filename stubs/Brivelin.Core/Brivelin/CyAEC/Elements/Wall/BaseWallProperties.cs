// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Wall
{
	public class BaseWallProperties : AECProperties
	{
	}
}
