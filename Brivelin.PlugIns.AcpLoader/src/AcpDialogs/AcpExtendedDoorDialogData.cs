/*
 * Bundles the settings of two door leaves, an inside one (built with `true`) and an outside one
 * (built with `false`), into one dialog data object. Both `AcpExtendedDoorData` objects are
 * created once and never replaced. Copying, `Clone` and `CopyValuesTo` all copy door values into
 * existing instances. `ReadDefaults` and `WriteDefaults` hand each door its own subcategory of the
 * configuration by swapping `eventArgs.ConfigCategory` before calling the door. `AddDialogPages`
 * builds one page per door and binds it to the same instance this object holds, so anything typed
 * on a page lands directly in these fields.
 */
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace AcpDialogs {
    internal class AcpExtendedDoorDialogData : Brivelin.CyGUI.Base.CyDialogData, System.ICloneable, Brivelin.CyGUI.Base.ICyDialogDefaultsProvider, Brivelin.CyGUI.Base.ICyDialogPageProvider {
    /// <summary>
    /// Readonly because the pages built in `AddDialogPages` keep references to these exact objects;
    /// values must be copied in with `CopyValuesFrom`, never by swapping the object.
    /// </summary>
    private readonly Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData doorInside;
    private readonly Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData doorOutside;
    public AcpExtendedDoorDialogData() {
        doorInside = new Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData(true);
        doorOutside = new Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData(false);
    }
    /// <summary>
    /// Each door gets a fresh instance copied from the source's door, so the clone shares no door
    /// object with `source`.
    /// </summary>
    public AcpExtendedDoorDialogData(AcpExtendedDoorDialogData source) : base(source) {
        if (source == null) {
            throw new BaseArgumentNullException("source");
        } else {
            doorInside = new Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData(source.doorInside);
            doorOutside = new Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData(source.doorOutside);
            return;
        }
    }
    public Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData DoorInside {
        get {
            return doorInside;
        }
    }
    public Brivelin.PlugIns.AcpLoader.AcpExtendedDoorData DoorOutside {
        get {
            return doorOutside;
        }
    }
    public override string DialogTitle {
        get {
            return Brivelin.PlugIns.AcpLoader.ResourceHelper.GetString("strAcpExtendedData");
        }
    }
    /// <summary>
    /// Copying onto itself does nothing. Any destination that is not this type throws, and a valid
    /// one receives both doors' values in place.
    /// </summary>
    public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination) {
        if (destination == null) {
            throw new BaseArgumentNullException("destination");
        } else if (destination != this) {
            AcpExtendedDoorDialogData data = destination as AcpExtendedDoorDialogData;
            if (data == null) {
                throw new BaseArgumentException("Parameter has not type 'AcpExtendedData'.", "destination");
            } else {
                CopyDoorsTo(data);
                return;
            }
        }
    }
    public override object Clone() {
        return new AcpExtendedDoorDialogData(this);
    }
    /// <summary>
    /// The subcategories are looked up with a second argument of `false` and checked for null, so a
    /// missing "DoorInside" or "DoorOutside" leaves that door unchanged. `eventArgs.ConfigCategory`
    /// is overwritten and not restored, so afterwards it points at the last subcategory found. The
    /// result is `false` only when no category is given.
    /// </summary>
    public virtual bool ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs) {
        CyConfigCategory category = eventArgs.ConfigCategory;
        if (category == null) {
            return false;
        } else {
            CyConfigCategory insideCategory = category.Categories["DoorInside", false];
            if (insideCategory != null) {
                eventArgs.ConfigCategory = insideCategory;
                doorInside.ReadDefaults(eventArgs);
            }
            CyConfigCategory outsideCategory = category.Categories["DoorOutside", false];
            if (outsideCategory != null) {
                eventArgs.ConfigCategory = outsideCategory;
                doorOutside.ReadDefaults(eventArgs);
            }
            return true;
        }
    }
    /// <summary>
    /// The subcategories are looked up with `true` here, unlike `ReadDefaults`. The results the
    /// doors return are dropped, and only the parent configuration's `PersistChanges` decides the
    /// return value.
    /// </summary>
    public virtual bool WriteDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs) {
        CyConfigCategory category = eventArgs.ConfigCategory;
        if (category == null) {
            return false;
        } else {
            CyConfigCategory insideCategory = category.Categories["DoorInside", true];
            if (insideCategory != null) {
                eventArgs.ConfigCategory = insideCategory;
                doorInside.WriteDefaults(eventArgs);
            }
            CyConfigCategory outsideCategory = category.Categories["DoorOutside", true];
            if (outsideCategory != null) {
                eventArgs.ConfigCategory = outsideCategory;
                doorOutside.WriteDefaults(eventArgs);
            }
            return category.Configuration.PersistChanges();
        }
    }
    /// <summary>
    /// Pages are added inside first, then outside. They go under `ParentPageNode` when one is
    /// given, otherwise at the top of `PageContainer`. Each page gets a reference to a door field,
    /// not a copy.
    /// </summary>
    public bool AddDialogPages(Brivelin.CyGUI.Base.CyDialogPageArgs args) {
        if (args == null) {
            return false;
        } else {
            Brivelin.PlugIns.AcpLoader.AcpExtendedDoorPage insidePage = new Brivelin.PlugIns.AcpLoader.AcpExtendedDoorPage();
            insidePage.ListImage = Brivelin.PlugIns.AcpLoader.ResourceHelper.LoadBitmap("imgDoorInside32");
            insidePage.TreeImage = Brivelin.PlugIns.AcpLoader.ResourceHelper.LoadBitmap("imgDoorInside16");
            insidePage.SetDataReference(doorInside);
            insidePage.Text = Brivelin.PlugIns.AcpLoader.ResourceHelper.GetString("strDoorInside");
            Brivelin.PlugIns.AcpLoader.AcpExtendedDoorPage outsidePage = new Brivelin.PlugIns.AcpLoader.AcpExtendedDoorPage();
            outsidePage.ListImage = Brivelin.PlugIns.AcpLoader.ResourceHelper.LoadBitmap("imgDoorOutside32");
            outsidePage.TreeImage = Brivelin.PlugIns.AcpLoader.ResourceHelper.LoadBitmap("imgDoorOutside16");
            outsidePage.SetDataReference(doorOutside);
            outsidePage.Text = Brivelin.PlugIns.AcpLoader.ResourceHelper.GetString("strDoorOutside");
            if (args.ParentPageNode != null) {
                args.ParentPageNode.PageNodes.Add(insidePage);
                args.ParentPageNode.PageNodes.Add(outsidePage);
            } else {
                args.PageContainer.PageNodes.Add(insidePage);
                args.PageContainer.PageNodes.Add(outsidePage);
            }
            return true;
        }
    }
    /// <summary>
    /// Reaches into the destination's private door fields directly. This works because both objects
    /// are the same class.
    /// </summary>
    private void CopyDoorsTo(AcpExtendedDoorDialogData destination) {
        destination.doorInside.CopyValuesFrom(doorInside);
        destination.doorOutside.CopyValuesFrom(doorOutside);
    }
}
}
