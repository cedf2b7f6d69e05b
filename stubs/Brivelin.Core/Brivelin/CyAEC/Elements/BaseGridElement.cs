// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A grid of axes.</summary>
	[System.Serializable]
	public class BaseGridElement : AECElement
	{
		public BaseGridElement()
		{
		}

		protected BaseGridElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}
}
