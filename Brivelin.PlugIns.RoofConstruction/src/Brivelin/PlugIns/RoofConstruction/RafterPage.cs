/*
 * Edits how a roof's rafters are cut at the head and draws a side-view preview of the result.
 * UpdateDialogData works in both directions: with false it loads the first crease's rafter into
 * the controls, and with true it writes the controls back to every crease. Both directions then
 * redraw the preview through UpdateDetailsPictures, which gets the outline from CreateRafterPoly
 * and adds dimension marks that depend on the cut types. A pre-initialized page reads only its
 * size and text from resources and builds its controls later in PostInitialize. UpdateFields keeps
 * the editors' enabled states in step with the option buttons.
 */
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Infragistics.Win.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>Dialog page for the rafter properties</summary>
	public partial class RafterPage : CyUserDialogPage
	{
		/// <summary>Groupbox that holds the rafter properties</summary>
		private UltraGroupBox grpRafter;

		/// <summary>Groupbox visualizing the rafter properties</summary>
		private UltraGroupBox grpDetails;

		/// <summary>Content Label</summary>
		private Label label1;

		/// <summary>Numeric editor for the angle of rafter head</summary>
		private NumericEditor numAngle;

		/// <summary>Numeric editor for the head distance of the rafter</summary>
		private NumericEditor numSectionLength;

		/// <summary>Checkbox for having a section two</summary>
		private CheckBox chkSectionTwo;

		/// <summary>Groupbox for properties of section two in case of a checking to the checkbox</summary>
		private UltraGroupBox grpSectionTwo;

		/// <summary>Radio button for a vertical rafter head</summary>
		private RadioButton optVertical;

		/// <summary>Content Label</summary>
		private Label label2;

		/// <summary>Numeric editor for the angle of section two</summary>
		private NumericEditor numSectionAngle;

		/// <summary>
		/// Radio button for an angled head: GetCutTypeOne maps it to eRafterCutType.Vee, and
		/// UpdateFields enables numAngle only while it is checked.
		/// </summary>
		private RadioButton optAngle;

		/// <summary>Radio button for a horizontal head</summary>
		private RadioButton optHorizontal;

		/// <summary>Radio button for having the rafter head angle in section two</summary>
		private RadioButton optSectionAngle;

		/// <summary>Radio button for a horizontal section two</summary>
		private RadioButton optsectTwoHoriz;
		 
		/// <summary>
		/// Radio button for a right-angled cut, read by both GetCutTypeOne and GetCutTypeTwo and
		/// set by both cut-type switches in UpdateDialogData.
		/// </summary>
		private RadioButton optRightAngled;

		/// <summary>Required designer variable.</summary>
		private Container components = null;

		/// <summary>
		/// Preview canvas inside grpDetails; UpdateDetailsPictures clears and refills its items on
		/// every redraw.
		/// </summary>
		private SketchDynamic sketchDynamic;

		public RafterPage() : this(false)
		{
		}

		/// <summary>
		/// Working copy of the rafter settings: cloned from the first crease on load, filled from
		/// the controls on write-back, then cloned again for each crease.
		/// </summary>
		private RafterProperties data = new RafterProperties();

		public RafterPage(bool preInitialize)
		{
			// A pre-initialized page creates no controls, and only its size and text are read from
			// resources until PostInitialize runs.
			if (preInitialize)
			{
				this.preInitialized = true;
				System.Resources.ResourceManager ress = new System.Resources.ResourceManager(typeof(RafterPage));
				this.preInitSize = ((System.Drawing.Size)(ress.GetObject("$this.Size")));
				this.preInitText = ress.GetString("$this.Text");
				return;
			}
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Updates dialog data when the dialog updates data</summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A call that arrives while an update is running returns Unchanged instead of starting
			// a second pass.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.Unchanged;
			}
			this.updatingDialogData = true;
			// A roof's default crease first, then its (or a dormer's) sections' creases.
			List<RoofCrease> creases = PageRows.Creases(base.Data);
			// The flag is cleared before returning Invalid so that later calls are not blocked.
			if (creases.Count == 0)
			{
				this.updatingDialogData = false;
				return UpdateDialogDataResult.Invalid;
			}
			UpdateDialogDataResult updateDialogDataResult;
			bool picturesUpdated = false;
			if (!updateDialogData)
			{
				RafterProperties rafter = creases[0].Rafter;
				
				// A clone is loaded, so edits in the controls leave the crease's rafter untouched
				// until the write-back pass.
				data = (RafterProperties)rafter.Clone();
				// A cut type with no case here leaves the radio buttons as they were.
				switch (data.CutType1)
				{
					case eRafterCutType.Plumb:		  optVertical.Checked 		= true; break;
					case eRafterCutType.Birdsmouth: optHorizontal.Checked 	= true; break;
					case eRafterCutType.Vee:		  optAngle.Checked 			= true; break;
					case eRafterCutType.RightAngled: optRightAngled.Checked	= true; break;
				}
				switch (data.CutType2)
				{
					case eRafterCutType.None:		  chkSectionTwo.Checked = false; grpSectionTwo.Enabled = false; break;
					case eRafterCutType.Birdsmouth: chkSectionTwo.Checked = true; optsectTwoHoriz.Checked = true; break;
					case eRafterCutType.Angled:	  chkSectionTwo.Checked = true; optSectionAngle.Checked = true; break;
					case eRafterCutType.RightAngled: chkSectionTwo.Checked = true; optRightAngled.Checked   = true; break;
				}
				numAngle.Value			= data.CutAngle1;
				numSectionAngle.Value	= data.CutAngle2;
				numSectionLength.Value	= data.HeadDistance;
				
				// Run after the values are set, so the enabled states match the options just
				// loaded.
				UpdateFields();
				updateDialogDataResult = UpdateDialogDataResult.ModifiedByDialog;
			}
			else
			{
				// UpdateFields runs first, so GetCutTypeTwo reads grpSectionTwo.Enabled as it
				// follows the check box.
				UpdateFields();
				data.CutType1 = GetCutTypeOne();
				// A birdsmouth head allows no section two: the data, the check box and the group
				// are all cleared together.
				if(data.CutType1 == eRafterCutType.Birdsmouth)
				{
					data.CutType2 = eRafterCutType.None;
					chkSectionTwo.Checked = false;
					grpSectionTwo.Enabled = false;
				}
				else
					data.CutType2 = GetCutTypeTwo();
				
				data.CutAngle1 = numAngle.Value;
				data.CutAngle2 = numSectionAngle.Value;
				data.HeadDistance = numSectionLength.Value;

				// Each crease gets its own clone, so a later edit to one crease never reaches the
				// others or this page's copy.
				// The rafters' section and spacing are not this page's (the timber sections page sets
				// them): each crease keeps its own.
				foreach (RoofCrease roofCrease in creases)
				{
					RafterProperties rafter = (RafterProperties)data.Clone();
					rafter.Width = roofCrease.Rafter.Width;
					rafter.Height = roofCrease.Rafter.Height;
					rafter.MaxDistance = roofCrease.Rafter.MaxDistance;
					roofCrease.Rafter = rafter;
				}
				// The preview is drawn from the first crease after its rafter has been replaced,
				// so it shows the written values.
				this.UpdateDetailsPictures(creases[0], creases[0].Rafter);
				picturesUpdated = true;
				updateDialogDataResult = UpdateDialogDataResult.ModifiedByCyGraph;
			}
			// The load path draws its preview here.
			if (!picturesUpdated)
			{
				this.UpdateDetailsPictures(creases[0], creases[0].Rafter);
			}
			this.updatingDialogData = false;
			return updateDialogDataResult;
		}

		/// <summary>
		/// numAngle is enabled only with optAngle and numSectionAngle only with optSectionAngle.
		/// The section-two group is enabled only when the check box is both enabled and checked,
		/// because the last assignment decides it.
		/// </summary>
		private void UpdateFields()
		{
			this.numAngle.Enabled = this.optAngle.Checked;
			this.grpSectionTwo.Enabled = this.chkSectionTwo.Checked;
			this.numSectionAngle.Enabled = this.optSectionAngle.Checked;
			this.grpSectionTwo.Enabled = (this.chkSectionTwo.Enabled && this.chkSectionTwo.Checked);
		}

		/// <summary>A cut option was chosen: its editors follow it.</summary>
		private void OnCutOptionChanged(object sender, EventArgs e)
		{
			UpdateFields();
		}

		/// <summary>
		/// Returns the cut for the first checked option in this order, or None if no option is
		/// checked.
		/// </summary>
		private eRafterCutType GetCutTypeOne()
		{
			if (optVertical.Checked)
				return eRafterCutType.Plumb;
			if (optHorizontal.Checked)
				return eRafterCutType.Birdsmouth;
			if (optAngle.Checked)
				return eRafterCutType.Vee;
			if (optRightAngled.Checked)
				return eRafterCutType.RightAngled;
			return eRafterCutType.None;
		}

		/// <summary>
		/// Returns None while section two is switched off, whatever option is still checked inside
		/// the group.
		/// </summary>
		private eRafterCutType GetCutTypeTwo()
		{
			if (!this.grpSectionTwo.Enabled || !this.chkSectionTwo.Checked)
				return eRafterCutType.None;
			if (this.optsectTwoHoriz.Checked)
				return eRafterCutType.Birdsmouth;
			if (this.optSectionAngle.Checked)
				return eRafterCutType.Angled;
			if (this.optRightAngled.Checked)
				return eRafterCutType.RightAngled;
			return eRafterCutType.None;
		}

		/// <summary>
		/// Designer layout. The page starts with a horizontal head and section two checked with its
		/// horizontal option. Only optAngle, chkSectionTwo and optSectionAngle are wired to
		/// OnCutOptionChanged.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RafterPage));
			this.grpDetails = new Infragistics.Win.Misc.UltraGroupBox();
			this.grpRafter = new Infragistics.Win.Misc.UltraGroupBox();
			this.numAngle = new Brivelin.CyGUI.Controls.NumericEditor();
			this.optAngle = new System.Windows.Forms.RadioButton();
			this.optVertical = new System.Windows.Forms.RadioButton();
			this.optRightAngled = new System.Windows.Forms.RadioButton();
			this.optHorizontal = new System.Windows.Forms.RadioButton();
			this.chkSectionTwo = new System.Windows.Forms.CheckBox();
			this.grpSectionTwo = new Infragistics.Win.Misc.UltraGroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numSectionLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label1 = new System.Windows.Forms.Label();
			this.numSectionAngle = new Brivelin.CyGUI.Controls.NumericEditor();
			this.optSectionAngle = new System.Windows.Forms.RadioButton();
			this.optsectTwoHoriz = new System.Windows.Forms.RadioButton();
			this.sketchDynamic = new Brivelin.CyGUI.Sketches.SketchDynamic();
			((System.ComponentModel.ISupportInitialize)(this.grpRafter)).BeginInit();
			this.grpRafter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSectionTwo)).BeginInit();
			this.grpSectionTwo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSectionLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSectionAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDetails)).BeginInit();
			this.grpDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.grpRafter.Controls.Add(this.numAngle);
			this.grpRafter.Controls.Add(this.optAngle);
			this.grpRafter.Controls.Add(this.optHorizontal);
			this.grpRafter.Controls.Add(this.optRightAngled);
			this.grpRafter.Controls.Add(this.optVertical);
			this.grpRafter.Controls.Add(this.chkSectionTwo);
			this.grpRafter.Controls.Add(this.grpSectionTwo);
			this.grpRafter.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.grpRafter, "grpRafter");
			this.grpRafter.Name = "grpRafter";
			this.numAngle.BackColor = System.Drawing.Color.Transparent;
			this.numAngle.DecimalPlaces = -4;
			resources.ApplyResources(this.numAngle, "numAngle");
			this.numAngle.MaxValue = 360D;
			this.numAngle.MinValue = -360D;
			this.numAngle.Name = "numAngle";
			this.numAngle.Value = 0.78535000011000011D;
			this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			resources.ApplyResources(this.optAngle, "optAngle");
			this.optAngle.Name = "optAngle";
			this.optAngle.CheckedChanged += new System.EventHandler(this.OnCutOptionChanged);
			this.optHorizontal.Checked = true;
			resources.ApplyResources(this.optHorizontal, "optHorizontal");
			this.optHorizontal.Name = "optHorizontal";
			this.optHorizontal.TabStop = true;
			resources.ApplyResources(this.optRightAngled, "optRightAngled");
			this.optRightAngled.Name = "optRightAngled";
			resources.ApplyResources(this.optVertical, "optVertical");
			this.optVertical.Name = "optVertical";
			this.chkSectionTwo.Checked = true;
			this.chkSectionTwo.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkSectionTwo, "chkSectionTwo");
			this.chkSectionTwo.Name = "chkSectionTwo";
			this.chkSectionTwo.CheckedChanged += new System.EventHandler(this.OnCutOptionChanged);
			this.grpSectionTwo.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
			this.grpSectionTwo.Controls.Add(this.label2);
			this.grpSectionTwo.Controls.Add(this.numSectionLength);
			this.grpSectionTwo.Controls.Add(this.label1);
			this.grpSectionTwo.Controls.Add(this.numSectionAngle);
			this.grpSectionTwo.Controls.Add(this.optSectionAngle);
			this.grpSectionTwo.Controls.Add(this.optsectTwoHoriz);
			resources.ApplyResources(this.grpSectionTwo, "grpSectionTwo");
			this.grpSectionTwo.Name = "grpSectionTwo";
			this.label2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.numSectionLength.BackColor = System.Drawing.Color.Transparent;
			this.numSectionLength.DecimalPlaces = -4;
			resources.ApplyResources(this.numSectionLength, "numSectionLength");
			this.numSectionLength.MaxValue = 1D;
			this.numSectionLength.MinValue = -1D;
			this.numSectionLength.Name = "numSectionLength";
			this.numSectionLength.Value = 1D;
			this.numSectionLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.numSectionAngle.BackColor = System.Drawing.Color.Transparent;
			this.numSectionAngle.DecimalPlaces = -4;
			resources.ApplyResources(this.numSectionAngle, "numSectionAngle");
			this.numSectionAngle.MaxValue = 360D;
			this.numSectionAngle.MinValue = -360D;
			this.numSectionAngle.Name = "numSectionAngle";
			this.numSectionAngle.Value = 0.78535000011000011D;
			this.numSectionAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			resources.ApplyResources(this.optSectionAngle, "optSectionAngle");
			this.optSectionAngle.Name = "optSectionAngle";
			this.optSectionAngle.CheckedChanged += new System.EventHandler(this.OnCutOptionChanged);
			this.optsectTwoHoriz.Checked = true;
			resources.ApplyResources(this.optsectTwoHoriz, "optsectTwoHoriz");
			this.optsectTwoHoriz.Name = "optsectTwoHoriz";
			this.optsectTwoHoriz.TabStop = true;
			this.grpDetails.Controls.Add(sketchDynamic);
			resources.ApplyResources(this.grpDetails, "grpDetails");
			this.grpDetails.Name = "grpDetails";
			resources.ApplyResources(sketchDynamic, "sketchDynamic");
			sketchDynamic.BackColor = System.Drawing.Color.White;
			sketchDynamic.DecimalPlaces = 3;
			sketchDynamic.Name = "sketchDynamic";
			sketchDynamic.VirtualSize = new System.Drawing.Size(302, 172);
			sketchDynamic.WorldHeight = 1.0;
			sketchDynamic.WorldOrigin = null;
			sketchDynamic.WorldWidth = 1.0;
			this.Controls.Add(this.grpRafter);
			this.Controls.Add(this.grpDetails);
			resources.ApplyResources(this, "$this");
			this.Name = "RafterPage";
			((System.ComponentModel.ISupportInitialize)(this.grpRafter)).EndInit();
			this.grpRafter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSectionTwo)).EndInit();
			this.grpSectionTwo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numSectionLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSectionAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDetails)).EndInit();
			this.grpDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Redraws the preview from scratch. The outline polygon is added only when
		/// CreateRafterPoly returns true with points. After it comes at most one dimension for the
		/// head cut and one for section two, and the view is then zoomed to fit.
		/// </summary>
		private void UpdateDetailsPictures(RoofCrease rcr, RafterProperties rp)
		{
			this.sketchDynamic.ItemList.Clear();
			Poly2 poly = new Poly2();
			if (this.CreateRafterPoly(poly, 0.0, rcr, rp) && poly != null && poly.PointCount > 0)
			{
				SketchPolygon sketchPolygon = new SketchPolygon(this.sketchDynamic, poly);
				sketchPolygon.Filling.Image =  ResourceHelper.LoadBitmap("Sparren.bmp");
				sketchPolygon.LineProps.LineColor = Color.Black;
				sketchPolygon.Filling.FillColor = Color.Gold;
				sketchPolygon.Filling.BackColor = Color.Gold;
				sketchPolygon.LineProps.Width = 1f;
				this.sketchDynamic.AddPrimitive(sketchPolygon);
			}
			SketchMeasureAngle angleMeasure = null;
			SketchMeasureLength lengthMeasure = null;
			switch (rp.CutType1)
			{
			// The angle shown is the pitch in degrees minus 90, so a pitch of 30° gives -60°, the
			// direction square to the slope. It appears only when there is no section two.
			case eRafterCutType.RightAngled:
				if (rp.CutType2 == eRafterCutType.None)
				{
					double angle = Util.RadiansToDegrees(rcr.Pitch) - 90.0;
					angleMeasure = new SketchMeasureAngle(this.sketchDynamic, poly[0], Util.DegreesToRadians(angle));
					this.sketchDynamic.AddPrimitive(angleMeasure, this.sketchDynamic);
				}
				break;
			// Plumb and birdsmouth heads dimension the head line from poly[0] to poly[1].
			case eRafterCutType.Plumb:
				lengthMeasure = new SketchMeasureLength(this.sketchDynamic, new Line2(poly[0], poly[1]), 25);
				this.sketchDynamic.AddPrimitive(lengthMeasure, this.sketchDynamic);
				break;
			case eRafterCutType.Birdsmouth:
				lengthMeasure = new SketchMeasureLength(this.sketchDynamic, new Line2(poly[0], poly[1]), 25);
				this.sketchDynamic.AddPrimitive(lengthMeasure, this.sketchDynamic);
				break;
			case eRafterCutType.Vee:
				if (rp.CutType2 == eRafterCutType.None)
				{
					angleMeasure = new SketchMeasureAngle(this.sketchDynamic, poly[0], -rp.CutAngle1);
					this.sketchDynamic.AddPrimitive(angleMeasure, this.sketchDynamic);
				}
				break;
			}
			// Section two is dimensioned from poly[1] to poly[2], which needs at least three
			// points.
			switch (rp.CutType2)
			{
			case eRafterCutType.Birdsmouth:
				if (rp.CutType1 != eRafterCutType.Birdsmouth && poly.PointCount > 2)
				{
					lengthMeasure = new SketchMeasureLength(this.sketchDynamic, new Line2(poly[1], poly[2]), 25);
					this.sketchDynamic.AddPrimitive(lengthMeasure, this.sketchDynamic);
				}
				break;
			case eRafterCutType.Angled:
				if (poly.PointCount > 2)
				{
					lengthMeasure = new SketchMeasureLength(this.sketchDynamic, new Line2(poly[1], poly[2]), 25);
					this.sketchDynamic.AddPrimitive(lengthMeasure, this.sketchDynamic);
				}
				break;
			}
			this.sketchDynamic.ZoomAll(50.0);
		}

		/// <summary>
		/// Builds the rafter end in a 2D side view, with the top edge rising at the pitch from the
		/// origin. Points run from the eaves tip along the head cut, through any section two and
		/// purlin notch, to the ridge cut at the bottom and then the top. There are at most eight
		/// points. The method also resets crease.RafterRidgeType as a side effect.
		/// </summary>
		public bool CreateRafterPoly(Poly2 poly, double deltaOverhang, RoofCrease crease, RafterProperties props)
		{
			double originX = 0.0;
			double originY = 0.0;
			// A verge gets only a vertical segment at -Projection, from y 0.5 to 4.0, and returns
			// false, so no outline polygon is drawn for it.
			if (crease.IsVerge)
			{
				poly.Points.Add(new Vector2(originX - crease.Projection, 0.5));
				poly.Points.Add(new Vector2(originX - crease.Projection, 4.0));
				poly.Points[0].Tag = crease;
				return false;
			}
			double cosPitch = Util.Cos(crease.Pitch);
			double headAngle = 90.0;
			double sectionAngle = 0.0;
			// The head distance is never below 0.01; stored values up to 0.01 use 0.01.
			double headDistance = 0.01;
			if (crease.Rafter.HeadDistance > 0.01)
			{
				headDistance = crease.Rafter.HeadDistance;
			}
			// Head direction in degrees from the x axis: plumb is -90 (straight down), birdsmouth
			// is 0 (horizontal), and vee is the negated CutAngle1 of the crease's rafter. Any
			// other type keeps 90.
			switch (props.CutType1)
			{
			case eRafterCutType.RightAngled:
				headAngle = Util.RadiansToDegrees(crease.Pitch) - 90.0;
				break;
			case eRafterCutType.Plumb:
				headAngle = -90.0;
				break;
			case eRafterCutType.Birdsmouth:
				headAngle = 0.0;
				break;
			case eRafterCutType.Vee:
				headAngle = -Util.RadiansToDegrees(crease.Rafter.CutAngle1);
				break;
			}
			long count = 0L;
			Line2 topLine = new Line2();
			Line2 bottomLine = new Line2();
			Line2 headLine = new Line2();
			Line2 sectionLine = new Line2();
			Line2 ridgeLine = new Line2();
			Vector2[] points = new Vector2[8];
			topLine.p1.x = 0.0;
			topLine.p1.y = originY;
			topLine.p2.x = topLine.p1.x + 100.0 * Util.Cos(crease.Pitch);
			topLine.p2.y = topLine.p1.y + 100.0 * Util.Sin(crease.Pitch);
			bottomLine.p1.x = 0.0;
			// The bottom edge lies lower by the rafter's vertical thickness, Height / cos(pitch);
			// for example, a height of 0.2 at a 60° pitch gives 0.4.
			bottomLine.p1.y = originY - crease.Rafter.Height / cosPitch;
			bottomLine.p2.x = bottomLine.p1.x + 100.0 * Util.Cos(crease.Pitch);
			bottomLine.p2.y = bottomLine.p1.y + 100.0 * Util.Sin(crease.Pitch);
			Vector2 intersection = new Vector2();
			// The vertical line at x = -(Overhang + deltaOverhang) meets the top edge at
			// points[0], the eaves tip.
			double overhangX = originX - crease.Overhang - deltaOverhang;
			topLine.IntersectLine(new Line2(overhangX, 1.0, overhangX, 0.0), intersection);
			points[0] = new Vector2(intersection);
			count++;
			Vector2 headEnd = new Vector2();
			// The head end lies headDistance from the tip, in the headAngle direction.
			headEnd.x = points[0].x + headDistance * Util.Cos(Util.DegreesToRadians(headAngle));
			headEnd.y = points[0].y + headDistance * Util.Sin(Util.DegreesToRadians(headAngle));
			headLine = new Line2(new Vector2(points[0]), new Vector2(headEnd));
			TemplatePurlin purlin = crease.ParentSection.InferiorPurlin;
			int creaseIndex = crease.ParentSection.RoofCreases.IndexOf(crease);
			// The purlin notch is used only for the first crease of its section, only when the
			// purlin is located by plumb distance, and only when the rafter height exceeds
			// PlumbDis by more than 0.0001. In that case the bottom edge is shifted by that
			// offset.
			double purlinOffset = crease.Rafter.Height - purlin.PlumbDis;
			bool onPurlin = false;
			if (purlin.LocationType == ePurlinLocationType.PlumbDistance && purlinOffset > 0.0001 && creaseIndex == 0)
			{
				onPurlin = true;
			}
			if (onPurlin)
			{
				bottomLine = bottomLine.CreateParallel(-purlinOffset);
			}
			// The signed distance of the head end from the top edge, negated and divided by 100.
			// Section two is built only while Height exceeds it by more than 0.001.
			double headDepth = -topLine.GetDistanceTo(headEnd);
			headDepth /= 100.0;
			// With section two, the head end becomes a point and a unit line runs from it to the
			// bottom edge. sectionAngle stays in radians: 0 for birdsmouth, otherwise pitch minus
			// CutAngle2, so a 40° pitch with a 15° cut gives 25°. Without section two, the head
			// line itself meets the bottom edge.
			if (crease.Rafter.CutType2 != eRafterCutType.None && crease.Rafter.CutType1 != eRafterCutType.Birdsmouth && crease.Rafter.Height - headDepth > 0.001)
			{
				if (crease.Rafter.CutType2 == eRafterCutType.Birdsmouth)
				{
					sectionAngle = 0.0;
				}
				else
				{
					sectionAngle = Util.DegreesToRadians(Util.RadiansToDegrees(crease.Pitch) - Util.RadiansToDegrees(crease.Rafter.CutAngle2));
				}
				sectionLine = new Line2();
				sectionLine.p1.x = headLine.p2.x;
				sectionLine.p1.y = headLine.p2.y;
				sectionLine.p2.x = sectionLine.p1.x + 1.0 * Util.Cos(sectionAngle);
				sectionLine.p2.y = sectionLine.p1.y + 1.0 * Util.Sin(sectionAngle);
				points[count] = new Vector2(headLine.p2);
				count++;
				if (sectionLine.IntersectLine(bottomLine, intersection) != Line2.IntersectLineResult.NoIntersection)
				{
					points[count] = new Vector2(intersection);
					count++;
				}
			}
			else if (headLine.IntersectLine(bottomLine, intersection) != Line2.IntersectLineResult.NoIntersection)
			{
				points[count] = new Vector2(intersection);
				count++;
			}
			if (onPurlin)
			{
				// The purlin line starts at (GroundDist, SuppHeight) and runs square to the slope
				// for the rafter's height.
				Line2 purlinLine = new Line2();
				purlinLine.p1.x = purlin.GroundDist;
				purlinLine.p1.y = purlin.SuppHeight;
				purlinLine.p2.x = purlinLine.p1.x - crease.Rafter.Height * Util.Sin(crease.Pitch);
				purlinLine.p2.y = purlinLine.p1.y + crease.Rafter.Height * Util.Cos(crease.Pitch);
				if (bottomLine.IntersectLine(purlinLine, intersection) != Line2.IntersectLineResult.NoIntersection)
				{
					// If the section-two end already reaches the notch (within 0.001), the bottom
					// edge is restored, the last point is recomputed on it, and the notch is
					// dropped.
					if (sectionLine.Length > 1E-05 && points[count - 1L].x > intersection.x - 0.001)
					{
						bottomLine.CreateParallel(purlinOffset, bottomLine);
						if (sectionLine.IntersectLine(bottomLine, intersection) != Line2.IntersectLineResult.NoIntersection)
						{
							points[count - 1L] = new Vector2(intersection);
						}
						onPurlin = false;
					}
					if (onPurlin)
					{
						points[count] = new Vector2(intersection);
						count++;
					}
				}
				// Otherwise the notch adds a second point where the purlin line meets the restored
				// bottom edge.
				if (onPurlin)
				{
					bottomLine.CreateParallel(purlinOffset, bottomLine);
					if (bottomLine.IntersectLine(purlinLine, intersection) != Line2.IntersectLineResult.NoIntersection)
					{
						points[count] = new Vector2(intersection);
						count++;
					}
				}
			}
			crease.RafterRidgeType = eRafterRidgeType.None;
			// The ridge cut is a vertical line at x = 0.25 - RafterRidgeCutProjection. The
			// bottom-edge intersection comes before the top one, so the outline closes back toward
			// the top edge.
			double ridgeX = originX + 0.25 - crease.RafterRidgeCutProjection;
			ridgeLine = new Line2(ridgeX, 0.0, ridgeX, 100.0);
			if (bottomLine.IntersectLine(ridgeLine, intersection) != Line2.IntersectLineResult.NoIntersection)
			{
				points[count] = new Vector2(intersection);
				count++;
			}
			if (topLine.IntersectLine(ridgeLine, intersection) != Line2.IntersectLineResult.NoIntersection)
			{
				points[count] = new Vector2(intersection);
				count++;
			}
			// Copies the collected points, then tags the first point with the crease and the
			// second with the rafter's Tag.
			poly.Points.Clear();
			for (long i = 0L; i < count; i++)
			{
				poly.Points.Add(new Vector2(points[i].x, points[i].y));
			}
			poly.Points[0].Tag = crease;
			poly.Points[1].Tag = crease.Rafter.Tag;
			return true;
		}

		/// <summary>
		/// Builds the controls of a page that was created pre-initialized.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			this.InitializeComponent();
		}
	}
}
