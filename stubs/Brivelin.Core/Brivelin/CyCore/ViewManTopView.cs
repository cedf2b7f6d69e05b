// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class ViewManTopView : ViewMan
	{
		public ViewManTopView(Document document)
			: base(document)
		{
		}
	}
}
