// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
	/// <summary>The label of a room, a child of the room.</summary>
	public class BRoomText : BaseObject
	{
	}
}
