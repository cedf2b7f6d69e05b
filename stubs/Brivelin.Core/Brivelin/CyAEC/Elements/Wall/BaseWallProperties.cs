// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Wall
{
	public class BaseWallProperties : AECProperties
	{
		/// <summary>The name of a wall type (a <see cref="WallType"/> by its number).</summary>
		public static string GetTypeDescription(int wallType)
		{
			return Enum.IsDefined(typeof(WallType), wallType) ? ((WallType)wallType).ToString() : wallType.ToString();
		}
	}
}
