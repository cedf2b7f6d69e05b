// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// A named value of a configuration category.
	/// </summary>
	[Serializable]
	public class CyConfigOption
	{
		private string itemName;
		private object value;
		private CyConfigValueType valueType = CyConfigValueType.Auto;

		public CyConfigOption() { }

		public CyConfigOption(string itemName, object value)
		{
			this.itemName = itemName;
			this.value = value;
		}

		public string ItemName
		{
			get { return itemName; }
			set { itemName = value; }
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public CyConfigValueType ValueType
		{
			get { return valueType; }
			set { valueType = value; }
		}
	}
}
