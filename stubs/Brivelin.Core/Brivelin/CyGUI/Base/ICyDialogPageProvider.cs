// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
namespace Brivelin.CyGUI.Base
{
	/// <summary>Data that adds its own pages to a properties dialog.</summary>
	public interface ICyDialogPageProvider
	{
		bool AddDialogPages(CyDialogPageArgs args);
	}
}
