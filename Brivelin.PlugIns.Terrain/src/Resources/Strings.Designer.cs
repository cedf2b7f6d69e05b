namespace Brivelin.PlugIns.Terrain.Resources
{
	[System.Diagnostics.DebuggerNonUserCode]
	[System.CodeDom.Compiler.GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0" )]
	internal class Strings
	{
		private static System.Resources.ResourceManager resourceMan;
		private static System.Globalization.CultureInfo resourceCulture;

		internal Strings()
		{
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Advanced )]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if( resourceMan == null )
				{
					resourceMan = new System.Resources.ResourceManager( "Brivelin.PlugIns.Terrain.Resources.Strings", typeof( Strings ).Assembly );
				}
				return resourceMan;
			}
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Advanced )]
		internal static System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string aecMatTerrain { get { return ResourceManager.GetString( "aecMatTerrain", resourceCulture ); } }
		internal static string Estate { get { return ResourceManager.GetString( "Estate", resourceCulture ); } }
		internal static string EstateHow1 { get { return ResourceManager.GetString( "EstateHow1", resourceCulture ); } }
		internal static string strArea { get { return ResourceManager.GetString( "strArea", resourceCulture ); } }
		internal static string strBasPlatePlural { get { return ResourceManager.GetString( "strBasPlatePlural", resourceCulture ); } }
		internal static string strBuildingPlural { get { return ResourceManager.GetString( "strBuildingPlural", resourceCulture ); } }
		internal static string strDefaultEstateName { get { return ResourceManager.GetString( "strDefaultEstateName", resourceCulture ); } }
		internal static string strElements { get { return ResourceManager.GetString( "strElements", resourceCulture ); } }
		internal static string strExcavation { get { return ResourceManager.GetString( "strExcavation", resourceCulture ); } }
		internal static string strGridBuildingExcavation { get { return ResourceManager.GetString( "strGridBuildingExcavation", resourceCulture ); } }
		internal static string strGridTerrainExcavation { get { return ResourceManager.GetString( "strGridTerrainExcavation", resourceCulture ); } }
		internal static string strHow1 { get { return ResourceManager.GetString( "strHow1", resourceCulture ); } }
		internal static string strInsertBank { get { return ResourceManager.GetString( "strInsertBank", resourceCulture ); } }
		internal static string strInsertBed { get { return ResourceManager.GetString( "strInsertBed", resourceCulture ); } }
		internal static string strInsertDrain { get { return ResourceManager.GetString( "strInsertDrain", resourceCulture ); } }
		internal static string strInsertEstate { get { return ResourceManager.GetString( "strInsertEstate", resourceCulture ); } }
		internal static string strInsertHill { get { return ResourceManager.GetString( "strInsertHill", resourceCulture ); } }
		internal static string strInsertHollow { get { return ResourceManager.GetString( "strInsertHollow", resourceCulture ); } }
		internal static string strInsertPath { get { return ResourceManager.GetString( "strInsertPath", resourceCulture ); } }
		internal static string strInsertPlateau { get { return ResourceManager.GetString( "strInsertPlateau", resourceCulture ); } }
		internal static string strInsertSlope { get { return ResourceManager.GetString( "strInsertSlope", resourceCulture ); } }
		internal static string strInsertTerrace { get { return ResourceManager.GetString( "strInsertTerrace", resourceCulture ); } }
		internal static string strInsertWater { get { return ResourceManager.GetString( "strInsertWater", resourceCulture ); } }
		internal static string strSubstaction { get { return ResourceManager.GetString( "strSubstaction", resourceCulture ); } }
		internal static string strSubstraction { get { return ResourceManager.GetString( "strSubstraction", resourceCulture ); } }
		internal static string strSum { get { return ResourceManager.GetString( "strSum", resourceCulture ); } }
		internal static string strTerrain { get { return ResourceManager.GetString( "strTerrain", resourceCulture ); } }
		internal static string strTerrainAuthor { get { return ResourceManager.GetString( "strTerrainAuthor", resourceCulture ); } }
		internal static string strTerrainDescription { get { return ResourceManager.GetString( "strTerrainDescription", resourceCulture ); } }
		internal static string strTerrainName { get { return ResourceManager.GetString( "strTerrainName", resourceCulture ); } }
		internal static string strTerrainVolume { get { return ResourceManager.GetString( "strTerrainVolume", resourceCulture ); } }
		internal static string strTokenVolume { get { return ResourceManager.GetString( "strTokenVolume", resourceCulture ); } }
		internal static string strVolume { get { return ResourceManager.GetString( "strVolume", resourceCulture ); } }
		internal static string TerrainContoursHow1 { get { return ResourceManager.GetString( "TerrainContoursHow1", resourceCulture ); } }
		internal static string TerrainContoursHow2 { get { return ResourceManager.GetString( "TerrainContoursHow2", resourceCulture ); } }
		internal static string TerrainDesigner { get { return ResourceManager.GetString( "TerrainDesigner", resourceCulture ); } }
		internal static string TerrainEditContour { get { return ResourceManager.GetString( "TerrainEditContour", resourceCulture ); } }
		internal static string TerrainElementBed { get { return ResourceManager.GetString( "TerrainElementBed", resourceCulture ); } }
		internal static string TerrainElementBedToolPolygon { get { return ResourceManager.GetString( "TerrainElementBedToolPolygon", resourceCulture ); } }
		internal static string TerrainElementPath { get { return ResourceManager.GetString( "TerrainElementPath", resourceCulture ); } }
		internal static string TerrainElementPathToolPolygon { get { return ResourceManager.GetString( "TerrainElementPathToolPolygon", resourceCulture ); } }
		internal static string TerrainElementPathToolSpline { get { return ResourceManager.GetString( "TerrainElementPathToolSpline", resourceCulture ); } }
		internal static string TerrainElementRiverToolPolygon { get { return ResourceManager.GetString( "TerrainElementRiverToolPolygon", resourceCulture ); } }
		internal static string TerrainElementRiverToolSpline { get { return ResourceManager.GetString( "TerrainElementRiverToolSpline", resourceCulture ); } }
		internal static string TerrainElements { get { return ResourceManager.GetString( "TerrainElements", resourceCulture ); } }
		internal static string TerrainElementsHow1 { get { return ResourceManager.GetString( "TerrainElementsHow1", resourceCulture ); } }
		internal static string TerrainElementsHow2 { get { return ResourceManager.GetString( "TerrainElementsHow2", resourceCulture ); } }
		internal static string TerrainElementsHow3 { get { return ResourceManager.GetString( "TerrainElementsHow3", resourceCulture ); } }
		internal static string TerrainElementsHow4 { get { return ResourceManager.GetString( "TerrainElementsHow4", resourceCulture ); } }
		internal static string TerrainElementTerrace { get { return ResourceManager.GetString( "TerrainElementTerrace", resourceCulture ); } }
		internal static string TerrainElementTerraceToolPolygon { get { return ResourceManager.GetString( "TerrainElementTerraceToolPolygon", resourceCulture ); } }
		internal static string TerrainElementWater { get { return ResourceManager.GetString( "TerrainElementWater", resourceCulture ); } }
		internal static string TerrainElementWaterToolPolygon { get { return ResourceManager.GetString( "TerrainElementWaterToolPolygon", resourceCulture ); } }
		internal static string TerrainElemntsHow1 { get { return ResourceManager.GetString( "TerrainElemntsHow1", resourceCulture ); } }
		internal static string TerrainForm { get { return ResourceManager.GetString( "TerrainForm", resourceCulture ); } }
		internal static string TerrainFormBank { get { return ResourceManager.GetString( "TerrainFormBank", resourceCulture ); } }
		internal static string TerrainFormDrain { get { return ResourceManager.GetString( "TerrainFormDrain", resourceCulture ); } }
		internal static string TerrainFormDrainToolLine { get { return ResourceManager.GetString( "TerrainFormDrainToolLine", resourceCulture ); } }
		internal static string TerrainFormHill { get { return ResourceManager.GetString( "TerrainFormHill", resourceCulture ); } }
		internal static string TerrainFormHollow { get { return ResourceManager.GetString( "TerrainFormHollow", resourceCulture ); } }
		internal static string TerrainFormHow1 { get { return ResourceManager.GetString( "TerrainFormHow1", resourceCulture ); } }
		internal static string TerrainFormPlateau { get { return ResourceManager.GetString( "TerrainFormPlateau", resourceCulture ); } }
		internal static string TerrainFormSlope { get { return ResourceManager.GetString( "TerrainFormSlope", resourceCulture ); } }
		internal static string TerrainFormSlopeToolRect { get { return ResourceManager.GetString( "TerrainFormSlopeToolRect", resourceCulture ); } }
		internal static string TerrainFormsToolRect { get { return ResourceManager.GetString( "TerrainFormsToolRect", resourceCulture ); } }
		internal static string TerrainFormToolLine { get { return ResourceManager.GetString( "TerrainFormToolLine", resourceCulture ); } }
		internal static string TerrainFormToolRect { get { return ResourceManager.GetString( "TerrainFormToolRect", resourceCulture ); } }
	}
}
