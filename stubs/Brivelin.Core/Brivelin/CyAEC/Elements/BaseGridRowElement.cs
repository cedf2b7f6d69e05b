// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A row of a grid of axes.</summary>
	[System.Serializable]
	public class BaseGridRowElement : AECElement
	{
		public BaseGridRowElement()
		{
		}

		protected BaseGridRowElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}
}
