// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyUtil;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A combo box of objects known by a string key, selected by object or by key.</summary>
	public class UniqueStringObjectComboBox : ComboBox
	{
		public UniqueStringObjectComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>The selected object, or null.</summary>
		public IUniqueObject<string> SelectedObject
		{
			get { return SelectedItem as IUniqueObject<string>; }
			set { SelectedItem = value; }
		}

		/// <summary>The key of the selected object (null when none is); setting a key no item has clears the selection.</summary>
		public string SelectedIdentifier
		{
			get { return SelectedObject == null ? null : SelectedObject.Identifier; }
			set
			{
				foreach (object item in Items)
				{
					var unique = item as IUniqueObject<string>;
					if (unique != null && unique.Identifier == value)
					{
						SelectedItem = item;
						return;
					}
				}
				SelectedIndex = -1;
			}
		}
	}
}
