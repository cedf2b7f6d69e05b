// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>Whether a roof section (a dormer side) carries a wall, and which wall it is.</summary>
	[Serializable]
	public class WallInfo
	{
		public virtual bool Create { get; set; }

		public virtual Guid WallGuid { get; set; }
	}
}
