// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls.AlphaForms
{
	/// <summary>Whether a form fades in or out.</summary>
	public enum FadeType
	{
		In,
		Out
	}
}
