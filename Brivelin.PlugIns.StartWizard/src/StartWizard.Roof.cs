namespace Brivelin.PlugIns.StartWizard {
  using System;
  using Brivelin.CyAEC.Model;
  using Brivelin.CyCore;
  using Brivelin.CyMath.Geo3D;
  using Brivelin.CyUtil;
  using FenviVan.MelvaTix.Elements.Roof;

  public partial class StartWizard {
    /// <summary>
    /// Creates a shape roof on the footprint in the story, its sections made from the roof data,
    /// and inserts it into the story's foil.
    /// </summary>
    /// <param name="story">Story the roof belongs to</param>
    /// <param name="footprint">Footprint at the roof's height</param>
    /// <param name="newRoofData">Data about the shape</param>
    /// <param name="specialCladdingData">Data about the roof cladding. If null default cladding is used</param>
    /// <param name="rebuildSurfaces">Whether the roof surfaces are computed before the insert</param>
    internal static void CreateRoof(BStory story, Poly3 footprint, NewRoofData newRoofData, SpecialCladdingData specialCladdingData, bool rebuildSurfaces) {
      Document document = story.Document;
      RoofShapeProperties props = Application.BaseProps.FindBasePropertiesList(typeof(BaseRoofShape)).GetTypedObject(typeof(RoofShapeProperties)) as RoofShapeProperties;
      if (props == null) {
        props = new RoofShapeProperties();
      }
      newRoofData.CreateSections(footprint.EdgeCount);
      // The shape starts empty: its sections are made on the footprint's edges.
      BaseRoofShape shape = new BaseRoofShape(document, story, props.Clone() as RoofShapeProperties);
      CreateRoof(shape, footprint, newRoofData, specialCladdingData);
      if (rebuildSurfaces) {
        shape.RebuildSurfaces(true);
      }
      story.AddRoof(shape);
      document.Insert(shape, story.CurrentFoil);
    }
  }
}
