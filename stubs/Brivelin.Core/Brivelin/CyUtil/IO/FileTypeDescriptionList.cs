// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyUtil.IO
{
    /// <summary>Kinds of files.</summary>
    public class FileTypeDescriptionList : List<FileTypeDescription>
    {
        public FileTypeDescriptionList(int capacity) : base(capacity)
        {
        }
    }
}
