// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
	/// <summary>A line drawn in a 2D view.</summary>
	public class V2DLine : V2DObject
	{
		public V2DLine(Line2 line)
		{
			Line = line;
		}

		public Line2 Line { get; set; }
	}
}
