// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// A small control that shows a set of properties and lets the user edit them.
	/// </summary>
	public class PropertiesPreview : UserControl
	{
		protected CyDialogData data;

		public event PropertiesChangedEventHandler PropertiesChanged;

		protected virtual void OnPropertiesChanged(PropertiesPreviewEventArgs e)
		{
			if (PropertiesChanged != null)
			{
				PropertiesChanged(this, e);
			}
		}
	}
}
