// Stand-in for the program's missing core framework.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// A text box for a number: the text is read when the user leaves it or presses Enter, clamped to
	/// MinValue..MaxValue, and <see cref="ValueChanged"/> is raised when the value changes.
	/// </summary>
	public class NumericEditor : UserControl, ISupportInitialize
	{
		private readonly TextBox textBox;
		private double value;
		private double minValue = double.MinValue;
		private double maxValue = double.MaxValue;
		private int decimalPlaces = -1;

		public NumericEditor()
		{
			textBox = new TextBox();
			textBox.Name = "textBox";
			textBox.Dock = DockStyle.Fill;
			textBox.Leave += delegate { ReadText(); };
			textBox.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter)
				{
					ReadText();
				}
			};
			Controls.Add(textBox);
			Height = textBox.Height;
			ShowValue();
		}

		public event EventHandler ValueChanged;

		/// <summary>Raised while the value is being typed (before it is taken).</summary>
		public event EventHandler ValueChanging;

		public double Value
		{
			get { return value; }
			set
			{
				double clamped = Math.Max(minValue, Math.Min(maxValue, value));
				bool changed = clamped != this.value;
				this.value = clamped;
				ShowValue();
				if (changed && ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		public double MinValue
		{
			get { return minValue; }
			set { minValue = value; }
		}

		public double MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; }
		}

		/// <summary>Digits shown after the decimal point; -1 shows the value as it is.</summary>
		public int DecimalPlaces
		{
			get { return decimalPlaces; }
			set
			{
				decimalPlaces = value;
				ShowValue();
			}
		}

		public NumericValueType ValueType { get; set; }

		/// <summary>An editor that its container disposes.</summary>
		public NumericEditor(System.ComponentModel.IContainer container) : this()
		{
			container.Add(this);
		}

		/// <summary>The opposite of Editable.</summary>
		public bool ReadOnly
		{
			get { return !Editable; }
			set { Editable = !value; }
		}

		public bool Editable
		{
			get { return !textBox.ReadOnly; }
			set { textBox.ReadOnly = !value; }
		}

		/// <summary>The width of the editor's caption.</summary>
		public int LabelWidth { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			ShowValue();
		}

		private void ShowValue()
		{
			textBox.Text = decimalPlaces < 0 ? value.ToString("R", CultureInfo.CurrentCulture) : value.ToString("F" + decimalPlaces, CultureInfo.CurrentCulture);
		}

		private void ReadText()
		{
			double parsed;
			if (double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
			{
				Value = parsed;
			}
			else
			{
				ShowValue();
			}
		}
	}
}
