// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A column of a grid of axes.</summary>
	[System.Serializable]
	public class BaseGridColumnElement : AECElement
	{
		public BaseGridColumnElement()
		{
		}

		protected BaseGridColumnElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}
}
