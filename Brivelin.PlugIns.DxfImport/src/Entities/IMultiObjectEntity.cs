using Brivelin.CyCore.V2D;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// An entity that delivers further 2D objects besides its main one: one object, or a list
    /// when <see cref="DeliversObjectList"/> is set.
    /// </summary>
    public interface IMultiObjectEntity
    {
        bool DeliversObjectList { get; }

        V2DObject CreateAdditionalV2DObject();

        V2DObjectList CreateAdditionalV2DObjectList();
    }
}
