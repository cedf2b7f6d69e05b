// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public enum AllowedReshapeViews
	{
		eTopView,
		/// <summary>The views the reshape tool works in by default.</summary>
		Default
	}
}
