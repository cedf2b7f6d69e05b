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

        /// <summary>The filter of a file dialog for the kinds of file.</summary>
        public string Filter { get; set; }

        public static implicit operator string(FileTypeDescriptionList list)
        {
            return list == null ? null : list.Filter;
        }

        public override string ToString()
        {
            return Filter;
        }
    }
}
