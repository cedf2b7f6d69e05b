// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
	public delegate void CursorRequestEventHandler(BaseObject sender, CursorRequestEventArgs e);
}
