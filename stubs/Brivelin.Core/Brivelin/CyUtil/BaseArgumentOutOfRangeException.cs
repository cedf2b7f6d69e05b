// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's ArgumentOutOfRangeException.
	/// </summary>
	[Serializable]
	public class BaseArgumentOutOfRangeException : ArgumentOutOfRangeException
	{
		public BaseArgumentOutOfRangeException() { }

		public BaseArgumentOutOfRangeException(string paramName) : base(paramName) { }

		public BaseArgumentOutOfRangeException(string paramName, string message) : base(paramName, message) { }

		protected BaseArgumentOutOfRangeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
