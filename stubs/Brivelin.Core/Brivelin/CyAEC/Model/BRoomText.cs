// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
	/// <summary>The label of a room, a child of the room.</summary>
	[System.Serializable]
	public class BRoomText : BaseObject
	{
		public BRoomText()
		{
		}

		protected BRoomText(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public virtual Brivelin.CyCore.Text.TextProperties TextProps { get; set; }

		public virtual Brivelin.CyCore.Text.ChildTextProperties ChildTextProps { get; set; } = new Brivelin.CyCore.Text.ChildTextProperties();
	}
}
