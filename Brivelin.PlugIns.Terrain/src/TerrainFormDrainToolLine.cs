/*
 * Collects two picked points into a drain line and opens the drain dialog on a drain properties
 * object. On OK, the result goes into the active terrain's foil. The properties object is fetched
 * or created once in the constructor and reused for every pair of picks, so values set for one
 * drain carry over to the next.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Tool that collects two picked points as a drain line, shows the drain dialog, then either
	/// inserts the drain or inserts its height points into the terrain.
	/// </summary>
	public class TerrainFormDrainToolLine : ToolNPoints
	{
		private TerrainFormDrainProperties drainProperties;

		public TerrainFormDrainToolLine(Document doc, BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, 2)
		{
			if (cursor == null)
				this.cursor = new TerrainFormDrainCursor(this);

			// Starts from the registered drain properties. A fresh set read from defaults is made
			// only when none is found.
			drainProperties = (TerrainFormDrainProperties)CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormDrain), 0);
			if (drainProperties == null)
			{
				drainProperties = new TerrainFormDrainProperties();
				drainProperties.ReadDefaults(new CyDialogDefaultsEventArgs(drainProperties, false));
			}
		}

		protected override Result TransferPoint(Vector3 point)
		{
			var result = base.TransferPoint(point);
			// Acts only once the base reports Finished after both points are gathered. Earlier
			// picks return the base result unchanged.
			if (result == Result.Finished)
			{
				drainProperties.Line = new Line2(new Vector2(Points[0]), new Vector2(Points[1]));
				drainProperties.EditInDialog = true;
				var drain = new TerrainFormDrain(document, drainProperties);
				if (drain.ShowDialog() == DialogResult.OK)
				{
					drain.Props.EditInDialog = false;
					var env = AECManager.GetEnvironment(document);
					// Any combine mode other than HeightPoints inserts the drain itself.
					// HeightPoints instead turns each of the drain's height points into a separate
					// height point object.
					if (drain.CombineMode != BTerrain.TerrainOp.HeightPoints)
					{
						document.Insert(drain, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertDrain"));
					}
					else
					{
						var heightPoints = new BaseObjectCollList();
						foreach (var pt in drain.HeightPoints)
						{
							var props = new TerrainFormHeightPointProperties(pt.Position);
							props.ReadDefaults(new CyDialogDefaultsEventArgs(props, false));
							heightPoints.Add(new TerrainFormHeightPoint(document, props));
						}
						// With no height points nothing is inserted. Otherwise the terrain object
						// is locked for the single batch insert and unlocked afterwards.
						if (heightPoints.Count > 0)
						{
							env.Terrain.TerrainObject.LockUpdate();
							document.Insert(heightPoints, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertDrain"));
							env.Terrain.TerrainObject.UnlockUpdate();
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a new list on each call, holding only the shared drain properties.
		/// </summary>
		public override BasePropertiesCollList Properties
		{
			get
			{
				var list = new BasePropertiesCollList();
				list.Add(drainProperties);
				return list;
			}
		}
	}
}
