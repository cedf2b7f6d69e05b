using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Analysis;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Events;
using Brivelin.CyCore.Events.Keys;
using Brivelin.CyCore.Events.Mouse;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Utils;
using Brivelin.CyCore.ViewLayers;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Snapping;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.Plugins.Terrain
{
  /// <summary>
  /// Class for terrain water tool polygon.
  /// </summary>
  public class TerrainElementWaterToolPolygon : ToolPolygon
  {
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="doc">Document.</param>
    /// <param name="foil">Foil for tool.</param>
    /// <param name="undoText">Text for history.</param>
    /// <param name="cursor">Cursor to use.</param>
    /// <param name="exclusiveMode">Exclusive mode of the tool.</param>
    public TerrainElementWaterToolPolygon( Document doc, BFoil foil, string undoText,
                                           CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode )
      : base( doc, foil, undoText, cursor, exclusiveMode, PolyType.Simple )
    {
      // Check cursor.
      if ( cursor == null )
      {
        // Create default cursor.
        CreateDefaultCursor( true );
      }

      // Get terrain woter props.
      terrainWaterProps = (TerrainElementWaterProperties)
        CyCore.Application.BaseProps.FindBaseProperties( typeof( TerrainElementWater ),
                                                         0 );

      // Not found.
      if ( terrainWaterProps == null )
      {
        // New terrain water properties.
        terrainWaterProps = new TerrainElementWaterProperties( false );
        // Read defaults.
        terrainWaterProps.ReadDefaults( new CyDialogDefaultsEventArgs( terrainWaterProps, false ));
      }

      // Set polygon type.
      terrainWaterProps.Style = TerrainElementWater.Style.Simple;
    }

    #endregion

    #region Functions

    /// <summary>
    /// Function to insert terrain water.
    /// </summary>
    private void InsertWater( )
    {
      // Check polygon.
      Poly.RemoveDuplicates();


      // Set polygon into terrain properties.
      terrainWaterProps.Poly = Poly;

      // Set polygon type.
      terrainWaterProps.Style = TerrainElementWater.Style.Simple;


      // Create terrain from properties.
      TerrainElementWater terrainWater = new TerrainElementWater( document, terrainWaterProps );

      // Insert object into document.
      CyAEC.Model.BEnvironment env = AECManager.GetEnvironment( document );
      // The new water always goes on the foil of the terrain object in the document environment,
      // not on the foil passed to the tool.
      document.Insert( terrainWater, env.Terrain.TerrainObject.Foil,
                       ResourceHelper. GetString( "strInsertWater" ));


      // Clear points.
      Poly.Points.Clear();
    }

    #endregion
    #region Framework functions and events

    /// <summary>
    /// Event function for finish.
    /// </summary>
    /// <param name="aborted">Whether tool aborted.</param>
    /// <returns>Result of function.</returns>
    public override Result Finish( bool aborted )
    {
      // Finish tool within base class.
      Result result = base.Finish( aborted );

      // Not aborted?
      if ( !aborted )
      {
        // Insert water, unless a point or key has already inserted it and cleared the points.
        if ( Poly.Points.Count > 0 )
          InsertWater();

        // Ok.
        return Result.Ok;
      }

      // Return result.
      return result;
    }

    /// <summary>
    /// Function to transfer a point.
    /// </summary>
    /// <param name="point">Point to transfer.</param>
    /// <returns>Result.</returns>
    protected override Result TransferPoint( Vector3 point )
    {
      // Transfer point within base class.
      Result result = base.TransferPoint( point );

      // Ok?
      if ( result == Result.Ok )
      {
        // Insert water.
        InsertWater();
      }

      // A point that completes the polygon inserts the water right away, while the base result
      // still goes back to the caller.
      return result;
    }

    /// <summary>
    /// Event function for key down.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event data.</param>
    /// <param name="viewMap">View map.</param>
    /// <returns>Result.</returns>
    public override Result OnKeyDown( object sender, KeyEventArgs e, IViewMapGeo viewMap )
    {
      // Handle key event within base class.
      Result result = base.OnKeyDown( sender, e, viewMap );

      // Ok?
      if ( result == Result.Ok )
      {
        // Insert water.
        InsertWater();
        // After the water is inserted from the keyboard, the caller gets Cancel instead of Ok, so
        // the base tool does not act on the finished polygon again.
        return Result.Cancel;
      }

      // Any result other than Ok is passed on unchanged and nothing is inserted.
      return result;
    }

    /// <summary>
    /// Propeties property.
    /// </summary>
    public override BasePropertiesCollList Properties
    {
      // Each read builds a new list holding the one shared properties object, so callers that edit
      // list entries change the tool's settings.
      get
      {
        // Only the water properties are exposed here; properties of the base polygon tool are not
        // part of this list.
        BasePropertiesCollList coll = new BasePropertiesCollList();
        coll.Add( terrainWaterProps );

        return coll;
      }
    }

    #endregion

    #region Variables

    /// <summary>
    /// Terrain water properties.
    /// </summary>
    private TerrainElementWaterProperties terrainWaterProps;

    #endregion

  }
}
