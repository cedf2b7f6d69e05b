/*
 * Shows the computed plant sections of a SolarResultProperties object read-only. A dropdown lists
 * the sections, and two group boxes display the selected section's geometry, power and yield
 * values. OnInitDialogPage fills the dropdown and selects the first entry, UpdateDialogData copies
 * the selected section into the editors, and a selection change raises DataChanged on the
 * properties. The updatingDialogData flag blocks reentry while the page changes its own controls,
 * and controls are built either in the constructor or, for a preinitialized page, in
 * PostInitialize.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.SolarPlants.Resources;
using Brivelin.CyUtil;

#endregion

namespace Brivelin.PlugIns.SolarPlants
{
   public partial class SolarResultPlantPage : CyUserDialogPage
   {
      #region Constructors

      /// <summary>
      /// Creates a new instance of 'SolarResultPlantPage'
      /// </summary>
      public SolarResultPlantPage()
         : this(false)
      {
      }

      /// <summary>
      /// Creates a new instance of 'SolarResultPlantPage'
      /// </summary>
      /// <param name="preInitialize">Set true to indicate that the page is preinitialized</param>
      /// <remarks>If the parameter 'preInitialize' is true the page will automatically
      /// create a temporary buffer for the actual size and text of the page.</remarks>
      public SolarResultPlantPage(bool preInitialize)
      {
         if (preInitialize)
         {
            // A preinitialized page reads only its size and title from resources now and leaves
            // building its controls to PostInitialize.
            this.preInitialized = true;
            System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(SolarResultPlantPage));
            try
            {
               this.preInitSize = (System.Drawing.Size)resourceManager.GetObject("$this.Size");
               this.preInitText = resourceManager.GetString("$this.Text");
            }
            catch (System.Exception)
            {
               // Lookup failures, including a missing size that fails the unboxing cast, reach the
               // caller unchanged.
               throw;
            }
         }
         else
         {
            this.InitializeControls();
         }
      }

      #endregion

      #region Dispose

      /// <summary>
      /// Clean up any resources being used
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (this.components != null))
         {
            this.components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      #region Page events

      /// <summary>
      /// Called during the initialization of the page. 
      /// </summary>
      /// <remarks>Use this function to update the control values.</remarks>
      protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
      {
         SolarResultProperties props = this.Data as SolarResultProperties;
         if (props == null)
         {
            return;
         }
         // Setting SelectedIndex below fires SelectedIndexChanged; with the flag set, that handler
         // and UpdateDialogData return early instead of acting in the middle of the fill.
         this.updatingDialogData = true;
         try
         {
            for (int i = 0; i < props.PlantSections.Count; i++)
            {
               // Each entry is labelled with a 1-based number and the total count through the
               // format resource, such as section 1 of 3.
               this.cboPlantSection.Items.Add(string.Format(Strings.strPlantSectionFormat, i + 1, props.PlantSections.Count));
            }
            if (this.cboPlantSection.Items.Count > 0)
            {
               this.cboPlantSection.SelectedIndex = 0;
            }
         }
         finally
         {
            this.updatingDialogData = false;
         }
         base.OnInitDialogPage(sender, e);
      }

      /// <summary>
      /// Uses to update the dialog data or the controls on the page
      /// </summary>
      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         // A call that arrives while this page is changing its own controls reports NoData and
         // touches nothing.
         if (this.updatingDialogData)
         {
            return UpdateDialogDataResult.NoData;
         }
         SolarResultProperties props = this.Data as SolarResultProperties;
         if (props == null)
         {
            return UpdateDialogDataResult.Failed;
         }
         UpdateDialogDataResult result = UpdateDialogDataResult.Succeeded;
         this.updatingDialogData = true;
         try
         {
            if (updateDialogData)
            {
               // Only filling the editors from the data is implemented; a true argument changes
               // nothing and reports NotSupported.
               result = UpdateDialogDataResult.NotSupported;
            }
            else
            {
               PlantSection section = null;
               // With no selection, or an index past the list, the editors keep their previous
               // values and the result is still Updated.
               if (this.cboPlantSection.SelectedIndex >= 0 &&
                  this.cboPlantSection.SelectedIndex < props.PlantSections.Count)
               {
                  section = props.PlantSections[this.cboPlantSection.SelectedIndex];
               }
               if (section != null)
               {
                  this.numSlope.Value = section.Slope;
                  this.numAzimuth.Value = section.Azimuth;
                  this.numEffectivity.Value = section.Effectivity;
                  this.numSystemLosses.Value = section.SystemLosses;
                  this.numEffectiveYield.Value = section.EffectiveYield;
                  this.numWidth.Value = section.Width;
                  this.numHeight.Value = section.Height;
                  // Derived displays: 1.0 × 1.65 m gives 1.65 m², and 250 W × 12 modules gives a
                  // section power of 3000 W.
                  this.numArea.Value = section.Width * section.Height;
                  this.numPeakPower.Value = section.PeakPower;
                  this.numNumberOfModules.Value = section.NumberOfModules;
                  this.numSectionPower.Value = section.PeakPower * section.NumberOfModules;
               }
               result = UpdateDialogDataResult.Updated;
            }
         }
         catch (Exception e)
         {
            // The exception is logged and swallowed; the returned result is then whatever was last
            // assigned, Succeeded if the failure came before the update finished.
            Logging.Log(this, e);
         }
         finally
         {
            this.updatingDialogData = false;
         }
         return result;
      }

      #endregion 

      #region Initialize controls
      //--- called to initialize all controls on the page ---
      private void InitializeControls()
      {
         this.InitializeComponent();

         // Attached in InitializeControls so the handler is present on both construction paths.
         this.cboPlantSection.SelectedIndexChanged += cboPlantSection_SelectedIndexChanged;
      }

      private void cboPlantSection_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Skips the selection made by OnInitDialogPage and any cleared selection.
         if (this.updatingDialogData || this.cboPlantSection.SelectedIndex < 0)
         {
            return;
         }
         SolarResultProperties properties = this.Data as SolarResultProperties;
         if (properties == null)
         {
            return;
         }
         // The selection change is passed on as DataChanged on the shared properties object; the
         // editors are not updated here.
         properties.InvokeEvent(DialogDataEventType.DataChanged, null, EventArgs.Empty);
      }

      /// <summary>
      /// Called after the page was initialized
      /// </summary>
      public override void PostInitialize()
      {
         base.PostInitialize();
         this.InitializeControls();
      }
      #endregion

    }
}
