// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
	/// <summary>The pages under a node of a properties dialog.</summary>
	public class CyDialogPageNodeList : List<CyUserDialogPage>
	{
	}
}
