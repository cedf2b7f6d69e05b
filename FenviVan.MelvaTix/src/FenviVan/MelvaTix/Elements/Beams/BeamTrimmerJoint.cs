/*
 * Models a beam that trims the opening of a roof window or chimney. It keeps a per-side
 * "geometrical" manual flag in step between the beam and the TimberReplacementProperties of the
 * element the beam references. The side comes from the "Position" attribute (Top, Lft, Rgt, Btm)
 * and picks which GeometricManuel value is involved. UpdateValue(bool) pushes a value into the
 * replacement settings, and UpdateValue(TimberReplacementProperties) pulls the stored value back
 * into the beam's ManuelStatus through SetFlag. Being added, its own data being applied and node
 * edits trigger the push, while Applied notifications from a roof window or chimney trigger the
 * pull.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Diagnostics;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct;
using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;

using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.Elements.Beams
{
  /// <summary>
  /// Dieses Dachelement beschreibt Auskleidungshoelzer der Dachfenster oder der Schornstein.
  /// </summary>
  [Serializable]
  public class BeamTrimmerJoint
    : BaseNcBeam
  {
    //Statische Member-Variablen
    private static BaseNcBeamProperties m_staticProperties = null;

    /// <summary>
    /// standard constructor
    /// </summary>
    /// <param name="doc"> Document</param>
    /// <param name="properties">Eigenschaften des Balkens</param>
    public BeamTrimmerJoint(Brivelin.CyCore.Document doc
      , BaseNcBeamProperties properties)
      : base(doc, properties)
    {
    }

    /// <summary>
    /// copy-constructor
    /// </summary>
    /// <param name="src">source object</param>
    public BeamTrimmerJoint(BeamTrimmerJoint src)
      : base(src)
    {
    }
    #region Serializable
    ///<summary>
    ///Constructor for Loadinginformation. Is needen by (de)serialisation
    ///</summary>
    public BeamTrimmerJoint(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// for Serializinginformation
    /// </summary>
    public override void GetObjectData(SerializationInfo info,
      StreamingContext context)
    {
      // The class adds no fields of its own, so the base state is all that gets written.
      base.GetObjectData(info, context);
    }
    #endregion

    /// <summary>
    /// Klont das Element
    /// </summary>
    public override object Clone()
    {
      BeamTrimmerJoint clone = new BeamTrimmerJoint(this);

      // A fresh GUID gives the copy an identity of its own, so it is a new element and not a
      // second entry for the source.
      clone.objectGuid = Guid.NewGuid();

      return (object)clone;
    }


    /// <summary>
    /// Klont das Element für Undo/Redo
    /// </summary>
    /// <returns></returns>
    public override object CloneUndo()
    {
      // Unlike Clone, no new objectGuid is assigned, so the undo copy keeps the identity the copy
      // constructor gives it.
      BeamTrimmerJoint clone = new BeamTrimmerJoint(this);

      return (object)clone;
    }

    /// <summary>
    /// Hoole den Namen des Typs des Objects
    /// </summary>
    /// <param name="nameCase">erwuenschte Gross/Kleinschreibung des Typnamens.</param>
    /// <returns>Gibt den Typnamen des Objects zurueck.</returns>
    public override string GetTypeName(TypeNameCase nameCase)
    {
      switch (nameCase)
      {
        case TypeNameCase.none:
        case TypeNameCase.firstUpper:
          return ResourceHelper.GetString("strTrimmerJoint");
        // Only lowerAll maps to the plural resource key; none, firstUpper, upperAll and any other
        // value use the singular key.
        case TypeNameCase.lowerAll:
          return ResourceHelper.GetString("strTrimmerJoints");
        case TypeNameCase.upperAll:
          return ResourceHelper.GetString("strTrimmerJoint");
        default:
          return ResourceHelper.GetString("strTrimmerJoint");
      }
    }

    /// <summary>
    /// Should return type object than are association to the element.
    /// </summary>
    public override object GetRebuildElement(object sender, TreeMutationReason reason)
    {
      // A newly added trimmer records its side as manually shaped in the referenced element's
      // replacement settings.
      if (reason == TreeMutationReason.Added)
      {
        UpdateValue(true);
      }

      return base.GetRebuildElement(sender, reason);
    }

    /// <summary>
    /// Let end children know, that there properties has been changedOnApplied
    /// </summary>
    protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
    {
      // Mirrors the beam's own geometrical manual bit into the replacement setting for its side
      // before the base class notifies children, so both hold the same value after an apply.
      if (IsManuel(ComponentManuelFlags.geometrical))
      {
        UpdateValue(true);
      }
      else
      {
        UpdateValue(false);
      }

      base.OnAppliedData(eventArgs);
    }
    /// <summary>
    /// Ist das Objekt in der Lage eine bestimmte Modification zu akzeptieren?
    /// </summary>
    /// <returns>Gibt true wenn das Objekt modifiziert werden kann.</returns>
    public override bool IsMutableBy(Modifications modification)
    {
      // Only additions are accepted; any modification mask without the onObjectAdd bit is refused.
      if (FlagSet.AnyFlagsSet(modification, Modifications.onObjectAdd))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Notification von einem Object das der Sohn mal was an sich selber geaendert ist.
    /// </summary>
    /// <param name="eventArgs">EventArgs von denen man weisse was sich geaendert haben koennte.</param>
    protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
    {
      base.OnBaseObjectNotification(eventArgs);

      BaseObjectEventDescription eventDescription = eventArgs.Description;

      // Only Applied notifications are handled, and only from a roof window or chimney sender;
      // this is the pull direction, copying the stored per-side flag into the beam's ManuelStatus.
      if (eventDescription == BaseObjectEventDescription.Applied)
      {
        BaseRoofWindow roofWindow = eventArgs.Sender as BaseRoofWindow;

        if (roofWindow != null)
        {
          // If the roof window carries no TimberReplacementProperties, the beam's status is left
          // unchanged.
          TimberReplacementProperties prop
            = roofWindow.Properties.GetTypedObject(typeof(TimberReplacementProperties)) as TimberReplacementProperties;
          if (prop != null)
          {
            UpdateValue(prop);
          }
        }

        BaseChimney chimney = eventArgs.Sender as BaseChimney;

        if (chimney != null)
        {
          TimberReplacementProperties prop = null;
          foreach (BaseProperties p in chimney.Properties)
          {
            TimberReplacementProperties rp = p as TimberReplacementProperties;
            if (rp != null)
            {
              // Selection here is narrower than in UpdateValue(bool). A tie-piece trimmer takes
              // the first TiePiece entry, and any other trimmer only the first Rafter entry, with
              // no Undefined or TiePiece fallback. So a chimney holding only those entries leaves
              // the beam's flag untouched.
              if (IsTiePieceTrimmer)
              {
                if (rp.Type != eReplacementTypes.TiePiece) continue;

                prop = rp;
                break;
              }
              else
              {
                if (rp.Type == eReplacementTypes.Rafter)
                {
                  prop = rp;
                  break;
                }
              }
            }
          }

          if (prop != null)
          {
            UpdateValue(prop);
          }
        }
      }
    }

    void UpdateValue(TimberReplacementProperties prop)
    {
      // Without a "Position" attribute, or with a value other than the four side codes, the beam's
      // status stays as it is.
      NcAttribute pos = Bough.Attributes.Find("Position");
      if (pos == null) return;

      if (pos.mVal == "Top")
      {
        SetFlag(BeamProperties, prop.GeometricManuelTop);
      }
      else if (pos.mVal == "Lft")
      {
        SetFlag(BeamProperties, prop.GeometricManuelLft);
      }
      else if (pos.mVal == "Rgt")
      {
        SetFlag(BeamProperties, prop.GeometricManuelRgt);
      }
      else if (pos.mVal == "Btm")
      {
        SetFlag(BeamProperties, prop.GeometricManuelBtm);
      }
    }

    /// <summary>
    /// Sets or clears only the geometrical bit of ManuelStatus and leaves every other bit
    /// unchanged.
    /// </summary>
    void SetFlag(BaseNcBeamProperties prop, bool manuell)
    {
      if (manuell)
      {
        prop.ManuelStatus |= (int)ComponentManuelFlags.geometrical;
      }
      else
      {
        // ManuelStatus is a property, and C# cannot pass a property by ref, so the value is copied
        // to a local, cleared there and written back.
        int status = prop.ManuelStatus;
        FlagSet.RemoveFlag(ref status, (int)ComponentManuelFlags.geometrical);
        prop.ManuelStatus = status;
      }
    }

    /// <summary>
    /// Ist der Balken ein Klemmbrettholz oder ein Tie Piece
    /// </summary>
    public bool IsTiePieceTrimmer
    {
      get
      {
        try
        {
          // Only the attribute's presence counts, not its value. If Bough is null the lookup
          // throws, the exception is swallowed and false is returned.
          return Bough.Attributes.Find("TiePieceLayer") != null;
        }
        catch
        { }

        return false;
      }
    }

    /// <summary>
    /// Selektierte Layer des Auskleidungsholzes / Tie Piece
    /// </summary>
    public int TiePieceLayerIndex
    {
      get
      {
        try
        {
          NcAttribute tpLay = Bough.Attributes.Find("TiePieceLayer");

          if (tpLay != null)
          {
            // The attribute holds text, so "2" yields 2. A value that int.Parse rejects, such as
            // "x" or a number beyond int range, is caught and yields -1, as does a missing
            // attribute.
            return int.Parse(tpLay.mVal);
          }
        }
        catch
        {
          return -1;
        }

        return -1;
      }

      set
      {
        // Writing any value, even -1, creates the attribute when it is absent, which makes
        // IsTiePieceTrimmer true from then on.
        NcAttribute tpLay = Bough.Attributes.Find("TiePieceLayer");

        if (tpLay != null)
        {
          tpLay.mVal = value.ToString();
        }
        else
        {
          Bough.Attributes.Add(new NcAttribute("TiePieceLayer", value.ToString(), false));
        }
      }
    }

    /// <summary>
    /// Update Geometrische Manuelldaten im ReplacementProperty
    /// </summary>
    /// <param name="val"></param>
    internal void UpdateValue(bool val)
    {
      try
      {
        // This is the push direction: the value lands in the replacement settings of whichever
        // element FindChimneyOrRoofWindow resolves from the beam's references.
        AECElement rep = FindChimneyOrRoofWindow();
        if (rep != null)
        {
          TimberReplacementProperties prop = null;

          // Any resolved element that is not a roof window is treated as a chimney, and its
          // properties are scanned as a collection.
          if (rep is BaseRoofWindow)
          {
            prop = rep.Properties.GetTypedObject(typeof(TimberReplacementProperties)) as TimberReplacementProperties;
          }
          else
          {
            // Chimneys can carry several replacement settings, one per timber type. A tie-piece
            // trimmer only takes the TiePiece entry. Any other trimmer takes the first Rafter or
            // Undefined entry in collection order, and falls back to a TiePiece entry only when
            // neither is present.
            foreach (AECProperties p in rep.Properties)
            {
              TimberReplacementProperties rp = p as TimberReplacementProperties;
              if (rp != null)
              {
                if (IsTiePieceTrimmer)
                {
                  if (rp.Type != eReplacementTypes.TiePiece) continue;

                  prop = rp;
                  break;
                }
                else
                {
                  if (rp.Type == eReplacementTypes.Rafter)
                  {
                    prop = rp;
                    break;
                  }
                  else if (rp.Type == eReplacementTypes.Undefined)
                  {
                    prop = rp;
                    break;
                  }
                  else if (rp.Type == eReplacementTypes.TiePiece)
                  {
                    // Only the first TiePiece entry is kept, and a later Rafter or Undefined entry
                    // still overrides it. For entries [TiePiece, Undefined], a non-tie-piece
                    // trimmer ends with the Undefined entry.
                    if (prop == null) prop = rp;
                  }
                }
              }
            }
          }

          if (prop != null)
          {
            // A missing or unknown Position leaves all four GeometricManuel values of the chosen
            // entry unchanged.
            NcAttribute pos = BeamProperties.Bough.Attributes.Find("Position");
            if (pos != null)
            {
              if (pos.mVal == "Top")
              {
                prop.GeometricManuelTop = val;
              }
              else if (pos.mVal == "Btm")
              {
                prop.GeometricManuelBtm = val;
              }
              else if (pos.mVal == "Lft")
              {
                prop.GeometricManuelLft = val;
              }
              else if (pos.mVal == "Rgt")
              {
                prop.GeometricManuelRgt = val;
              }
            }
          }
        }
      }
      catch(Exception ex) { Logging.Log(this, ex.StackTrace); }
    }

    /// <summary>
    /// Hat der Balken eine Referenz auf das Ersatz-Element?
    /// </summary>
    public bool HasReferenceToReplacement(AECElement repEle)
    {
      // Public entry to the inherited HasReferenceTo check, so callers can test whether this
      // trimmer points at a given roof window or chimney.
      return HasReferenceTo(repEle);
    }

    /// <summary>
    /// Reagiert auf Aenderungen der Knoten und aktualisiert die geometrischen Manuelldaten
    /// </summary>
    public override void UpdateModified(BaseObjectEventArgs eventArgs)
    {
      try
      {
        // Base handling runs first; only notifications sent by node elements are examined after
        // that.
        base.UpdateModified(eventArgs);

        if (eventArgs.Sender is AECNcNodeElement)
        {
          switch (eventArgs.Description)
          {
            case BaseObjectEventDescription.Applied:
              {
                // Without a parent roof shape the Applied case ends here, because break leaves the
                // switch.
                BaseRoofShape roof = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                if (roof == null) break;

                BaseObjectCollList roofWindows = roof.FindChildren(typeof(BaseRoofWindow), false);
                if (roofWindows != null && roofWindows.Count > 0)
                {
                  foreach (IBaseObject obj in roofWindows)
                  {
                    BaseRoofWindow roofWindow = (BaseRoofWindow)obj;
                    // The loop only decides whether to call UpdateValue(true). That call finds its
                    // own target through FindChimneyOrRoofWindow instead of using roofWindow, and
                    // each match repeats the same write.
                    if (HasReferenceTo(roofWindow)
                      && roofWindow.Properties.GetTypedObject(typeof(TimberReplacementProperties)) is TimberReplacementProperties)
                    {
                      UpdateValue(true);
                      Trace.WriteLine("Dachfenster gefunden.");
                    }
                  }
                }

                BaseObjectCollList chimneys = null;
                // FindChimneys fills the list through the ref argument; a null or empty result
                // ends the case.
                roof.FindChimneys(ref chimneys);
                if (chimneys == null || chimneys.Count <= 0) break;

                foreach (IBaseObject obj in chimneys)
                {
                  BaseChimney chimney = (BaseChimney)obj;
                  if (!HasReferenceTo(chimney)) continue;

                  TimberReplacementProperties prop = null;
                  foreach (BaseProperties p in chimney.Properties)
                  {
                    TimberReplacementProperties rp = p as TimberReplacementProperties;
                    if (rp != null)
                    {
                      // Same narrow choice as in OnBaseObjectNotification: TiePiece for a
                      // tie-piece trimmer, otherwise Rafter only, with no Undefined fallback.
                      if (IsTiePieceTrimmer)
                      {
                        if (rp.Type != eReplacementTypes.TiePiece) continue;

                        prop = rp;
                        break;
                      }
                      else
                      {
                        if (rp.Type == eReplacementTypes.Rafter)
                        {
                          prop = rp;
                          break;
                        }
                      }
                    }
                  }

                  if (prop != null)
                  {
                    UpdateValue(true);
                    Trace.WriteLine("Schornstein gefunden.");
                  }
                }
              }
              break;
            // Any Modified notification from a node element marks the beam's side as manual
            // without first looking for a referencing roof window or chimney.
            case BaseObjectEventDescription.Modified:
              UpdateValue(true);
              break;
          }
        }
      }
      catch (Exception ex) { Logging.Log(this, ex.StackTrace); }
    }

    /// <summary>
    /// Update ReplacementProperty-Reference 
    /// </summary>
    /// <param name="repEle">ReplacementProperty refence Element</param>
    internal void UpdateValue(AECElement repEle)
    {
      // Removing an existing reference before adding it lets the call work whether or not the beam
      // already points at repEle; failures are only logged.
      try
      {
        //Update associate Element 
        if (HasReferenceTo(repEle))
        {
          RemoveReferenceTo(repEle);
        }

        AddReferenceTo(repEle);
      }
      catch (Exception ex) { Logging.Log(this, ex.StackTrace); }
    }


    /// <summary>
    /// Resolves the roof window or chimney this trimmer belongs to by walking ReferencedGuids in
    /// order and returning the first GUID that the parent roof's document maps to an AECElement. It
    /// returns null when there is no parent BaseRoofShape or no GUID resolves, and also after
    /// logging an exception.
    /// </summary>
    internal AECElement FindChimneyOrRoofWindow()
    {
      try
      {
        BaseRoofShape roof = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

        if (roof != null)
        {
          foreach (Guid gid in ReferencedGuids)
          {
            // A key that resolves to nothing, or to something that is not an AECElement, is passed
            // over, and the next GUID is tried.
            AECElement aecEle = roof.mDoc.GetByKey(gid) as AECElement;

            if (aecEle != null)
            {
              return aecEle;
            }
            else
            {
              foreach (AECElement ele in roof.Children)
              {
                if ((object)ele == (object)gid)
                {
                  return ele;
                }
              }
            }
          }
        }

        return null;
      }
      catch (Exception ex) { Logging.Log(null, ex.StackTrace); return null; }
    }
    #region internal Properties-Management

    //Damit nicht für jeden Balken eigene Eigenschaften angelegt werden. 
    internal static BaseNcBeamProperties GetTrimmerPropertiesInterface(AECElement aecEle, eTrimmerLocation trimLoc)
    {
      BaseNcBeamProperties prop = null;

      try
      {
        if(aecEle != null)
        {
          switch (trimLoc)
          {
            case eTrimmerLocation.left:
            case eTrimmerLocation.right:
            case eTrimmerLocation.top:
            case eTrimmerLocation.bottom:
              Trace.WriteLine("Me TO-DO: Properties vom BaseRoofWindow lesen");
              break;
          }
        }

        if (prop == null)
        {
          // This cache is filled once and then shared, so every trimmer asking for properties gets
          // the same BaseNcBeamProperties instance, and a change made through one is seen by all
          // holders.
          if (m_staticProperties == null)
          {
            // The registered default from Application.BaseProps is preferred; a FreeTimber
            // instance for this class is built only when none is found.
            m_staticProperties = Application.BaseProps.FindBaseProperties(typeof(BaseNcBeamProperties), 0) as BaseNcBeamProperties;

            if (m_staticProperties == null)
            {
              m_staticProperties = new BaseNcBeamProperties(typeof(BeamTrimmerJoint), eNcBeamTypes.FreeTimber, true);
            }
          }

          prop = m_staticProperties;
        }

        // If any step throws, the catch returns a fresh FreeTimber instance that is not stored in
        // m_staticProperties.
        return prop;
      }
      catch (Exception ex) { Logging.Log(null, ex.StackTrace); return new BaseNcBeamProperties(typeof(BeamTrimmerJoint), eNcBeamTypes.FreeTimber, true); }
    }
    #endregion

    #region (abstract BaseNcBeam) Properties
    /// <summary>
    /// liefert den EnumTyp des Balkens beim Zeichnen
    /// </summary>
    public override eBeamDrawingType BeamDrawingType
    { get { return eBeamDrawingType.eBeamTrimmerJoint; } }

    /// <summary>
    /// Cross-section size and texture placement come straight from the beam's properties, so
    /// trimmers sharing one properties instance also share these values.
    /// </summary>
    public override double CrossSectionHeight
    {
      get { return BeamProperties.Height; }
    }

    public override double CrossSectionWidth 
    {
      get { return BeamProperties.Width; }
    }

    public override Transform3D TextureTransform 
    {
      get { return BeamProperties.TextureTransform; }
    }

    #endregion // (abstract BaseNcBeam) Properties
  }
}
