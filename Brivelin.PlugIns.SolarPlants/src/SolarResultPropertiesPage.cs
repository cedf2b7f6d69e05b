/*
 * The page displays computed solar plant results from a SolarResultProperties data object and lets
 * the user edit two inputs: the own consumption share and the actual price of power.
 * UpdateDialogData copies values in either direction depending on its flag, and then refreshes the
 * read-only result editors and derives two further figures from the editor values. A flag blocks
 * nested updates. The widget check box mirrors a tool checked state in the main window and shows
 * or hides the solar widget to match.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Views;
using Brivelin.CyCore.Data;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants
{
	/// <summary>
	/// <para type="description">
	/// The <c>SolarResultPropertiesPage</c> can be used to display (and edit) <see cref="SolarResultProperties"/>
	/// information.
	/// </para>
	/// </summary>

	/// <include file='doc/Global.xml' path="doc/Class[@name='SolarResultPropertiesPage']/*" />
	public partial class SolarResultPropertiesPage : CyUserDialogPage
	{
		#region [Construction/Destruction]

		public SolarResultPropertiesPage(): base(true)
		{
		}
		#endregion [Construction/Destruction]

		/// <include file='doc/Global.xml' path="doc/Method[@name='Dispose[bool]']/*" />
		protected override void Dispose(bool disposing)
		{
			// Dispose of any component objects we own.
			if (disposing)
			{
				components?.Dispose();
			}

			base.Dispose(disposing);
		}

	    #region [Protected methods]

		/// <summary>
		/// When updateDialogData is true, the two editable values are written into the properties.
		/// Otherwise the page is loaded from the properties and the check box is synced with the
		/// tool state. In both cases the derived fields are recomputed. Exceptions are logged, and
		/// whatever result was set before the failure is returned.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Returns Unchanged while another update is still running, so a nested call does
			// nothing.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.Unchanged;
			}

			SolarResultProperties properties = Data as SolarResultProperties;
			if (properties == null)
			{
				return UpdateDialogDataResult.NoDataSource;
			}

			UpdateDialogDataResult result = UpdateDialogDataResult.Ok;
			updatingDialogData = true;
			
			try
			{
				// UpdateDialog
				if (updateDialogData)
				{
					properties.OwnConsumptionPercentage = numOwnConsumptionPercentage.Value;
					properties.ActualPriceOfPower = numActualPriceOfPower.Value;
					result = UpdateDialogDataResult.Changed;
				}
				// Update page
				else
				{
					if (Application.MDIParent.GetToolCheckedState(SolarPlants.SolarWidgetEntryKey)) {
						chkShowSolarWidget.Checked = true;
						SolarPlants.ShowSolarWidget(Application.ActiveDocument);
					} else {
						chkShowSolarWidget.Checked = false;
						SolarPlants.HideSolarWidget();
					}
					numOwnConsumptionPercentage.Value = properties.OwnConsumptionPercentage;
					numActualPriceOfPower.Value = properties.ActualPriceOfPower;
					result = UpdateDialogDataResult.Updated;
				}
				UpdateSolarResultProperties(properties);
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}
			finally
			{
				// Reset in finally so that an exception does not leave every later call returning
				// Unchanged.
				updatingDialogData = false;
			}
			return result;
		}
		
		private void InitializeControls()
		{
			InitializeComponent();
		}
		
		private void UpdateSolarResultProperties(SolarResultProperties properties)
		{
			if (properties != null)
			{
				numNumberOfModules.Value = properties.NumberOfModules;
				numModuleArea.Value = properties.ModuleArea;
				numSumPeakPower.Value = properties.SumPeakPower;
				numPeakPowerPerSquareMeter.Value = properties.PeakPowerPerSquareMeter;
				numEnergyPerSquareMeter.Value = properties.EnergyPerSquareMeter;
				numEnergyPerYear.Value = properties.EnergyPerYear;
				
				numReimbursementPerYear.Value = properties.ReimbursementPerYear;
				numReimbursementPerSquareMeter.Value = properties.ReimbursementPerSquareMeter;
				numReimbursementAverage.Value = properties.ReimbursementAverage;
				
				// Reads the editors rather than the properties, so it uses the values just loaded
				// or entered. For example, 0.30 × 4000 / 1000 × 0.2599 gives 0.31188.
				numSavedPriceOfPower.Value = numOwnConsumptionPercentage.Value * numEnergyPerYear.Value / 1000 * numActualPriceOfPower.Value;
				// The share not consumed earns reimbursement. For example, (1 − 0.30) × 500 gives
				// 350.
				numReimbursement.Value = (1 - numOwnConsumptionPercentage.Value) * numReimbursementPerYear.Value;
			}
		}
		
		/// <summary>
		/// The controls are created here rather than in the constructor, after the base
		/// post-initialization has run.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeControls();
		}
		
    	#endregion [Protected methods]

    	/// <summary>
    	/// Setting Checked inside UpdateDialogData also raises this handler, which writes the same
    	/// state back to the tool.
    	/// </summary>
    	void ChkShowSolarWidgetCheckedChanged(object sender, EventArgs e)
    	{
    		if (chkShowSolarWidget.Checked) {
    			Application.MDIParent.SetToolCheckedState(SolarPlants.SolarWidgetEntryKey, true);
    			SolarPlants.ShowSolarWidget(Application.ActiveDocument);
    		} else {
    			Application.MDIParent.SetToolCheckedState(SolarPlants.SolarWidgetEntryKey, false);
    			SolarPlants.HideSolarWidget();
    		}
    	}
	}
}
