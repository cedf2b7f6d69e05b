// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Graphics2D
{
	/// <summary>A set of parallel lines of a drawing.</summary>
	[System.Serializable]
	public class BaseMultiLines : BaseObject
	{
		public BaseMultiLines()
		{
		}

		protected BaseMultiLines(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}
}
