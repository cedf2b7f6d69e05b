// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyGUI
{
	public class CyProgressDialog : System.Windows.Forms.Form
	{
		public virtual string OverallText { get; set; }

		public virtual bool ShowBothBars { get; set; }

		public virtual int OverallMaximum { get; set; }

		public virtual dynamic OverallValue { get; set; }
	}
}
