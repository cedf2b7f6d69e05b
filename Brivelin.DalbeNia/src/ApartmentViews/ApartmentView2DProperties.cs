/*
 * View properties that add an apartment GUID to View2DProperties and carry it through copying,
 * cloning and serialization under the key "apartmentGuid". New properties created from a section
 * flag start at scale 50.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Views;

namespace Brivelin.DalbeNia.ApartmentViews
{
  [Serializable]
  public class ApartmentView2DProperties : View2DProperties
  {
    private Guid apartmentGuid;

    public ApartmentView2DProperties(bool isSectionView)
      : base(isSectionView) {
      this.Scale = 50;
    }

    public ApartmentView2DProperties(ApartmentView2DProperties source)
      : base(source) {
      // base(source) copies the inherited state, and CopyTo then copies the apartment GUID, the
      // only field this type adds.
      source.CopyTo(this);
    }

    protected ApartmentView2DProperties(SerializationInfo info, StreamingContext context)
      : base(info, context) {
      // The key must match the one written in GetObjectData, otherwise GetValue throws a
      // SerializationException.
      this.apartmentGuid = (Guid)info.GetValue("apartmentGuid", typeof(Guid));
    }

    public Guid ApartmentGuid {
      get { return this.apartmentGuid; }
      set { this.apartmentGuid = value; }
    }

    public override object Clone() {
      return new ApartmentView2DProperties(this);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      base.GetObjectData(info, context);
      info.AddValue("apartmentGuid", this.apartmentGuid);
    }

    private void     CopyTo(ApartmentView2DProperties destination) {
      destination.apartmentGuid          = this.apartmentGuid;
    }
  }
}
