// Stand-in for the program's missing core framework.
using System;
using System.Diagnostics;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The core's log: entries go to the trace listeners.
	/// </summary>
	public static class Logging
	{
		public static void Log(object sender, Exception exception)
		{
			Write(sender, null, exception == null ? null : exception.ToString(), LoggingType.Exception);
		}

		public static void Log(object sender, string message)
		{
			Write(sender, null, message, LoggingType.Information);
		}

		public static void Log(object sender, string message, LoggingType type)
		{
			Write(sender, null, message, type);
		}

		public static void Log(object sender, string method, string message)
		{
			Write(sender, method, message, LoggingType.Information);
		}

		public static void Log(object sender, string method, string message, LoggingType type)
		{
			Write(sender, method, message, type);
		}

		public static void Log(object sender, string method, Exception exception)
		{
			Write(sender, method, exception == null ? null : exception.ToString(), LoggingType.Exception);
		}

		public static void Log(object sender, string method, Exception exception, LoggingType type)
		{
			Write(sender, method, exception == null ? null : exception.ToString(), type);
		}

		private static void Write(object sender, string method, string message, LoggingType type)
		{
			string source = sender == null ? string.Empty : sender as string ?? sender.GetType().FullName;
			Trace.WriteLine(string.Format("{0} [{1}] {2}{3}: {4}", DateTime.Now.ToString("s"), type, source,
				string.IsNullOrEmpty(method) ? string.Empty : "." + method, message));
		}

		public static void Log(object sender, Exception exception, LoggingType type)
		{
			Write(sender, null, exception == null ? null : exception.ToString(), type);
		}
	}
}
