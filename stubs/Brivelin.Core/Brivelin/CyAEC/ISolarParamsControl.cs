// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC
{
	/// <summary>The control that edits a feed-in tariff's tiers.</summary>
	public interface ISolarParamsControl
	{
		Control TheControl { get; }

		event EventHandler SolarReimbursementChanged;

		void OnInitDialog(SolarReimbursementData solarReimbursementData);

		UpdateDialogDataResult UpdateDialogData(bool updateDialogData, SolarReimbursementData solarReimbursementData);
	}
}
