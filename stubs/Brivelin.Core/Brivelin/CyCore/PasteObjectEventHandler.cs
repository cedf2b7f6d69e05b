// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
	public delegate void PasteObjectEventHandler(Document sender, PasteObjectEventArgs e);
}
