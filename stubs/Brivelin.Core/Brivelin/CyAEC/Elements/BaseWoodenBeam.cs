// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A wooden beam.</summary>
	[System.Serializable]
	public class BaseWoodenBeam : AECElement
	{
		public BaseWoodenBeam()
		{
		}

		protected BaseWoodenBeam(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}
}
