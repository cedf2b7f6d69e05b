// Stand-in for the program's missing core framework.
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// An editor of one number: a text box that shows and takes the value.
	/// </summary>
	public class NumericEditor : UserControl, ISupportInitialize
	{
		private readonly TextBox textBox = new TextBox();
		private double value;

		public NumericEditor()
		{
			this.textBox.Dock = DockStyle.Fill;
			this.textBox.Leave += delegate
			{
				double parsed;
				if (double.TryParse(this.textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
					this.value = parsed;
				this.textBox.Text = this.value.ToString(CultureInfo.CurrentCulture);
			};
			this.Controls.Add(this.textBox);
			this.textBox.Text = "0";
		}

		public double Value
		{
			get { return this.value; }
			set
			{
				this.value = value;
				this.textBox.Text = value.ToString(CultureInfo.CurrentCulture);
			}
		}

		public bool Editable
		{
			get { return !this.textBox.ReadOnly; }
			set { this.textBox.ReadOnly = !value; }
		}

		public int LabelWidth { get; set; }

		public NumericValueType ValueType { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}
}
