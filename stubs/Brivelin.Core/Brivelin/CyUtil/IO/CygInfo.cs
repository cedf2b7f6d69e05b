// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>The content of a library object file's information chunk.</summary>
    public class CygInfo
    {
        public CygInfo(CygObjectType objectType)
        {
            ObjectType = objectType;
        }

        public CygObjectType ObjectType { get; }
    }
}
