// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Drawing;

namespace Brivelin.CyUtil.Drawing
{
	/// <summary>
	/// Shared GDI+ pens, one per colour.
	/// </summary>
	public class GdiCache
	{
		private readonly Dictionary<int, Pen> pens = new Dictionary<int, Pen>();

		public Pen GetPen(Color color)
		{
			Pen pen;
			if (!pens.TryGetValue(color.ToArgb(), out pen))
			{
				pen = new Pen(color);
				pens[color.ToArgb()] = pen;
			}
			return pen;
		}
	}
}
