using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Draws the outline of an estate point by point and inserts it into the terrain's foil when
	/// the polygon is closed (a point on the first) or the tool is finished.
	/// </summary>
	public class EstateToolPolygon : ToolPolygon
	{
		private TerrainEstateProperties estateProps;

		public EstateToolPolygon(Document doc, BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Closed)
		{
			if (cursor == null)
				CreateDefaultCursor(true);

			estateProps = (TerrainEstateProperties)CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainEstate), 0);
			if (estateProps == null)
			{
				estateProps = new TerrainEstateProperties(false);
				estateProps.ReadDefaults(new CyDialogDefaultsEventArgs(estateProps, false));
				estateProps.ObjectName = ResourceHelper.GetString("strDefaultEstateName");
			}
		}

		private void CreateEstate()
		{
			Poly.RemoveDuplicates();
			estateProps.Poly = Poly;
			var estate = new TerrainEstate(document, estateProps);
			BEnvironment env = AECManager.GetEnvironment(document);
			document.Insert(estate, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertEstate"));
			Poly.Points.Clear();
		}

		/// <summary>Finishing the tool inserts the outline drawn so far (two points at least).</summary>
		public override Result Finish(bool aborted)
		{
			Result result = base.Finish(aborted);
			if (!aborted && result == Result.Finished)
				CreateEstate();
			return result;
		}

		/// <summary>A point that closes the outline inserts the estate; the tool stays for the next one.</summary>
		protected override Result TransferPoint(Vector3 point)
		{
			Result result = base.TransferPoint(point);
			if (result == Result.Finished)
				CreateEstate();
			return result;
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				var list = new BasePropertiesCollList();
				list.Add(estateProps);
				return list;
			}
		}
	}
}
