// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
	/// <summary>Why the views are updated.</summary>
	public enum ViewUpdateReason
	{
		MouseMove
	}
}
