using System;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>Puts a roof over an outline drawn by a roof tool: the roof's dialog, then the roof in the foil.</summary>
	internal static class RoofInsertion
	{
		/// <summary>
		/// Creates the roof over the outline with the application's roof properties, shows its dialog
		/// and on OK builds its surfaces and inserts it; true if inserted.
		/// </summary>
		public static bool Insert(Document document, BFoil foil, string undoText, Poly3 outline)
		{
			try
			{
				RoofShapeProperties defaults = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0, typeof(RoofShapeProperties)) as RoofShapeProperties;
				RoofShapeProperties props = defaults != null ? (RoofShapeProperties)defaults.Clone() : new RoofShapeProperties();
				BStory story = AECManager.GetStoryFromFoil(document, foil);
				// As the roof shapes' own CreateAndInsertRoof: a plug-in that answers the request (002's RoofConsEx) has the
				// extended roof made, which builds its timber structure and wind zones.
				AECEventArgs request = new AECEventArgs(null, eAECEventArgsDescription.AECRequestOverrideObject);
				AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", request);
				BaseRoofShape roof = request.returnedData != null ? new BaseRoofShapeEx(document, story, outline, props) : new BaseRoofShape(document, story, outline, props);
				if (roof.ShowDialog(Brivelin.CyCore.Application.MDIWindow) != DialogResult.OK)
					return false;
				roof.RebuildSurfaces(true);
				roof.ConstructSolidGeometryEx(true, true);
				document.Insert(roof, foil, undoText);
				return true;
			}
			catch (Exception e)
			{
				Logging.Log(null, "RoofInsertion", e, LoggingType.Error);
				return false;
			}
		}
	}
}
