using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// Preview control for FillProperties of type Simple.
	/// </summary>
	public class SimpleFillPropertiesPreview:
		PropertiesPreview
	{
		/// <summary>
		/// Creates a new <see cref="SimpleFillPropertiesPreview"/> instance.
		/// </summary>
		public SimpleFillPropertiesPreview()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			Click += new EventHandler(this.OnClick);
		}

		/// <summary>
		/// Gets or sets the <see cref="FillProperties"/> assigned to this control.
		/// </summary>
		public FillProperties FillProperties
		{
			get
			{
				if (this.data is FillProperties) {
					return (FillProperties)this.data;
				}
				return null;
			}
			set
			{
				// Repaints only when a different instance is assigned. The cast throws
				// InvalidCastException if data holds a type other than FillProperties.
				if (value != (FillProperties)this.data) {
					this.data = value;
					this.Invalidate();
				}
			}
		}/*FillProperties*/

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(
			PaintEventArgs e)
		{
			// Without fill data, a fixed placeholder gradient is shown.
			FillProperties fillProperties = this.data as FillProperties;
			if (fillProperties == null) {
				using (LinearGradientBrush backgroundBrush = new LinearGradientBrush(
					e.ClipRectangle,
					Color.AliceBlue,
					Color.YellowGreen,
					LinearGradientMode.ForwardDiagonal)) {
					e.Graphics.FillRectangle(backgroundBrush, e.ClipRectangle);
				}
			}
			else {
				// The brush is built for the clip rectangle. A null brush leaves the area
				// unpainted.
				using (Brush fillBrush = fillProperties.CreateBrush(e.ClipRectangle)) {
					if (fillBrush != null) {
						e.Graphics.FillRectangle(fillBrush, e.ClipRectangle);
					}
				}
			}

			base.OnPaint(e);
		}/*OnPaint*/

		private void OnClick(
			object sender,
			EventArgs e)
		{
			this.AutoSize = true;
			FillPropertiesDialog dialog = new FillPropertiesDialog();
			// PropertiesChanged is raised only on OK, but the control repaints after any result.
			if (dialog.ShowDialog(this, this.data) == DialogResult.OK) {
				this.OnPropertiesChanged(new PropertiesPreviewEventArgs(this.data));
			}
			this.Invalidate();
		}/*OnClick*/
	}
}
