/*
 * Edits a Filled2DProperties object's width, height and segment count, and shows a drawn sample of
 * its shape with the current fill and line settings. OnInitDialogPage passes the item's line and
 * fill properties to the two preview controls. It then enables or disables the fill, height and
 * segment controls according to the parent item and the shape type. UpdateDialogData copies values
 * between the editors and the properties in either direction, guarded by the updatingDialogData
 * flag. Fill or line changes mark the page as changed and repaint the preview panel, whose Paint
 * handler fills the shape and then outlines it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.Graphics2D {

	/// <summary>Property page for circle properties, polygon and graphic group items.</summary>
	public class Filled2DPropertyPage: CyUserDialogPage {

		#region Private Fields

		private GroupBox grpFillProps;
		private Panel previewPanel;
		/// <summary>
		/// OnInitDialogPage gives this control and prvLineProperties the FillProps and LineProps of
		/// Data, and OnPreviewPaint takes its brush and pen from them.
		/// </summary>
		private Brivelin.CyCore.Graphics2D.FillPropertiesPreview prvFillProperties;
		private LinePropertiesPreview prvLineProperties;
		private Label lblFilling;
		private Label lblBorder;

		private GroupBox grpDimensions;
		private Label lblSegments;
		/// <summary>
		/// Limited to 3 through 1024 in InitializeComponent, and truncated to int when written
		/// back.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numSegments;
		private Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numWidth;
		private Label lblWidth;
		private readonly System.ComponentModel.Container components;

		#endregion

		//#### Constructor & Destructor ##################################################

		public Filled2DPropertyPage() {
			InitializeComponent();
		}

		#region Dispose

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components !=null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		//#### Public Methods ###########################################################

		#region Event de/registration

                #endregion

		//#### Protected Methods ########################################################

		#region Messaging

		/// <summary>Called before the dialog is displayed.</summary>
		/// <param name="sender">Message sender.</param>
		/// <param name="e">Event arguments.</param>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
			// When Data is not a Filled2DProperties, the previews and the enabled states are all
			// left as they are.
			Filled2DProperties props=Data as Filled2DProperties;
			if (props!=null) {
				// The previews are filled in before the base call, so they already hold the item's
				// settings when base initialization runs.
				prvLineProperties.LineProperties=props.LineProps;
				prvFillProperties.FillProperties=props.FillProps;
			}
			base.OnInitDialogPage(sender,e);
			if (props!=null) {
				BaseCircle circle=props.Parent as BaseCircle;
				BasePoly poly=props.Parent as BasePoly;
				// Filling is allowed for any parent that is not a poly item, and for a poly item
				// only when its polygon is closed.
				if (poly==null || poly.Polygon.Closed) {
					prvFillProperties.Enabled=true;
					lblFilling.Enabled=true;
				} else {
					prvFillProperties.Enabled=false;
					lblFilling.Enabled=false;
				}
				// Height is editable unless the parent is a circle item of type Circle, whose one
				// size is its width.
				if (circle==null || props.Filled2DType!=Filled2DType.Circle) {
					numHeight.Enabled=true;
					lblHeight.Enabled=true;
				} else {
					numHeight.Enabled=false;
					lblHeight.Enabled=false;
				}
				// Only PieWedge, Circle and Ellipse use a segment count, so Box and LShape disable
				// it.
				bool segments=props.Filled2DType==Filled2DType.PieWedge 
					|| props.Filled2DType==Filled2DType.Circle
					|| props.Filled2DType==Filled2DType.Ellipse;
				numSegments.Enabled=segments;
				lblSegments.Enabled=segments;
			}
		}

		/// <summary>Initializes or updates dialog data.</summary>
		/// <param name="updateDialogData">True if the control values should be used to update
		/// <paramref name="Data"/>; false if fields should be updated from <paramref name="Data"/>.</param>
		/// <returns>Specifies a value of type UpdateDialogDataResult indicating the result of
		/// the update operation.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// A nested call made while values are being copied returns NotUpdated and changes
			// nothing.
			if (updatingDialogData) return UpdateDialogDataResult.NotUpdated;
			Filled2DProperties props=Data as Filled2DProperties;
			// Failed is returned before the flag is set, so the guard stays clear.
			if (props==null) return UpdateDialogDataResult.Failed;
			updatingDialogData=true;
			UpdateDialogDataResult result;
			if (!updateDialogData) {
				numWidth.Value=props.Width;
				numHeight.Value=props.Height;
				numSegments.Value=props.NumSegments;
				result=UpdateDialogDataResult.Updated;
			} else {
				props.Width=numWidth.Value;
				props.Height=numHeight.Value;
				// The cast drops any fraction, so an editor value of 5.7 becomes 5 segments.
				props.NumSegments=(int)numSegments.Value;
				result=UpdateDialogDataResult.UpdatedFromDialog;
			}
			updatingDialogData=false;
			return result;
		}

		#endregion

		//#### Events ###################################################################

		#region User Interface Events

		private void OnLinePropertiesChanged(object sender, PropertiesPreviewEventArgs e) {
			// Marks the page as changed, then invalidates the panel so OnPreviewPaint redraws with
			// the new line settings.
			OnNonVisualParamChanged(sender,e);
			previewPanel.Invalidate();
		}

		private void OnFillPropertiesChanged(object sender, PropertiesPreviewEventArgs e) {
			OnNonVisualParamChanged(sender,e);
			previewPanel.Invalidate();
		}

		/// <summary>
		/// The shape is filled with an 11-pixel inset and then outlined with a 10-pixel inset, so
		/// the outline is drawn on top of the fill's edge.
		/// </summary>
		private void OnPreviewPaint(object sender, PaintEventArgs e) {
			Filled2DProperties props=Data as Filled2DProperties;
			if (props==null) return;
			Graphics g=e.Graphics;
			RectangleF area=g.VisibleClipBounds;
			// When no brush is created, the fill is skipped but the outline is still drawn.
			Brush brush=prvFillProperties.FillProperties.CreateBrush();
			if (brush!=null) {
				if (prvFillProperties.FillProperties.IsTransformableBrush(brush)) {
					// Brushes that can be transformed are mapped to the same rectangle the Box
					// fill uses. For a 200x100 clip at the origin, this is (11,11,178,78).
					Rectangle targetRect=new Rectangle((int)area.Left+11,(int)area.Top+11,(int)area.Width-22,(int)area.Height-22);
					prvFillProperties.FillProperties.TransformBrush(brush,targetRect,Brivelin.CyCore.Application.ActiveViewMap as ViewMap2D,Point.Empty);
				}
				using (brush) {
					switch (props.Filled2DType) {
						case Filled2DType.Box:
							Rectangle box=new Rectangle((int)area.Left+11,(int)area.Top+11,(int)area.Width-22,(int)area.Height-22);
							g.FillRectangle(brush,box);
							break;
						case Filled2DType.LShape:
							int left=(int)area.Left;
							int top=(int)area.Top;
							int height=(int)area.Height;
							int width=(int)area.Width;
							Point[] lshape=new Point[6];
							lshape[0]=new Point(left+11,top+11);
							lshape[1]=new Point(left+11,top+height-11);
							// The inner corner sits at half the width and half the height, one
							// pixel up and left of the outline's corner. For a 200x100 area, the
							// fill points are (11,11),(11,89),(99,89),(99,49),(189,49),(189,11).
							lshape[2]=new Point(left+width/2-1,top+height-11);
							lshape[3]=new Point(left+width/2-1,top+height/2-1);
							lshape[4]=new Point(left+width-11,top+height/2-1);
							lshape[5]=new Point(left+width-11,top+11);
							g.FillPolygon(brush,lshape);
							break;
						case Filled2DType.Circle:
							// The diameter comes from the smaller side, and the circle is
							// centered. For a 200x100 area, the diameter is 78 and the center is
							// (100,50), so the circle is drawn at (61,11,78,78).
							int diameter=(int)area.Width-22;
							if (area.Height<area.Width) diameter=(int)area.Height-22;
							Point center=new Point((int)area.Left+(int)area.Width/2,(int)area.Top+(int)area.Height/2);
							g.FillEllipse(brush,center.X-diameter/2,center.Y-diameter/2,diameter,diameter);
							break;
						case Filled2DType.Ellipse:
							g.FillEllipse(brush,area.Left+11,area.Top+11,area.Width-22,area.Height-22);
							break;
						case Filled2DType.PieWedge:
							// The wedge starts at 45 degrees and sweeps 145 degrees, and GDI+
							// measures both clockwise from the x-axis.
							g.FillPie(brush,area.Left+11,area.Top+11,area.Width-22,area.Height-22,45,145);
							break;
					}
				}
			}
			Pen pen=prvLineProperties.LineProperties.CreatePen(g);
			// With no pen, the method returns after the fill, so no outline is drawn.
			if (pen==null) return;
			using (pen) {
				switch (props.Filled2DType) {
					case Filled2DType.Box:
						g.DrawRectangle(pen,area.Left+10,area.Top+10,area.Width-20,area.Height-20);
						break;
					case Filled2DType.LShape:
						int left=(int)area.Left;
						int top=(int)area.Top;
						int height=(int)area.Height;
						int width=(int)area.Width;
						Point[] lshape=new Point[6];
						lshape[0]=new Point(left+10,top+10);
						lshape[1]=new Point(left+10,top+height-10);
						lshape[2]=new Point(left+width/2,top+height-10);
						lshape[3]=new Point(left+width/2,top+height/2);
						lshape[4]=new Point(left+width-10,top+height/2);
						lshape[5]=new Point(left+width-10,top+10);
						g.DrawPolygon(pen,lshape);
						break;
					case Filled2DType.Circle:
						int diameter=(int)area.Width-20;
						if (area.Height<area.Width) diameter=(int)area.Height-20;
						Point center=new Point((int)area.Left+(int)area.Width/2,(int)area.Top+(int)area.Height/2);
						g.DrawEllipse(pen,center.X-diameter/2,center.Y-diameter/2,diameter,diameter);
						break;
					case Filled2DType.Ellipse:
						g.DrawEllipse(pen,area.Left+10,area.Top+10,area.Width-20,area.Height-20);
						break;
					case Filled2DType.PieWedge:
						g.DrawPie(pen,area.Left+10,area.Top+10,area.Width-20,area.Height-20,45,145);
						break;
				}
			}
		}

                #endregion

		//#### Private Methods ##########################################################

		#region Dynamic User Interface

		/// <summary>Sets up controls and their initial values.</summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Filled2DPropertyPage));
			this.grpFillProps = new System.Windows.Forms.GroupBox();
			this.previewPanel = new System.Windows.Forms.Panel();
			this.prvFillProperties = new Brivelin.CyCore.Graphics2D.FillPropertiesPreview();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblFilling = new System.Windows.Forms.Label();
			this.lblBorder = new System.Windows.Forms.Label();
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.lblSegments = new System.Windows.Forms.Label();
			this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblWidth = new System.Windows.Forms.Label();
			this.grpFillProps.SuspendLayout();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpFillProps
			// 
			this.grpFillProps.Controls.Add(this.previewPanel);
			this.grpFillProps.Controls.Add(this.prvFillProperties);
			this.grpFillProps.Controls.Add(this.prvLineProperties);
			this.grpFillProps.Controls.Add(this.lblFilling);
			this.grpFillProps.Controls.Add(this.lblBorder);
			resources.ApplyResources(this.grpFillProps, "grpFillProps");
			this.grpFillProps.Name = "grpFillProps";
			this.grpFillProps.TabStop = false;
			// 
			// previewPanel
			// 
			this.previewPanel.BackColor = System.Drawing.Color.White;
			this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.previewPanel, "previewPanel");
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPreviewPaint);
			// 
			// prvFillProperties
			// 
			this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvFillProperties.FillProperties = null;
			
			resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
			this.prvFillProperties.Name = "prvFillProperties";
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
		
			resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
			this.prvLineProperties.Name = "prvLineProperties";
			// 
			// lblFilling
			// 
			resources.ApplyResources(this.lblFilling, "lblFilling");
			this.lblFilling.Name = "lblFilling";
			// 
			// lblBorder
			// 
			resources.ApplyResources(this.lblBorder, "lblBorder");
			this.lblBorder.Name = "lblBorder";
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.lblSegments);
			this.grpDimensions.Controls.Add(this.numSegments);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.numHeight);
			this.grpDimensions.Controls.Add(this.numWidth);
			this.grpDimensions.Controls.Add(this.lblWidth);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// lblSegments
			// 
			resources.ApplyResources(this.lblSegments, "lblSegments");
			this.lblSegments.Name = "lblSegments";
			// 
			// numSegments
			// 
			this.numSegments.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numSegments, "numSegments");
			this.numSegments.MaxValue = 1024;
			this.numSegments.MinValue = 3;
			this.numSegments.Name = "numSegments";
			this.numSegments.Value = 3;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;

			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MaxValue = 10000;
			this.numHeight.MinValue = 0.001;
			this.numHeight.Name = "numHeight";
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
		
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
		
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MaxValue = 10000;
			this.numWidth.MinValue = 0.001;
			this.numWidth.Name = "numWidth";
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
		
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// Filled2DPropertyPage
			// 
			this.Controls.Add(this.grpDimensions);
			this.Controls.Add(this.grpFillProps);
			this.Name = "Filled2DPropertyPage";
			resources.ApplyResources(this, "$this");
			this.grpFillProps.ResumeLayout(false);
			this.grpFillProps.PerformLayout();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}

}
