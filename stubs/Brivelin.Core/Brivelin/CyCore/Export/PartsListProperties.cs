// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Export
{
	/// <summary>The properties of an object's parts list.</summary>
	[Serializable]
	public class PartsListProperties : BaseProperties
	{
		public PartsListProperties(Type type, int subId) : base(type, subId)
		{
		}

		public PartsListProperties(PartsListProperties source) : base(source)
		{
		}

		protected PartsListProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
