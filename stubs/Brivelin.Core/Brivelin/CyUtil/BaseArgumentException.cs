// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's ArgumentException.
	/// </summary>
	[Serializable]
	public class BaseArgumentException : ArgumentException
	{
		public BaseArgumentException() { }

		public BaseArgumentException(string message) : base(message) { }

		public BaseArgumentException(string message, string paramName) : base(message, paramName) { }

		public BaseArgumentException(string message, Exception innerException) : base(message, innerException) { }

		protected BaseArgumentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
