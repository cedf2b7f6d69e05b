namespace Brivelin.PlugIns.Quantities.Export
{
	public partial class RoomBookDin277Page
	{
		/// <summary>
		/// Builds the page's controls.
		/// </summary>
		void InitializePage()
		{
			this.InitializeComponent();
		}
	}
}
