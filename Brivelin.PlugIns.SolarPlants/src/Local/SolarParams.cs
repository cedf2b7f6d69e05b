/*
 * A WinForms user control for editing the four levels and four boundaries of a
 * SolarReimbursementData object. It hands itself out through ISolarParamsControl. OnInitDialog
 * keeps the data and copies its values into the editors. After that, a change in any editor copies
 * all eight editor values back into the kept data. A re-entry flag stops the editor events that
 * fire during a data-to-editor copy from writing back at the same time. SolarReimbursementChanged
 * is raised after each copy, in either direction, that finishes without an exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Controls;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.SolarPlants.Local
{
	public class SolarParams : UserControl, ISolarParamsControl
	{
		#region Members

		/// <summary>
		/// Set while UpdateDialogData runs, so ValueChanged events caused by its own assignments
		/// re-enter and get Invalid instead of copying values back.
		/// </summary>
		private bool _isInUpdateDialogData = false;
		/// <summary>
		/// The data that Control_ValueChanged writes into; null until OnInitDialog or
		/// UpdateDialogData receives non-null data.
		/// </summary>
		private SolarReimbursementData _solarReimbursementData = null;

		#endregion // Members

		#region Designer members

		private IContainer components = null;
		private NumericEditor numBoundary2;
		private NumericEditor numBoundary1;
		private NumericEditor numBoundary3;
		private Label lblLevel2;
		private Label lblLevel3;
		private Label lblLevel1;
		private NumericEditor numLevel1;
		private NumericEditor numLevel2;
		private NumericEditor numLevel3;
		private Label lblLevel4;
		private NumericEditor numBoundary4;
		private NumericEditor numLevel4;

		#endregion // Designer members

		#region Constructor

		public SolarParams()
		{
			InitializeComponent();
		}

		#endregion // Constructor

		#region Properties

		public Control TheControl
		{
			get { return this; }
		}

		#endregion // Properties

		#region Events

		[Description("Occurs on any changes inside the params control that have an impact on the solar reimbursement.")]
		public event EventHandler SolarReimbursementChanged;

		#endregion // Events

		#region Public methods

		public void OnInitDialog(SolarReimbursementData solarReimbursementData)
		{
			// Null data is ignored and keeps any earlier binding.
			if (solarReimbursementData == null)
			{
				return;
			}
			_solarReimbursementData = solarReimbursementData;
			UpdateDialogData(false, _solarReimbursementData);
		}

		/// <summary>
		/// true copies editors into data and returns Valid; false copies data into editors and
		/// returns NoDisplayUpdate. Both need Levels and Boundaries to hold at least four entries.
		/// If an exception occurs, it is logged and Ok is returned.
		/// </summary>
		public Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData, SolarReimbursementData solarReimbursementData)
		{
			if (_isInUpdateDialogData == true)
			{
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.Invalid;
			}
			if (solarReimbursementData == null)
			{
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.NoData;
			}
			Brivelin.CyGUI.Base.UpdateDialogDataResult result = Brivelin.CyGUI.Base.UpdateDialogDataResult.Ok;
			_isInUpdateDialogData = true;
			_solarReimbursementData = solarReimbursementData;
			try
			{
				if (updateDialogData == true)
				{
					solarReimbursementData.Levels[0] = numLevel1.Value;
					solarReimbursementData.Levels[1] = numLevel2.Value;
					solarReimbursementData.Levels[2] = numLevel3.Value;
					solarReimbursementData.Levels[3] = numLevel4.Value;
					// The editor shows 1000 times the stored boundary, so an editor value of
					// 10000.0 is stored as 10.0, the same scale ComputeReimbursementPerYear gets
					// by dividing peak power by 1000.
					solarReimbursementData.Boundaries[0] = numBoundary1.Value / 1000.0;
					solarReimbursementData.Boundaries[1] = numBoundary2.Value / 1000.0;
					solarReimbursementData.Boundaries[2] = numBoundary3.Value / 1000.0;
					solarReimbursementData.Boundaries[3] = numBoundary4.Value / 1000.0;
					result = Brivelin.CyGUI.Base.UpdateDialogDataResult.Valid;
				}
				else
				{
					numLevel1.Value = solarReimbursementData.Levels[0];
					numLevel2.Value = solarReimbursementData.Levels[1];
					numLevel3.Value = solarReimbursementData.Levels[2];
					numLevel4.Value = solarReimbursementData.Levels[3];
					numBoundary1.Value = solarReimbursementData.Boundaries[0] * 1000.0;
					numBoundary2.Value = solarReimbursementData.Boundaries[1] * 1000.0;
					numBoundary3.Value = solarReimbursementData.Boundaries[2] * 1000.0;
					numBoundary4.Value = solarReimbursementData.Boundaries[3] * 1000.0;
					result = Brivelin.CyGUI.Base.UpdateDialogDataResult.NoDisplayUpdate;
				}
				if (SolarReimbursementChanged != null)
				{
					// Raised with a null sender and null arguments.
					SolarReimbursementChanged(null, null);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally { _isInUpdateDialogData = false; }
			return result;
		}

		#endregion // Public methods

		#region Event handler
		/// <summary>
		/// Any one editor changing writes all eight values. Before any data is bound, the call
		/// returns NoData and changes nothing.
		/// </summary>
		private void Control_ValueChanged(object sender, EventArgs e)
		{
			UpdateDialogData(true, _solarReimbursementData);
		}
		#endregion // Event handler

		#region Protected methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion // Protected methods

		#region Component Designer generated code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SolarParams));
			this.numBoundary2 = new NumericEditor();
			this.numBoundary1 = new NumericEditor();
			this.numBoundary3 = new NumericEditor();
			this.lblLevel2 = new Label();
			this.lblLevel3 = new Label();
			this.lblLevel1 = new Label();
			this.numLevel1 = new NumericEditor();
			this.numLevel2 = new NumericEditor();
			this.numLevel3 = new NumericEditor();
			this.lblLevel4 = new Label();
			this.numBoundary4 = new NumericEditor();
			this.numLevel4 = new NumericEditor();
			((ISupportInitialize)(this.numBoundary2)).BeginInit();
			((ISupportInitialize)(this.numBoundary1)).BeginInit();
			((ISupportInitialize)(this.numBoundary3)).BeginInit();
			((ISupportInitialize)(this.numLevel1)).BeginInit();
			((ISupportInitialize)(this.numLevel2)).BeginInit();
			((ISupportInitialize)(this.numLevel3)).BeginInit();
			((ISupportInitialize)(this.numBoundary4)).BeginInit();
			((ISupportInitialize)(this.numLevel4)).BeginInit();
			this.SuspendLayout();
			// 
			// numBoundary2
			// 
			this.numBoundary2.BackColor = System.Drawing.Color.Transparent;
			this.numBoundary2.DecimalPlaces = 1;
			resources.ApplyResources(this.numBoundary2, "numBoundary2");
			this.numBoundary2.MaxValue = 10000000.0;
			this.numBoundary2.Name = "numBoundary2";
			this.numBoundary2.Value = 40000.0;
			this.numBoundary2.ValueType = NumericValueType.Power;
			this.numBoundary2.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// numBoundary1
			// 
			this.numBoundary1.BackColor = System.Drawing.Color.Transparent;
			this.numBoundary1.DecimalPlaces = 1;
			resources.ApplyResources(this.numBoundary1, "numBoundary1");
			this.numBoundary1.MaxValue = 10000000.0;
			this.numBoundary1.Name = "numBoundary1";
			this.numBoundary1.Value = 10000.0;
			this.numBoundary1.ValueType = NumericValueType.Power;
			this.numBoundary1.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// numBoundary3
			// 
			this.numBoundary3.BackColor = System.Drawing.Color.Transparent;
			this.numBoundary3.DecimalPlaces = 1;
			resources.ApplyResources(this.numBoundary3, "numBoundary3");
			this.numBoundary3.MaxValue = 10000000.0;
			this.numBoundary3.Name = "numBoundary3";
			this.numBoundary3.Value = 1000000.0;
			this.numBoundary3.ValueType = NumericValueType.Power;
			this.numBoundary3.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// lblLevel2
			// 
			resources.ApplyResources(this.lblLevel2, "lblLevel2");
			this.lblLevel2.Name = "lblLevel2";
			// 
			// lblLevel3
			// 
			resources.ApplyResources(this.lblLevel3, "lblLevel3");
			this.lblLevel3.Name = "lblLevel3";
			// 
			// lblLevel1
			// 
			resources.ApplyResources(this.lblLevel1, "lblLevel1");
			this.lblLevel1.Name = "lblLevel1";
			// 
			// numLevel1
			// 
			this.numLevel1.BackColor = System.Drawing.Color.Transparent;
			this.numLevel1.DecimalPlaces = 4;
			resources.ApplyResources(this.numLevel1, "numLevel1");
			this.numLevel1.Name = "numLevel1";
			this.numLevel1.Value = 0.127;
			this.numLevel1.ValueType = NumericValueType.CurrencyPerEnergy;
			this.numLevel1.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// numLevel2
			// 
			this.numLevel2.BackColor = System.Drawing.Color.Transparent;
			this.numLevel2.DecimalPlaces = 4;
			resources.ApplyResources(this.numLevel2, "numLevel2");
			this.numLevel2.Name = "numLevel2";
			this.numLevel2.Value = 0.1236;
			this.numLevel2.ValueType = NumericValueType.CurrencyPerEnergy;
			this.numLevel2.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// numLevel3
			// 
			this.numLevel3.BackColor = System.Drawing.Color.Transparent;
			this.numLevel3.DecimalPlaces = 4;
			resources.ApplyResources(this.numLevel3, "numLevel3");
			this.numLevel3.Name = "numLevel3";
			this.numLevel3.Value = 0.1109;
			this.numLevel3.ValueType = NumericValueType.CurrencyPerEnergy;
			this.numLevel3.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// lblLevel4
			// 
			resources.ApplyResources(this.lblLevel4, "lblLevel4");
			this.lblLevel4.Name = "lblLevel4";
			// 
			// numBoundary4
			// 
			this.numBoundary4.BackColor = System.Drawing.Color.Transparent;
			this.numBoundary4.DecimalPlaces = 1;
			resources.ApplyResources(this.numBoundary4, "numBoundary4");
			this.numBoundary4.MaxValue = 10000000.0;
			this.numBoundary4.Name = "numBoundary4";
			this.numBoundary4.Value = 10000000.0;
			this.numBoundary4.ValueType = NumericValueType.Power;
			this.numBoundary4.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// numLevel4
			// 
			this.numLevel4.BackColor = System.Drawing.Color.Transparent;
			this.numLevel4.DecimalPlaces = 4;
			resources.ApplyResources(this.numLevel4, "numLevel4");
			this.numLevel4.Name = "numLevel4";
			this.numLevel4.Value = 0.0891;
			this.numLevel4.ValueType = NumericValueType.CurrencyPerEnergy;
			this.numLevel4.ValueChanged += new EventHandler(this.Control_ValueChanged);
			// 
			// SolarParams
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.numLevel4);
			this.Controls.Add(this.numBoundary4);
			this.Controls.Add(this.lblLevel4);
			this.Controls.Add(this.numLevel3);
			this.Controls.Add(this.numLevel2);
			this.Controls.Add(this.numLevel1);
			this.Controls.Add(this.numBoundary2);
			this.Controls.Add(this.numBoundary1);
			this.Controls.Add(this.numBoundary3);
			this.Controls.Add(this.lblLevel2);
			this.Controls.Add(this.lblLevel3);
			this.Controls.Add(this.lblLevel1);
			this.Name = "SolarParams";
			((ISupportInitialize)(this.numBoundary2)).EndInit();
			((ISupportInitialize)(this.numBoundary1)).EndInit();
			((ISupportInitialize)(this.numBoundary3)).EndInit();
			((ISupportInitialize)(this.numLevel1)).EndInit();
			((ISupportInitialize)(this.numLevel2)).EndInit();
			((ISupportInitialize)(this.numLevel3)).EndInit();
			((ISupportInitialize)(this.numBoundary4)).EndInit();
			((ISupportInitialize)(this.numLevel4)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion // Component Designer generated code
	}
}
