// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Attributes
{
	/// <summary>
	/// The serialization version of a class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
	public sealed class ClassVersionAttribute : Attribute
	{
		private readonly int version;

		public ClassVersionAttribute(int version)
		{
			this.version = version;
		}

		public int Version { get { return version; } }
	}
}
