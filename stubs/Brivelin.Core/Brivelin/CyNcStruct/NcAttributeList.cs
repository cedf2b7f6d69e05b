// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	/// <summary>The named attributes of an NC node.</summary>
	[System.Serializable]
	public class NcAttributeList : List<NcAttribute>
	{
		/// <summary>The attribute of the name; null where there is none.</summary>
		public NcAttribute Find(string name)
		{
			return base.Find(a => a.mName == name);
		}

		/// <summary>Sets the attribute: replaces the one of its name, or adds it.</summary>
		public void Set(NcAttribute attribute)
		{
			RemoveAll(a => a.mName == attribute.mName);
			Add(attribute);
		}

		/// <summary>Reads the attribute of the name as a whole number; false where there is none or it is no number.</summary>
		public bool GetValue(string name, ref int value)
		{
			NcAttribute attribute = Find(name);
			int parsed;
			if (attribute == null || !int.TryParse(attribute.mVal, out parsed))
				return false;
			value = parsed;
			return true;
		}
	}
}
