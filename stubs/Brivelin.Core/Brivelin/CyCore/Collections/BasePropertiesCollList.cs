// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
	/// <summary>The properties objects of an element.</summary>
	public class BasePropertiesCollList : List<BaseProperties>
	{
		/// <summary>The first properties object that is of <paramref name="type"/>, or null.</summary>
		public BaseProperties GetTypedObject(Type type)
		{
			foreach (BaseProperties properties in this)
				if (type.IsInstanceOfType(properties))
					return properties;
			return null;
		}
	}
}
