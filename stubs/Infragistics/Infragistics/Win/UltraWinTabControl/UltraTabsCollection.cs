// Stand-in for the Infragistics WinForms controls.
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The tabs of an <see cref="UltraTabControl"/>.
	/// </summary>
	public class UltraTabsCollection : List<UltraTab>
	{
		internal event EventHandler Changed;

		public new void AddRange(IEnumerable<UltraTab> tabs)
		{
			base.AddRange(tabs);
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}
	}
}
