using System;
using System.Text;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Cursors;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Geo2D;
using System.Windows.Forms;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Tool that collects two picked points as a bank line, shows the bank dialog, then either
	/// inserts the bank or inserts matching height points into the terrain.
	/// </summary>
	[Serializable, System.Runtime.InteropServices.GuidAttribute("95C9A8E9-C439-41E6-AEF0-E7C354FD6466")]
	public class TerrainFormBankToolLine : ToolNPoints
	{
		private TerrainFormBankProperties bankProperties;

		/// <summary>
		/// Passes 2 to the base so the tool completes after two points; a null cursor is replaced
		/// by the bank cursor.
		/// </summary>
		public TerrainFormBankToolLine(CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, 2)
		{
			if (cursor == null)
				this.cursor = new TerrainFormBankCursor(this);
		
			// Reuses stored bank properties when present so earlier settings carry over; otherwise
			// builds fresh ones from the defaults.
			bankProperties = (TerrainFormBankProperties)CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormBank), 0);
			if (bankProperties == null)
			{
				bankProperties = new TerrainFormBankProperties();
				bankProperties.ReadDefaults(new CyDialogDefaultsEventArgs(bankProperties, false));
			}
		}

		/// <summary>
		/// Called when a new point is added to the point cloud
		/// </summary>
		/// <param name="point">the last point added</param>
		/// <returns>The next tool action, by default and unless otherwise overridden, continue </returns>
		protected override Result TransferPoint(Vector3 point)
		{
			// Run the standard action first transfering the (nearest) point -
			var result = base.TransferPoint(point);
			// If that returns success then continue...
			if (result == Result.Success)
			{
				// Transfer the two points to the bank props as a line
				bankProperties.Line = new Line2(new Vector2(Points[0]), new Vector2(Points[1]));
				// Ensure we dialog on first creation by setting the editInDialog flag in props
				bankProperties.EditInDialog = true;
				// And create the new bank
				var channel = new TerrainFormBank(document, bankProperties);
				// Allow user to to set final parameters for bank
				if (channel.ShowDialog() == DialogResult.OK)
				{
					// ...then switch off the dialog next time
					channel.Props.EditInDialog = false;

					// Any combine mode other than Replace inserts the bank object itself onto the
					// terrain's foil.
					if (channel.CombineMode != BTerrain.TerrainOp.Replace)
					{
						var env = AECManager.GetEnvironment(document);
						document.Insert(channel, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertBank"));
					}
					else
					{
						// In Replace mode the bank is not inserted; each of its height points
						// becomes a separate terrain height point with default properties.
						var height_points = new BaseObjectCollList();

						foreach (var pt in channel.HeightPoints)
						{
							var channel_height_props = new TerrainFormHeightPointProperties(pt.Position);
							channel_height_props.ReadDefaults(new CyDialogDefaultsEventArgs(channel_height_props, false));
							var channel_height_point = new TerrainFormHeightPoint(document, channel_height_props);
							height_points.Add(channel_height_point);
						}

						// With no height points nothing is inserted and the views are left
						// untouched.
						if (height_points.Count > 0)
						{
							var env = AECManager.GetEnvironment(document);

							// Only views this call actually disabled are re-enabled in the finally
							// block, so views already disabled stay that way.
							bool disabled_viewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.Geometry | ViewManEnableToggleFlags.Plan);

							try
							{
								// Terrain updates are locked so the batch insert does not rebuild
								// the terrain once per point; if Insert throws, UnlockUpdate is
								// not reached.
								env.Terrain.TerrainObject.LockUpdate();
								document.Insert(height_points, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertBank"));
								env.Terrain.TerrainObject.UnlockUpdate();
							}
							finally
							{
								if (disabled_viewMans)
									document.EnableAllViewMans(true);
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Get the current tool properites
		/// </summary>
		public override BasePropertiesCollList Properties
		{
			get
			{
				// A new list is built on each read, holding only the bank properties.
				var list = new BasePropertiesCollList();
				list.Add(bankProperties);
				return list;
			}
		}
	}
}
