using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the properties of a cut-out.
	/// </summary>
	public class CutOutPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for CutOutPropertiesPage
		/// </summary>
		public CutOutPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for CutOutPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public CutOutPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strCutOutPropertiesPage");
		}
	}
}
