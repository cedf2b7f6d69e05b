// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Text
{
	/// <summary>A text of a drawing.</summary>
	[Serializable]
	public class BText : BaseObject
	{
		protected BText(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BText()
		{
		}

		/// <summary>A text at the position with its properties (for the view given where viewSpecific is set).</summary>
		public BText(Document document, IView view, bool viewSpecific, Vector3 position, TextProperties properties, bool cursoring)
			: base(document)
		{
			Position = new Vector3(position);
			if (properties != null)
				objectProps.Add(properties);
		}

		public Vector3 Position { get; set; }
	}
}
