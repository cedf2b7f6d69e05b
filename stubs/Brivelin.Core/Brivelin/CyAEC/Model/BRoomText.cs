// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
	/// <summary>The label of a room, a child of the room.</summary>
	public class BRoomText : BaseObject
	{

		public virtual Brivelin.CyCore.Text.TextProperties TextProps { get; set; }

		public virtual Brivelin.CyCore.Text.ChildTextProperties ChildTextProps { get; set; } = new Brivelin.CyCore.Text.ChildTextProperties();
	}
}
