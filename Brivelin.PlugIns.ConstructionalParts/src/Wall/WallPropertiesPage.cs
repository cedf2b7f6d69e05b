using System;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Properties page: the properties of a wall: its height, its thickness and the depth the ceiling above bears on it.
	/// </summary>
	public class WallPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WallPropertiesPage
		/// </summary>
		public WallPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WallPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WallPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Wall";
			edtHeight = PageRows.Number(this, "edtHeight", "Height");
			edtThickness = PageRows.Number(this, "edtThickness", "Thickness");
			edtBearingDepth = PageRows.Number(this, "edtBearingDepth", "Bearing depth");
		}

		readonly NumericEditor edtHeight;
		readonly NumericEditor edtThickness;
		readonly NumericEditor edtBearingDepth;

		/// <summary>
		/// The layout of the wall that the dialog edits with it (of the wall's sub type where the dialog edits several walls,
		/// as a dormer's): its layers make the wall's thickness.
		/// </summary>
		BaseLayoutProperties Layout
		{
			get { return Data.DialogDataObjects == null ? null : Data.DialogDataObjects.OfType<BaseLayoutProperties>().OrderBy(l => l.ObjectSubType != ((BaseWallProperties)Data).ObjectSubType).FirstOrDefault(); }
		}

		/// <summary>
		/// Copies the page's values into its <see cref="BaseWallProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseWallProperties props = Data as BaseWallProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.Height = edtHeight.Value;
				props.BearingDepth = edtBearingDepth.Value;
				// The layers are fitted to the thickness typed, as the ceiling page does.
				if (props.Thickness != edtThickness.Value && Layout != null)
					Layout.AdjustLayout(edtThickness.Value);
				props.Thickness = edtThickness.Value;
				return UpdateDialogDataResult.DataWritten;
			}
			edtHeight.Value = props.Height;
			edtBearingDepth.Value = props.BearingDepth;
			edtThickness.Value = props.Thickness = Layout != null ? Layout.Thickness : props.Thickness;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
