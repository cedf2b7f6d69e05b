// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's Exception.
	/// </summary>
	[Serializable]
	public class BaseException : Exception
	{
		public BaseException() { }

		public BaseException(string message) : base(message) { }

		public BaseException(string message, Exception innerException) : base(message, innerException) { }

		protected BaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
