// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>What happened to an object of a document's model.</summary>
    public enum BaseObjectEventDescription
    {
        Add,
        Set,
        Delete,
        /// <summary>013's names.</summary>
        ObjectCreated = Add,
        ObjectDeleted = Delete,
        /// <summary>A change of the object was given up.</summary>
        ObjectModifyingAborted = 1000,


        RemoveFromBatch,
        UndoRemoveFromBatch,
        NULL,
        CHANGE,
        Applied,
        Modified,
        ObjectModified = Modified,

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
