/*
 * A 2D apartment view that passes all construction and deserialization to BView2D. It adds only an
 * apartment bitmap, which becomes the hosting form's icon once deserialization ends and is also
 * the image shown in tree displays.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyCore.Views;
using Brivelin.DalbeNia.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.DalbeNia.ApartmentViews
{
  /// <summary>
  /// A view representing a typical 2D sketch
  /// </summary>
  [Serializable]
  public class ApartmentView2D : BView2D
  {
    public ApartmentView2D(IView view, Document doc, string name, WorkingPlane workingPlane, IList propsList)
      : base(view, doc, name, workingPlane, propsList) {}

    public ApartmentView2D(IView view, Document doc, string name, WorkingPlane workingPlane)
      : base(view, doc, name, workingPlane) {}

    public ApartmentView2D(BView2D source)
      : base(source) {}

    public ApartmentView2D(SerializationInfo info, StreamingContext context)
      : base(info, context) {}

    public override void OnDeserializationFinished() {
      base.OnDeserializationFinished();
      // The icon is set only when the view form is a Windows Forms Form. Any other host is left
      // unchanged.
      var form = this.view.ViewMap.ViewForm as Form;
      if (form != null)
        form.Icon = Icon.FromHandle(ResourceHelper.LoadBitmap("Apartment_16x16.bmp").GetHicon());
    }
   

    /// <summary>
    /// Each call loads a fresh bitmap through ResourceHelper, so every caller gets its own
    /// instance.
    /// </summary>
    public override Image CreateTreeImage() {
      return ResourceHelper.LoadBitmap("Apartment_16x16.bmp");
    }
  }
}
