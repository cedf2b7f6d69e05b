using System;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts
{
	/// <summary>
	/// Lays out the plug-in's plain pages: one row a value, its label at the left and its editor
	/// beside it, each row below the last; a page longer than its dialog scrolls.
	/// </summary>
	internal static class PageRows
	{
		/// <summary>Adds the editor with its label as the page's next row.</summary>
		public static T Add<T>(ScrollableControl page, string text, T editor) where T : Control
		{
			int top = 8 + 28 * (page.Controls.Count / 2);
			page.AutoScroll = true;
			page.Controls.Add(new Label { Text = text, Left = 8, Top = top + 3, Width = 120, Height = 20 });
			editor.SetBounds(132, top, 120, 21);
			page.Controls.Add(editor);
			return editor;
		}

		/// <summary>A row with an editor of a length (or another number).</summary>
		public static NumericEditor Number(ScrollableControl page, string name, string text)
		{
			return Add(page, text, new NumericEditor { Name = name, ValueType = NumericValueType.Length });
		}

		/// <summary>A row with a check box.</summary>
		public static CheckBox Check(ScrollableControl page, string name, string text)
		{
			return Add(page, text, new CheckBox { Name = name });
		}

		/// <summary>A row with a list of the values of the enumeration (each value once).</summary>
		public static ComboBox Choice(ScrollableControl page, string name, string text, Type enumType)
		{
			ComboBox box = Add(page, text, new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList });
			box.Items.AddRange(Enum.GetValues(enumType).Cast<object>().Distinct().ToArray());
			return box;
		}
	}
}
