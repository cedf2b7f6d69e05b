// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyUtil;

namespace Brivelin.CySolid
{
	/// <summary>
	/// Thrown when a solid has no kernel object.
	/// </summary>
	[Serializable]
	public class InvalidSolidException : BaseException
	{
		public InvalidSolidException() { }

		public InvalidSolidException(string message) : base(message) { }

		protected InvalidSolidException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
