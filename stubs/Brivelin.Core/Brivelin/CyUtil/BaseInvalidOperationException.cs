// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's InvalidOperationException.
	/// </summary>
	[Serializable]
	public class BaseInvalidOperationException : InvalidOperationException
	{
		public BaseInvalidOperationException() { }

		public BaseInvalidOperationException(string message) : base(message) { }

		public BaseInvalidOperationException(string message, Exception innerException) : base(message, innerException) { }

		protected BaseInvalidOperationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
