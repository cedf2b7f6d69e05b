// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's NullReferenceException.
	/// </summary>
	[Serializable]
	public class BaseNullReferenceException : NullReferenceException
	{
		public BaseNullReferenceException() { }

		public BaseNullReferenceException(string message) : base(message) { }

		public BaseNullReferenceException(string message, Exception innerException) : base(message, innerException) { }

		protected BaseNullReferenceException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
