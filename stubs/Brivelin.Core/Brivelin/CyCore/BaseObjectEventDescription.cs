// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>What happened to an object of a document's model.</summary>
    public enum BaseObjectEventDescription
    {
        Add,
        Set,
        Delete,
        RemoveFromBatch,
        UndoRemoveFromBatch,
        NULL,
        CHANGE,
        Applied,
        Modified,
        Removed,
        GeometricModified,
        GeometricHoleModified,
        ContentModified,
        AttributeModified,
        ReferenceInserted,
        ReferenceRemoved,
        ClipZoneChanged,
        SubJointChanged,
        DetailsChanged,
        Moved,
        MovedHandleOnly,
        eDialog,
        eUpdate,
        eChangedObject,
        Inserted,
        Erased,
        Incremental_Modification,
        Complete_Modification,
    }
}
