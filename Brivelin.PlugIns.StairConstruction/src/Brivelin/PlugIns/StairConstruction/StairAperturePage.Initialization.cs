/*
 * Builds the aperture page's controls by calling InitializeComponent.
 */
namespace Brivelin.PlugIns.StairConstruction
{
	public partial class StairAperturePage
	{
		private void InitializePage()
		{
			InitializeComponent();
		}
	}
}
