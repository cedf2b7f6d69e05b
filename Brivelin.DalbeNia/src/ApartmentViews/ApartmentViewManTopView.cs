/*
 * Top-view manager that creates ApartmentViewMap2D maps and picks floor fills. A floor's fill is
 * swapped for its apartment's room fill, but only when that apartment is the one named by the
 * view's ApartmentView2DProperties. Clone gives every copy its own new viewManGuid.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyAEC.Elements;
using System.Runtime.Serialization;
using System.Linq;

namespace Brivelin.DalbeNia.ApartmentViews
{
  /// <summary>
  /// ViewMan that displays a 2D representation of a building
  /// </summary>
  [Serializable]
  public class ApartmentViewManTopView : ViewManTopView
  {
    public ApartmentViewManTopView(Document doc, Matrix4 viewTrans)
      : base(doc, viewTrans) {}

    public ApartmentViewManTopView(ApartmentViewManTopView source)
      : base(source) {}

    public ApartmentViewManTopView(SerializationInfo info, StreamingContext context)
      : base(info, context) {}

    public override object Clone() {
      var reval = new ApartmentViewManTopView(this);
      // The clone gets a newly generated GUID rather than whatever the copy constructor set.
      reval.viewManGuid = Guid.NewGuid();
      return reval;
    }    

    public override IViewMap CreateViewMap(IView view) {
      if (view == null)
        throw new BaseArgumentNullException("view");

      return new ApartmentViewMap2D(view, this);
    }

    public override HatchFillProperties GetFillProperties(BaseObject baseObject) {
      var floor = baseObject as BaseFloor;
      // Objects that are not floors make the chain null and fall through. Rooms with no apartment
      // also fall through.
      if (floor?.Room.Props.Apartment != null) {
        // Only the first ApartmentView2DProperties on the view's foil is consulted.
        var viewProps = this.ViewMap.ViewFoil.Properties.OfType<ApartmentView2DProperties>().FirstOrDefault();
        if (viewProps != null && viewProps.ApartmentGuid == floor.Room.Props.Apartment.ObjectGuid)
          return floor.Room.Props.Apartment.Props.RoomRepresentationFillProperties;
      }
      // Null means this object gets no apartment-specific fill.
      return null;
    }
  }
}
