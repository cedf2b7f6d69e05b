// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's NotSupportedException.
	/// </summary>
	[Serializable]
	public class BaseNotSupportedException : NotSupportedException
	{
		public BaseNotSupportedException() { }

		public BaseNotSupportedException(string message) : base(message) { }

		public BaseNotSupportedException(string message, Exception innerException) : base(message, innerException) { }

		protected BaseNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
