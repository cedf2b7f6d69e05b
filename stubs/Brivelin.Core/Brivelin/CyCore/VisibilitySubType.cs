// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
	/// <summary>Which sub types of one object type a view hides: one flag per sub type, set is hidden.</summary>
	[Serializable]
	public class VisibilitySubType
	{
		public VisibilitySubType(Type baseObjectType, int subTypeCount)
		{
			BaseObjectType = baseObjectType;
			Flags = new bool[subTypeCount];
		}

		public VisibilitySubType(VisibilitySubType source)
		{
			BaseObjectType = source.BaseObjectType;
			Flags = (bool[])source.Flags.Clone();
		}

		public Type BaseObjectType { get; }

		public bool[] Flags { get; }
	}
}
