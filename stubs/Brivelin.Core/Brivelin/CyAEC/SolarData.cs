// Stand-in for the program's missing core framework.
using System.Globalization;
using Brivelin.CyGUI.Controls;
using Brivelin.CyUtil;

namespace Brivelin.CyAEC
{
	/// <summary>A region with solar data: its locale key (the country code) and name.</summary>
	public class SolarData : IUniqueObject<string>
	{
		public SolarData(string identifier, string name)
		{
			Identifier = identifier;
			Name = name;
		}

		public string Identifier { get; private set; }

		public string Name { get; private set; }

		public override string ToString()
		{
			return Name;
		}

		/// <summary>Fills the combo box with the regions that have feed-in data (<see cref="SolarReimbursementData.LocalDataTypes"/>), named by their country.</summary>
		public static void InitializeComboBox(UniqueStringObjectComboBox comboBox)
		{
			comboBox.Items.Clear();
			foreach (string locale in SolarReimbursementData.LocalDataTypes.Keys)
				comboBox.Items.Add(new SolarData(locale, new RegionInfo(locale).DisplayName));
		}
	}
}
