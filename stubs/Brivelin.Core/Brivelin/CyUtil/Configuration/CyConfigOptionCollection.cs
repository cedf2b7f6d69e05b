// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// The options of a category, found by name.
	/// </summary>
	[Serializable]
	public class CyConfigOptionCollection : List<CyConfigOption>
	{
		/// <summary>The option of that name, or null.</summary>
		public CyConfigOption this[string itemName]
		{
			get { return this[itemName, false]; }
		}

		/// <summary>The option of that name; created and added when missing and <paramref name="create"/> is set.</summary>
		public CyConfigOption this[string itemName, bool create]
		{
			get
			{
				CyConfigOption option = Find(o => o.ItemName == itemName);
				if (option == null && create)
				{
					option = new CyConfigOption();
					option.ItemName = itemName;
					Add(option);
				}
				return option;
			}
		}
	}
}
