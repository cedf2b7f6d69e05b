// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>The kind of object a library object file holds.</summary>
    public enum CygObjectType
    {
        MESH_OBJECT,
        CYM_OBJECT,
        LIB3D_OBJECT,
        DYNAWIND_OBJECT,
    }
}
