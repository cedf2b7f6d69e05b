/*
 * A 2D view map that passes the view and its manager straight to ViewMap2D.
 */
using Brivelin.CyCore;

namespace Brivelin.DalbeNia.ApartmentViews
{
  public class ApartmentViewMap2D : ViewMap2D
  {
    public ApartmentViewMap2D(IView view, ViewMan2D viewMan)
      : base(view, viewMan)
    {}
  }
}
