/*
 * Shows the computed results of a solar area (module count, stand count, summed horizontal profile
 * length and parts list total) and lets the user edit three prices. OnInitDialogPage finds the
 * area behind the page data and clones its parts-list properties, so price edits stay private to
 * the page. Each time the page is activated, a scratch copy of the area is built with the current
 * values from the sibling pages, its grid and tree are rebuilt, and the read-only fields are
 * recalculated from it. UpdateDialogData moves prices between the controls and the clone, then
 * recalculates. Only an OK finish copies the clone back into the area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PlugIns.SolarPlants.PartsList;

namespace Brivelin.PlugIns.SolarPlants.Flat
{
	public class SolarAreaResultsPage : CyGUI.Base.CyUserDialogPage
	{
		/// <summary>
		/// Scratch copy of m_SolarArea that carries the sibling pages' current values; results are
		/// read only from it. It stays null until RecalcResultArea gets past its guards, and until
		/// then RecalcAutoArrangeResults does nothing.
		/// </summary>
		private BaseSolarArea m_ResultArea;
		/// <summary>
		/// Area being edited, taken from the page data's Parent; OnFinishedDialogPage copies the
		/// price clone back into it.
		/// </summary>
		private BaseSolarArea m_SolarArea;
		/// <summary>
		/// Private clone of the area's parts-list properties; it holds the prices typed on this
		/// page and the parts list generated for the result area.
		/// </summary>
		private SolarPlantPartsListProperties m_PartsListProperties;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private Brivelin.CyGUI.Controls.NumericEditor numModulCount;
		private GroupBox groupBox;
		private Label lbModulCount;
		private Label label10;
		private CyGUI.Controls.NumericEditor numNbStands;
		private Label lbKit;
		private CyGUI.Controls.NumericEditor numStands;
		private Label lbValue;
		private CyGUI.Controls.NumericEditor numValue;
		private CyGUI.Controls.NumericEditor numRoofProfilesValue;
		private CyGUI.Controls.NumericEditor numStandValue;
		private Button defaultsBtn;
		private Label label1;
		private Label label2;
		private CyGUI.Controls.NumericEditor numFull;

		/// <summary>
		/// Constructor
		/// </summary>
		public SolarAreaResultsPage() : this(false)
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="preInitialize"></param>
		public SolarAreaResultsPage(bool preInitialize)
		{
			// Required for Windows Form Designer support
			if (preInitialize)
			{
				// The preinitialized path loads only size and caption from resources; the controls
				// are created later in PostInitialize.
				this.preInitialized = true;

				// Get the form's saved initialization properties
				var resources = new System.Resources.ResourceManager(typeof(SolarAreaResultsPage));
				this.preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
				this.preInitText = (resources.GetString("$this.Text"));
			}
			else
				InitializeControls();

		}

		/// <summary>
		/// Dispose Methode
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}

		protected override void OnInitDialogPage(object sender, CyGUI.Base.CyInitDialogEventArgs e)
		{
			// Any other data type makes the method return at once, leaving m_SolarArea and
			// m_PartsListProperties unset.
			SolarAreaProperties solarAreaProperties = this.Data as SolarAreaProperties;
			if (solarAreaProperties == null)
				return;

			m_SolarArea = solarAreaProperties.Parent as BaseSolarArea;
			if (m_SolarArea != null)
			{
				var partsListProperties = m_SolarArea.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
				if (partsListProperties != null)
				{
					// Cloned so edits do not touch the area before OK. If the area has no such
					// properties, the field stays null.
					m_PartsListProperties = (SolarPlantPartsListProperties)partsListProperties.Clone();
				}
			}
			base.OnInitDialogPage(sender, e);
		}

		public override void OnPageActivating(CyGUI.Base.CyDialogPageContainer sender, CyGUI.Base.CyPageSelectionEventArgs psea)
		{
			// Rebuilt on every activation so the counts reflect edits made on the other pages
			// since the last visit.
			RecalcResultArea();
            base.OnPageActivating(sender, psea);
        }

		protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against nested calls while an update is running; the finally block always
			// clears the flag.
			if (updatingDialogData)
				return CyGUI.Base.UpdateDialogDataResult.UpdateNotNecessary; // we're already in the process of updating the dialog data

			if (!(this.Data is SolarAreaProperties))
				return CyGUI.Base.UpdateDialogDataResult.Failed; // error: unexpected CyDialogData object type

			CyGUI.Base.UpdateDialogDataResult ret = CyGUI.Base.UpdateDialogDataResult.NothingChanged;
			updatingDialogData = true;

			try
			{
				// True copies the control values into the clone; false loads the clone's prices
				// into the controls.
				if (updateDialogData)
				{
					m_PartsListProperties.ModulePrice = numValue.Value;
					m_PartsListProperties.FlatRoofProfileRmPrice = numRoofProfilesValue.Value;
					m_PartsListProperties.StandPrice = numStandValue.Value;
					ret = CyGUI.Base.UpdateDialogDataResult.DialogDataUpdated;
				}
				else
				{
					numValue.Value = m_PartsListProperties.ModulePrice;
					numRoofProfilesValue.Value = m_PartsListProperties.FlatRoofProfileRmPrice;
					numStandValue.Value = m_PartsListProperties.StandPrice;
					ret = CyGUI.Base.UpdateDialogDataResult.UIItemsUpdated;
				}

				// Runs in both directions so the total in numFull reflects the prices just moved.
				RecalcAutoArrangeResults();
			}
			catch (Exception ex)
			{
				// The error is logged and swallowed; ret keeps the last value assigned before the
				// throw, NothingChanged if none was.
				CyUtil.Logging.Log((object)this, "UpdateDialogData", ex, CyUtil.LoggingType.Error);
			}
			finally
			{
				updatingDialogData = false;
			}

			return ret;
		}

		private void InitializeControls()
		{
			InitializeComponent();
		}

		void RecalcResultArea()
		{
			try
			{
				BasePropertiesCollList pageProperties = new BasePropertiesCollList();
				// Collects clones of the data of every other page in the container; this page's
				// own data is skipped.
				foreach (CyGUI.Base.CyPageNode pageNode in this.PageNode.DialogPageContainer.PageNodes)
				{
					if ((object)this != pageNode.DialogPage)
					{
						BaseProperties properties = pageNode.DialogPage.Data as BaseProperties;
						if (properties != null)
							pageProperties.Add(properties.Clone() as BaseProperties);
					}
				}

				// With no sibling data, the previous m_ResultArea, or null, is left as it is.
				if (this.m_SolarArea != null && pageProperties.Count > 0)
				{
					// A clone with children lets the grid be rebuilt and counted without changing
					// the edited area.
					this.m_ResultArea = (BaseSolarArea)this.m_SolarArea.CloneWithChildren(null, true, null, false);
					foreach (BaseProperties areaProperties in this.m_ResultArea.Properties)
					{
						foreach (BaseProperties pageProperty in pageProperties)
						{
							// Matching uses the exact runtime type, so a derived properties class
							// does not match its base.
							if (areaProperties.GetType() == pageProperty.GetType())
								areaProperties.CopyValuesFrom(pageProperty);
						}
					}

					// Grid first, then tree, so the mounting info read next matches the copied
					// values.
					this.m_ResultArea.Props.Grid.RebuildForArea(this.m_ResultArea);
					this.m_ResultArea.RebuildTree(null, null);
					RecalcAutoArrangeResults();
				}
			}
			catch
			{
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.numModulCount = new Brivelin.CyGUI.Controls.NumericEditor(this.components);
            this.lbModulCount = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.numFull = new Brivelin.CyGUI.Controls.NumericEditor(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.defaultsBtn = new System.Windows.Forms.Button();
            this.lbKit = new System.Windows.Forms.Label();
            this.numValue = new Brivelin.CyGUI.Controls.NumericEditor(this.components);
            this.lbValue = new System.Windows.Forms.Label();
            this.numNbStands = new Brivelin.CyGUI.Controls.NumericEditor(this.components);
            this.numRoofProfilesValue = new Brivelin.CyGUI.Controls.NumericEditor(this.components);
            this.numStandValue = new Brivelin.CyGUI.Controls.NumericEditor(this.components);
            this.numStands = new Brivelin.CyGUI.Controls.NumericEditor(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numModulCount)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNbStands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRoofProfilesValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStandValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStands)).BeginInit();
            this.SuspendLayout();
            // 
            // numModulCount
            // 
            this.numModulCount.BackColor = System.Drawing.Color.Transparent;
            this.numModulCount.DecimalPlaces = 0;
            this.numModulCount.Location = new System.Drawing.Point(106, 17);
            this.numModulCount.MaxValue = 4.29497E+09D;
            this.numModulCount.MinValue = 0D;
            this.numModulCount.Name = "numModulCount";
            this.numModulCount.ReadOnly = true;
            this.numModulCount.Size = new System.Drawing.Size(150, 21);
            this.numModulCount.TabIndex = 3;
            this.numModulCount.ValueType = Brivelin.CyGUI.Controls.NumericValueType.INTEGER;
            // 
            // lbModulCount
            // 
            this.lbModulCount.Location = new System.Drawing.Point(8, 17);
            this.lbModulCount.Name = "lbModulCount";
            this.lbModulCount.Size = new System.Drawing.Size(88, 17);
            this.lbModulCount.TabIndex = 4;
            this.lbModulCount.Text = "OurKitCount";
            this.lbModulCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 73);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 17);
            this.label10.TabIndex = 5;
            this.label10.Text = "m+1";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.numFull);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Controls.Add(this.defaultsBtn);
            this.groupBox.Controls.Add(this.lbKit);
            this.groupBox.Controls.Add(this.numValue);
            this.groupBox.Controls.Add(this.lbValue);
            this.groupBox.Controls.Add(this.numNbStands);
            this.groupBox.Controls.Add(this.numRoofProfilesValue);
            this.groupBox.Controls.Add(this.numStandValue);
            this.groupBox.Controls.Add(this.numStands);
            this.groupBox.Controls.Add(this.label10);
            this.groupBox.Controls.Add(this.lbModulCount);
            this.groupBox.Controls.Add(this.numModulCount);
            this.groupBox.Location = new System.Drawing.Point(12, 16);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(264, 215);
            this.groupBox.TabIndex = 6;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "OurGroupCommon";
            // 
            // numFull
            // 
            this.numFull.BackColor = System.Drawing.Color.Transparent;
            this.numFull.DecimalPlaces = 0;
            this.numFull.Location = new System.Drawing.Point(106, 156);
            this.numFull.MaxValue = 10000D;
            this.numFull.MinValue = -10000D;
            this.numFull.Name = "numFull";
            this.numFull.ReadOnly = true;
            this.numFull.Size = new System.Drawing.Size(150, 21);
            this.numFull.TabIndex = 31;
            this.numFull.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FLOAT;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 156);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 17);
            this.label1.TabIndex = 30;
            this.label1.Text = "Vollverfüllt";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // defaultsBtn
            // 
            this.defaultsBtn.Location = new System.Drawing.Point(96, 180);
            this.defaultsBtn.Name = "defaultsBtn";
            this.defaultsBtn.Size = new System.Drawing.Size(156, 23);
            this.defaultsBtn.TabIndex = 7;
            this.defaultsBtn.Text = "OurSetToDefaultValues";
            this.defaultsBtn.Click += new System.EventHandler(this.defaultsBtn_Click);
            // 
            // lbKit
            // 
            this.lbKit.Location = new System.Drawing.Point(8, 53);
            this.lbKit.Name = "lbKit";
            this.lbKit.Size = new System.Drawing.Size(88, 17);
            this.lbKit.TabIndex = 10;
            this.lbKit.Text = "GestellVal";
            this.lbKit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numValue
            // 
            this.numValue.BackColor = System.Drawing.Color.Transparent;
            this.numValue.DecimalPlaces = 3;
            this.numValue.Location = new System.Drawing.Point(106, 93);
            this.numValue.MaxValue = 10000D;
            this.numValue.MinValue = -10000D;
            this.numValue.Name = "numValue";
            this.numValue.Size = new System.Drawing.Size(150, 21);
            this.numValue.TabIndex = 27;
            this.numValue.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FLOAT;
            // 
            // lbValue
            // 
            this.lbValue.Location = new System.Drawing.Point(8, 93);
            this.lbValue.Name = "lbValue";
            this.lbValue.Size = new System.Drawing.Size(88, 17);
            this.lbValue.TabIndex = 26;
            this.lbValue.Text = "moduleVal";
            this.lbValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numNbStands
            // 
            this.numNbStands.BackColor = System.Drawing.Color.Transparent;
            this.numNbStands.DecimalPlaces = 0;
            this.numNbStands.Location = new System.Drawing.Point(106, 37);
            this.numNbStands.MaxValue = 4.29497E+09D;
            this.numNbStands.MinValue = 0D;
            this.numNbStands.Name = "numNbStands";
            this.numNbStands.ReadOnly = true;
            this.numNbStands.Size = new System.Drawing.Size(150, 21);
            this.numNbStands.TabIndex = 14;
            this.numNbStands.ValueType = Brivelin.CyGUI.Controls.NumericValueType.INTEGER;
            // 
            // numRoofProfilesValue
            // 
            this.numRoofProfilesValue.BackColor = System.Drawing.Color.Transparent;
            this.numRoofProfilesValue.DecimalPlaces = 3;
            this.numRoofProfilesValue.Location = new System.Drawing.Point(106, 113);
            this.numRoofProfilesValue.MaxValue = 10000D;
            this.numRoofProfilesValue.MinValue = -10000D;
            this.numRoofProfilesValue.Name = "numRoofProfilesValue";
            this.numRoofProfilesValue.Size = new System.Drawing.Size(150, 21);
            this.numRoofProfilesValue.TabIndex = 29;
            this.numRoofProfilesValue.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FLOAT;
            // 
            // numStandValue
            // 
            this.numStandValue.BackColor = System.Drawing.Color.Transparent;
            this.numStandValue.DecimalPlaces = 3;
            this.numStandValue.Location = new System.Drawing.Point(106, 133);
            this.numStandValue.MaxValue = 10000D;
            this.numStandValue.MinValue = -10000D;
            this.numStandValue.Name = "numStandValue";
            this.numStandValue.Size = new System.Drawing.Size(150, 21);
            this.numStandValue.TabIndex = 32;
            this.numStandValue.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FLOAT;
            // 
            // numStands
            // 
            this.numStands.BackColor = System.Drawing.Color.Transparent;
            this.numStands.DecimalPlaces = 3;
            this.numStands.Location = new System.Drawing.Point(106, 53);
            this.numStands.MaxValue = 10000D;
            this.numStands.MinValue = -10000D;
            this.numStands.Name = "numStands";
            this.numStands.Size = new System.Drawing.Size(150, 21);
            this.numStands.TabIndex = 11;
            this.numStands.ValueType = Brivelin.CyGUI.Controls.NumericValueType.FLOAT;
            // 
            // SolarAreaResultsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Name = "SolarAreaResultsPage";
            this.Size = new System.Drawing.Size(288, 236);
            ((System.ComponentModel.ISupportInitialize)(this.numModulCount)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNbStands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRoofProfilesValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStandValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStands)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Fills the read-only fields from the result area's mounting info, regenerates the parts
        /// list into m_PartsListProperties and shows its Sum. It does nothing while m_ResultArea is
        /// null.
        /// </summary>
        void RecalcAutoArrangeResults()
        {
			if (this.m_ResultArea != null)
			{
				var results = this.m_ResultArea.Props.Grid.IMountingInfo;
				double totalLinearLengths = 0;
				// Sums the horizontal profile axis lengths; for example, axes of 4.2 and 3.8 give
				// 8.0, which numStands shows.
				foreach (double length in results.GetProfileAxisLengths(eProfileMountingType.horizontal))
					totalLinearLengths += length;

				numModulCount.Value = results.ModuleCntCommon;
				numNbStands.Value = results.StandsCnt;
				numStands.Value = totalLinearLengths;

				// The list is generated into the same object that holds this page's prices, and
				// its Sum is read right after.
				PartsListCreator.GenerateList(this.m_ResultArea, this.m_PartsListProperties);

				numFull.Value = (double)this.m_PartsListProperties.PartsList.Sum;
			}
        }

        public override void PostInitialize()
        {
            base.PostInitialize();

            // Creates the controls after base post-initialization; the preInitialize constructor
            // path leaves this step out.
            InitializeControls();
        }

        void defaultsBtn_Click(object sender, EventArgs e)
        {
            var defaultsArgs = new CyGUI.Base.CyDialogDefaultsEventArgs();
            // Stores the values currently held in the clone as defaults in the Properties category
            // named after the clone.
            defaultsArgs.ConfigCategory = CyUtil.GlobalConfig.Categories[CyUtil.GlobalConfig.GetCategoryName(CyUtil.Configuration.CyConfigCategoryType.Properties, this.m_PartsListProperties), true];
            this.m_PartsListProperties.WriteDefaults(defaultsArgs);
        }

        protected override void OnDialogPageChanged(object sender, EventArgs e)
        {
			base.OnDialogPageChanged(sender, e);
        }

        protected override void OnFinishedDialogPage(object sender, CyGUI.Base.CyFinishDialogEventArgs e)
        {
            base.OnFinishedDialogPage(sender, e);
            // Only OK commits; any other result drops the clone with its edited prices.
            if (e.Result == DialogResult.OK)
            {
				// The area's properties object is looked up again and updated in place with the
				// clone's values.
				var partsListProperties = this.m_SolarArea.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
				if (partsListProperties != null)
					partsListProperties.CopyValuesFrom(this.m_PartsListProperties);
            }
        }
    }
}
