using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// Preview control for LineProperties.
	/// </summary>
	public class LinePropertiesPreview:
		PropertiesPreview
	{
		/// <summary>
		/// Creates a new <see cref="LinePropertiesPreview"/> instance.
		/// </summary>
		public LinePropertiesPreview()
		{
			// Double-buffered user painting that repaints on resize keeps the preview line from
			// flickering and keeps it centred after a size change.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			Click += new EventHandler(this.OnClick);
		}

		/// <summary>
		/// The LineProperties this control represents.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The LineProperties this control represents.")]
		[DefaultValue(null)]
		public LineProperties LineProperties
		{
			get
			{
				if (this.data is LineProperties) {
					return (LineProperties)this.data;
				}
				return null;
			}
			set
			{
				this.data = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(
			PaintEventArgs e)
		{
			using (LinearGradientBrush backgroundBrush = new LinearGradientBrush(
				e.ClipRectangle,
				SystemColors.ControlLightLight,
				SystemColors.Control,
				LinearGradientMode.ForwardDiagonal)) {
				e.Graphics.FillRectangle(backgroundBrush, e.ClipRectangle);
			}

			// The state is saved so the millimetre page unit does not leak into base.OnPaint.
			GraphicsState graphicsState = e.Graphics.Save();
			e.Graphics.PageUnit = GraphicsUnit.Millimeter;
			e.Graphics.PageScale = 1.0F;

			// Converts the client size from pixels to millimetres to match PageUnit; 100 px at 96
			// dpi gives 100 / 96 * 25.4 ≈ 26.46 mm.
			float clipWidth = this.ClientRectangle.Width / e.Graphics.DpiX * 25.4F;
			float clipHeight = this.ClientRectangle.Height / e.Graphics.DpiY * 25.4F;

			// Without data, a 1 mm black pen is used. CreatePen may return null, and then nothing
			// is drawn.
			using (Pen linePen = (this.data == null) ? new Pen(Color.Black, 1) : ((LineProperties)this.data).CreatePen(e.Graphics)) {
				if (linePen != null) {
					e.Graphics.DrawLine(linePen, 0, 0.5F * clipHeight, clipWidth, 0.5F * clipHeight);
				}
			}
			e.Graphics.Restore(graphicsState);

			base.OnPaint(e);
		}

		private void OnClick(
			object sender,
			EventArgs e)
		{
			LinePropertiesDialog dialog = new LinePropertiesDialog();
			// PropertiesChanged is raised only on OK, but the control repaints after any result.
			if (dialog.ShowDialog(this, this.data) == DialogResult.OK) {
				this.OnPropertiesChanged(new PropertiesPreviewEventArgs(this.data));
			}
			this.Invalidate();
		}
	}
}
