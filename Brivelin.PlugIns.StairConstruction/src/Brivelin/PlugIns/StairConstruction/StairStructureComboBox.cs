/*
 * Combo box listing two stair structure materials, wood and concrete, each with a localized label
 * and bitmap. InitializeContent clears the list before adding them, so calling it again does not
 * duplicate entries.
 */
namespace Brivelin.PlugIns.StairConstruction
{
	public class StairStructureComboBox : Brivelin.CyGUI.Controls.ImageComboBox
	{
		public StairStructureComboBox()
		{
		}

		public void InitializeContent()
		{
			base.Items.Clear();
			base.Items.Add(new Brivelin.CyGUI.Controls.ImageComboBoxItem(ResourceHelper.GetString("strStairMat_Wood"), ResourceHelper.LoadBitmap("imgStairMat_Wood")));
			base.Items.Add(new Brivelin.CyGUI.Controls.ImageComboBoxItem(ResourceHelper.GetString("strStairMat_Concrete"), ResourceHelper.LoadBitmap("imgStairMat_Concrete")));
		}
	}
}
