/*
 * Dialog page for a module row's distance to the next row, and for whether all rows share that
 * distance. On init it takes the named row distances from a sibling page whose area uses a
 * GridFlex grid and lists them in the combo box. A named entry fixes the distance, while the
 * free-value entry enables the numeric editor. The updatingDialogData flag keeps the handlers from
 * acting while controls are being filled. A static RowDistanceChanged event is subscribed on init
 * and removed on finish, and it pushes distances changed elsewhere into this page.
 */
using System;
using System.Linq;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Forms;
using Brivelin.CyMath;
using Brivelin.CyUtil;

using Resources = Brivelin.PlugIns.SolarPlants.Resources;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;

namespace Brivelin.PlugIns.SolarPlants.Flat.Flex
{
    public partial class SolarModulRowPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SolarModulRowPropertiesPage"/> class.
		/// </summary>
		public SolarModulRowPropertiesPage()
			: this(false)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SolarModulRowPropertiesPage"/> class.
		/// </summary>
		/// <param name="preInitialize">if set to <c>true</c> [pre initialize].</param>
		public SolarModulRowPropertiesPage(bool preInitialize)
		{
			// With preInitialize only the size and caption are read from resources; the controls
			// are not created until PostInitialize calls InitializeComponent.
			if (preInitialize == true)
			{
				this.preInitialized = true;

				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarModulRowPropertiesPage));

