using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// The constraint of the extend wall tool: the points are taken on the walls picked.
	/// </summary>
	public class ToolConstraintExtendWall : ToolConstraintChooseObject
	{
	}
}
