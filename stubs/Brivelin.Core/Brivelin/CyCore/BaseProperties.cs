// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Base;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class BaseProperties : CyDialogData
	{
		public override void CopyValuesTo(CyDialogData destination)
		{
		}

		public override object Clone()
		{
			return default(object);
		}
	}
}
