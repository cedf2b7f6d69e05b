// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The program's version resources.
	/// </summary>
	public static class VersionResources
	{
		/// <summary>
		/// The program's icon (the system's application icon stands in for it).
		/// </summary>
		public static Icon AppIcon
		{
			get { return SystemIcons.Application; }
		}
	}
}