				this.preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				this.preInitText = resources.GetString("$this.Text");
			}
			else
			{
				this.InitializeComponent();
			}
		}

		/// <summary>
		/// Called when [init dialog page].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Brivelin.CyGUI.Base.CyInitDialogEventArgs"/> instance containing the event data.</param>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// The event is static, so it holds a reference to this page until OnFinishedDialogPage
			// removes the handler; until then the page keeps reacting to distance changes.
			SolarModulRowProperties.RowDistanceChanged += new EventHandler(OnRowDistanceChanged);
			// The previous flag value is kept so that finally restores it rather than clearing it;
			// while it is true, UpdateDialogData and the change handlers return early as the combo
			// is filled.
			var bUpdating = this.updatingDialogData;

			try
			{
				this.updatingDialogData = true;
				SolarModulRowProperties modulRowProperties = this.Data as SolarModulRowProperties;

				if (modulRowProperties == null)
				{
					return;
				}

				// Scans the other pages of the same dialog for area properties with a GridFlex
				// grid; the first match supplies the named distances and ends the scan.
				foreach (CyPageNode pageNode in this.PageNode.DialogPageContainer.PageNodes)
				{
					if (this != pageNode.DialogPage)
					{
						SolarAreaProperties areaProperties = pageNode.DialogPage.Data as SolarAreaProperties;

						if (areaProperties != null)
						{
							Internals.GridFlex gridFlex = areaProperties.Grid as Internals.GridFlex;
							if (gridFlex != null) 
							{
								modulRowProperties.DialogDistanceList = gridFlex.GetRowDistanceList();
								break;
							}
						}
					}
				}

				// With no named distances the combo holds only the free-value entry, so
				// UpdateDialogData treats the row as free and enables the numeric editor.
				if (modulRowProperties.DialogDistanceList.Count < 1)
				{
					this.cboSelDistance.Items.Clear();
					this.cboSelDistance.Items.Add(Brivelin.PlugIns.SolarPlants.Resources.Strings.strRowDistanceFreeValue);
					this.cboSelDistance.SelectedIndex = 0;

					this.numRowDistance.Value = modulRowProperties.DistanceToNext;
					return;
				}
				else if (modulRowProperties.DialogDistanceList.Count == 1) 
				{
					// With exactly one entry the combo keeps its current items and only the
					// numeric value is set.
					this.numRowDistance.Value = modulRowProperties.DistanceToNext;
					return;
				}
				else
				{
					this.cboSelDistance.Items.Clear();

					// Items are added in list order, so a combo index equals the position passed
					// to ElementAt in the other methods.
					for (Int32 i = 0; i < modulRowProperties.DialogDistanceList.Count; i++)
					{
						var valuePair = modulRowProperties.DialogDistanceList.ElementAt(i);
						this.cboSelDistance.Items.Add(valuePair.Key);
					}

					// The first entry within 0.0001 of DistanceToNext is selected, skipping the
					// free-value entry even if its value matches; failing that the free-value
					// entry, failing that index 0. Example: A=2.0, free=2.5, B=2.5 with
					// DistanceToNext 2.5 selects B at index 2.
					Int32 selectedIndex = -1;
					{
						var freeValue = Brivelin.PlugIns.SolarPlants.Resources.Strings.strRowDistanceFreeValue;

						for (Int32 i = 0; i < modulRowProperties.DialogDistanceList.Count; i++)
						{
							var valuePair = modulRowProperties.DialogDistanceList.ElementAt(i);
							if (Math.Abs(modulRowProperties.DistanceToNext - valuePair.Value) < 0.0001)
							{
								if (string.Compare(freeValue, valuePair.Key) != 0)
								{
									selectedIndex = i;
									break;
								}
							}
						}

						if (selectedIndex < 0)
						{
							//The selected row distance is the free value
							for (Int32 i = 0; i < modulRowProperties.DialogDistanceList.Count; i++)
							{
								var valuePair = modulRowProperties.DialogDistanceList.ElementAt(i);
								if (string.Compare(freeValue, valuePair.Key) == 0)
								{
									selectedIndex = i;
									break;
								}
							}

							 if (selectedIndex < 0)
							{
								 selectedIndex = 0;
							}
						}
						this.cboSelDistance.SelectedIndex = selectedIndex;
					}
				}

			}
			finally
			{
				this.updatingDialogData = bUpdating;
				// The flag is restored before the base call, so whatever the base class triggers
				// runs with the caller's flag value.
				base.OnInitDialogPage(sender, e);
			}
		}

		/// <summary>
		/// Transfers the row distance between the controls and the row properties.
		/// </summary>
		/// <param name="updateDialogData">if set to <c>true</c> [update dialog data].</param>
		/// <returns>The result of the update</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Re-entrant calls, such as those raised by the control changes made below, return
			// Nothing without touching the data.
			if (this.updatingDialogData == true)
			{
				return UpdateDialogDataResult.Nothing;
			}

			SolarModulRowProperties modulRowProperties = this.Data as SolarModulRowProperties;

			if (modulRowProperties == null)
			{
				return UpdateDialogDataResult.Failed;
			}

			UpdateDialogDataResult updateRes = UpdateDialogDataResult.Undefined;

			this.updatingDialogData = true;
			try
			{
				// true copies the controls into the row and returns Done; false copies the row
				// into the controls and returns Updated; in both cases the combo selection then
				// decides whether the numeric editor is editable.
				if (updateDialogData == true)
				{
					modulRowProperties.DistanceToNext = this.numRowDistance.Value;
					modulRowProperties.UseCommonRowDistance = this.chkDistanceForAll.Checked;

					// Runs after DistanceToNext and UseCommonRowDistance are stored, because the
					// check reads those stored values.
					this.SetShadowAutoToFalse();

					updateRes = UpdateDialogDataResult.Done;
				}
				else
				{
					this.numRowDistance.Value = modulRowProperties.DistanceToNext;
					this.chkDistanceForAll.Checked = modulRowProperties.UseCommonRowDistance;

					updateRes = UpdateDialogDataResult.Updated;
				}

				// An index of -1 or past the end makes ElementAt throw; the catch then selects the
				// first entry and treats the distance as free.
				Int32 index = this.cboSelDistance.SelectedIndex;
				var fString = Brivelin.PlugIns.SolarPlants.Resources.Strings.strRowDistanceFreeValue;
				bool bFree = false;
				try
				{
					if (modulRowProperties.DialogDistanceList.Count > 0)
					{
						var valuePair = modulRowProperties.DialogDistanceList.ElementAt(index);
						// The free-value key is matched here ignoring case.
						if (string.Compare(fString, valuePair.Key, true) == 0)
						{
							bFree = true;
						}
					}
					else
					{
						bFree = true;
					}
				}
				catch
				{
					this.cboSelDistance.SelectedIndex = 0;
					bFree = true;
				}

				// Only a free distance can be typed; a named entry fixes the value.
				this.numRowDistance.Enabled = bFree;
			}

			catch(Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				// The flag is cleared, not restored; OnRowDistanceChanged puts back its own saved
				// value afterwards.
				this.updatingDialogData = false;
			}

			return updateRes;
		}

		/// <summary>
		/// Turns off automatic shadow distance on the plant properties when the row leaves the
		/// automatic value, three times ModulProjectionHeight with a common distance. Example:
		/// height 0.8 gives 2.4; a distance of 2.5, or unchecking the common option, sets
		/// ShadowDistAuto to false. This code never sets it back to true.
		/// </summary>
		private void SetShadowAutoToFalse() 
		{

			SolarModulRowProperties modulRowProperties = this.Data as SolarModulRowProperties;

			if (modulRowProperties != null)
			{
				// A row inside a GenericFlatElement reaches its plant properties through the
				// parent area; otherwise every GenericFlatProperties among DialogDataObjects is
				// checked.
				if (modulRowProperties.Parent is GenericFlatElement)
				{
					var genericFlat = (modulRowProperties.Parent as GenericFlatElement).ParentAreaElement.IPlantProperties as GenericFlatProperties;
					// This branch compares exactly, while the loop below allows a 0.00001
					// tolerance.
					if (modulRowProperties.DistanceToNext != genericFlat.ModulProjectionHeight * 3.0 || modulRowProperties.UseCommonRowDistance == false)
					{
						genericFlat.ShadowDistAuto = false;
					}
				}
				else
				{
					foreach (object obj in modulRowProperties.DialogDataObjects)
					{
						var genericFlat = (BaseProperties)obj as GenericFlatProperties;
						if (genericFlat != null)
						{
							if (Math.Abs(modulRowProperties.DistanceToNext - (genericFlat.ModulProjectionHeight * 3.0)) > 0.00001 || modulRowProperties.UseCommonRowDistance == false)
							{
								genericFlat.ShadowDistAuto = false;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Called when [finished dialog page].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="CyFinishDialogEventArgs"/> instance containing the event data.</param>
		protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			base.OnFinishedDialogPage(sender, e);

			// A new delegate with the same target and method equals the one added in
			// OnInitDialogPage, so this removes that subscription.
			SolarModulRowProperties.RowDistanceChanged -= new EventHandler(OnRowDistanceChanged);
		}

		/// <summary>
		/// Called when [row distance changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnRowDistanceChanged(object sender, EventArgs e)
		{
			// The new distance arrives as a boxed double in sender, and any other sender is
			// ignored. A change larger than 0.00001 is stored, marks the row as using the common
			// distance and refreshes the controls. The saved flag is restored afterwards because
			// UpdateDialogData clears it.
			var oldUpdating = updatingDialogData;

			try
			{
				if (this.updatingDialogData == true)
				{
					return;
				}

				SolarModulRowProperties modulRowProperties = this.Data as SolarModulRowProperties;
				if (modulRowProperties == null)
				{
					return;
				}

				Double distToNext = 0.0;

				if (sender is double)
				{
					distToNext = (double)sender;
				}
				else
				{
					return;
				}

				if (Math.Abs(distToNext - modulRowProperties.DistanceToNext) > 0.00001)
				{
					modulRowProperties.DistanceToNext = distToNext;
					modulRowProperties.UseCommonRowDistance = true;
					
					this.UpdateDialogData(false);
				}
			}
			finally
			{
				updatingDialogData = oldUpdating;
			}

		}

		/// <summary>
		/// Called when [selected index changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.updatingDialogData == true)
			{
				return;
			}
			SolarModulRowProperties modulRowProperties = this.Data as SolarModulRowProperties;
			if (modulRowProperties == null)
			{
				return;
			}

			// A named entry copies its value into DistanceToNext, while the free-value entry
			// leaves the typed distance unchanged. The refresh below then sets the editor's
			// enabled state, and OnDialogPageChanged reports the edit.
			if (modulRowProperties.DialogDistanceList.Count > 0)
			{
				var fString = Brivelin.PlugIns.SolarPlants.Resources.Strings.strRowDistanceFreeValue;

				var valuePair = modulRowProperties.DialogDistanceList.ElementAt(this.cboSelDistance.SelectedIndex);
				if (string.Compare(fString, valuePair.Key, true) != 0)
				{
					modulRowProperties.DistanceToNext = valuePair.Value;
				}
			}

			this.UpdateDialogData(false);

			this.OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// Post initializes the GuiControls with these values.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			// Completes construction for pages created with preInitialize set to true.
			InitializeComponent();
		}
    }
}
