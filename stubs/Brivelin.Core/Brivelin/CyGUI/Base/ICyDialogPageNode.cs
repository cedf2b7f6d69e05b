// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	/// <summary>A place in a properties dialog that holds pages.</summary>
	public interface ICyDialogPageNode
	{
		CyPageNodeCollection PageNodes { get; }
	}
}
