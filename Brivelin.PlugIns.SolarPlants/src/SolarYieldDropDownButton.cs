/*
 * A drop-down button whose popup is a SolarYieldPicker map. The picker and its container are built
 * lazily on the first open. The container's opening and closing are re-raised as this button's own
 * events. When the picker reports a pick, the button stores the Mid() value of the picked yield,
 * closes the popup and raises SolarYieldChanged. The locale is kept here and passed on to the
 * picker once it exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.SolarPlants
{
	[ToolboxItem(true)]
	[DefaultEvent("SolarYieldChanged")]
	public class SolarYieldDropDownButton : DropDownSplitButton
	{
		private SolarYieldPicker picker;

		private double solarYield;

		/// <summary>
		/// Default locale given to the picker when it is first built; it also selects the map
		/// resource and configuration category.
		/// </summary>
		private string locale = "DE";

		[Description("Occurs when the popup control is opening.")]
		public event EventHandler PopupOpening;

		[Description("Occurs after the popup control has been closed.")]
		public event EventHandler PopupClosed;

		[Description("Occurs when the user clicks on the picture and so changes the 'SolarYield' property.")]
		public event EventHandler SolarYieldChanged;

		public SolarYieldDropDownButton()
		{
			InitializeComponent();
		}

		protected override void ShowDropDown()
		{
			// The picker and container are created only on the first open; later opens reuse them,
			// so a locale set in between reaches the picker through the Locale setter.
			if (base.controlContainer == null)
			{
				picker = new SolarYieldPicker();
				picker.Size = new Size(480, 480);
				// The picker starts with no map, so this assignment makes it load the map and
				// colour table even when the locale is unchanged.
				picker.Locale = locale;
				picker.SolarYieldPicked += OnSolarYieldPicked;
				base.ControlContainer = new DropDownControlContainer(picker);
				if (base.controlContainer != null)
				{
					base.controlContainer.ShowItemToolTips = true;
					base.controlContainer.Opening += OnPopupOpening;
					base.controlContainer.Closed += OnPopupClosed;
				}
			}
			base.ShowDropDown();
		}

		private void OnSolarYieldPicked(object sender, SolarYieldEventArgs e)
		{
			solarYield = e.SolarYield.Mid();
			// The field is updated either way, but only a value that is not near zero closes the
			// popup and notifies listeners.
			if (!Util.NearZero(solarYield))
			{
				// Hides any visible picker tooltip before the container closes so it does not stay
				// on screen.
				picker.ClosingControl();
				base.controlContainer.Close();
				OnSolarYieldChanged(sender, e);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double SolarYield
		{
			get
			{
				return solarYield;
			}
			set
			{
				solarYield = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Locale
		{
			get
			{
				return locale;
			}
			set
			{
				// Reassigning the same locale does nothing, so the picker does not reload its map.
				if (!locale.Equals(value))
				{
					locale = value;
					if (picker != null)
					{
						picker.Locale = locale;
					}
				}
			}
		}

		private void OnPopupOpening(object sender, EventArgs e)
		{
			if (PopupOpening != null)
			{
				// Listeners receive this button as sender and null event data rather than the
				// container's arguments.
				this.PopupOpening(this, null);
			}
		}

		private void OnPopupClosed(object sender, EventArgs e)
		{
			if (PopupClosed != null)
			{
				this.PopupClosed(this, null);
			}
		}

		private void OnSolarYieldChanged(object sender, EventArgs e)
		{
			if (SolarYieldChanged != null)
			{
				this.SolarYieldChanged(this, null);
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarYieldDropDownButton));
			base.SuspendLayout();
			base.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			base.FlatAppearance.BorderSize = 0;
			base.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
			base.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this, "$this");
			base.SplitButton = false;
			base.ResumeLayout(false);
		}
	}

}
