using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// The rows of the plug-in's plain property pages: a label and its editor a row, one below the other. An editor
	/// that the user changed after its page was filled is marked (<see cref="Changed"/>), so that a page writes back
	/// only what was typed on it and leaves what another page of the dialog set.
	/// </summary>
	internal static class PageRows
	{
		private const int RowHeight = 26;
		private const int LabelWidth = 170;
		private const int EditorWidth = 150;

		/// <summary>Adds a row: the label (the string of the key) and the editor (named "edt" + key) beside it.</summary>
		public static T Add<T>(Control page, string key, string text, T editor) where T : Control
		{
			int top = 8 + RowHeight * (page.Controls.Count / 2);
			Label label = new Label { Name = "lbl" + key, Text = text };
			label.SetBounds(8, top + 3, LabelWidth, 20);
			editor.Name = "edt" + key;
			editor.SetBounds(16 + LabelWidth, top, EditorWidth, 22);
			page.Controls.Add(label);
			page.Controls.Add(editor);
			return editor;
		}

		public static NumericEditor Number(Control page, string key, NumericValueType type)
		{
			return Number(page, key, type, null);
		}

		/// <summary>A number's row; with a side (a resource key) its label names it first, its editor's name ends with it.</summary>
		public static NumericEditor Number(Control page, string key, NumericValueType type, string side)
		{
			string text = side == null ? ResourceHelper.GetString(key) : ResourceHelper.GetString(side) + ": " + ResourceHelper.GetString(key);
			NumericEditor editor = Add(page, key + side, text, new NumericEditor { ValueType = type });
			editor.ValueChanged += delegate { editor.Tag = true; };
			return editor;
		}

		public static CheckBox Check(Control page, string key)
		{
			CheckBox editor = Add(page, key, ResourceHelper.GetString(key), new CheckBox());
			editor.CheckedChanged += delegate { editor.Tag = true; };
			return editor;
		}

		public static TextBox Text(Control page, string key, string text)
		{
			TextBox editor = Add(page, key, text, new TextBox());
			editor.TextChanged += delegate { editor.Tag = true; };
			return editor;
		}

		/// <summary>Whether the user changed the editor since its page was filled.</summary>
		public static bool Changed(Control editor)
		{
			return editor.Tag != null;
		}

		/// <summary>The page's editors are filled: none is changed.</summary>
		public static void Filled(Control page)
		{
			foreach (Control control in page.Controls)
				control.Tag = null;
		}

		/// <summary>The sections of a roof's or dormer's properties.</summary>
		public static List<RoofSection> Sections(CyDialogData data)
		{
			if (data is RoofStyleBaseProperties && ((RoofStyleBaseProperties)data).RoofSections != null)
				return ((RoofStyleBaseProperties)data).RoofSections;
			if (data is DormerBaseProperties && ((DormerBaseProperties)data).RoofSections != null)
				return ((DormerBaseProperties)data).RoofSections;
			return new List<RoofSection>();
		}

		/// <summary>
		/// The creases a value of the whole roof or dormer goes to: a roof's default crease first (new sections take
		/// it), then the creases of its sections.
		/// </summary>
		public static List<RoofCrease> Creases(CyDialogData data)
		{
			var creases = new List<RoofCrease>();
			if (data is RoofStyleBaseProperties && ((RoofStyleBaseProperties)data).DefaultCrease != null)
				creases.Add(((RoofStyleBaseProperties)data).DefaultCrease);
			foreach (RoofSection section in Sections(data))
				creases.AddRange(section.RoofCreases);
			return creases;
		}
	}
}
