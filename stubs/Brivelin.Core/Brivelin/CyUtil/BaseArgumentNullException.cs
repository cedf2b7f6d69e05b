// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's ArgumentNullException.
	/// </summary>
	[Serializable]
	public class BaseArgumentNullException : ArgumentNullException
	{
		public BaseArgumentNullException() { }

		public BaseArgumentNullException(string paramName) : base(paramName) { }

		public BaseArgumentNullException(string paramName, string message) : base(paramName, message) { }

		protected BaseArgumentNullException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
