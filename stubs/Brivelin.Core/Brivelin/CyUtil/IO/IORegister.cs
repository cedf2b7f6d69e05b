// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brivelin.CyUtil.IO
{
    /// <summary>The loaders and writers registered for one file type.</summary>
    public class IORegister
    {
        public IORegister(CyFileType fileType)
        {
            FileType = fileType;
        }

        public CyFileType FileType { get; }

        /// <summary>The default folders of the file type (a folder named after it).</summary>
        public DefaultPathList DefaultPaths
        {
            get { return m_defaultPaths ?? (m_defaultPaths = new DefaultPathList(FileType.ToString())); }
        }

        private DefaultPathList m_defaultPaths;
        public List<IFileLoader> Loaders { get; } = new List<IFileLoader>();
        public List<IFileWriter> Writers { get; } = new List<IFileWriter>();

        /// <summary>True when a loader of this type reads files with the file's extension.</summary>
        public bool IsSupportedFileType(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && FindLoaderByExtension(Path.GetExtension(fileName)) != null;
        }

        /// <summary>The loader that reads the extension (with or without the dot) or the file name's extension, or null.</summary>
        public IFileLoader FindLoaderByExtension(string extension)
        {
            string ext = Normalize(Path.HasExtension(extension) ? Path.GetExtension(extension) : extension);
            return Loaders.Find(l => Array.Exists(l.Extensions, e => Normalize(e) == ext));
        }

        /// <summary>The writer that writes the extension (with or without the dot), or null.</summary>
        public IFileWriter FindWriterByExtension(string extension)
        {
            string ext = Normalize(extension);
            return Writers.Find(w => Array.Exists(w.Extensions, e => Normalize(e) == ext));
        }

        /// <summary>
        /// The kinds of file the loaders read (extensions with their dot); as text, the filter of a file
        /// dialog for them ("Description|*.ext|...").
        /// </summary>
        public FileTypeDescriptionList LoadableFileTypes
        {
            get
            {
                var list = new FileTypeDescriptionList(Loaders.Count);
                foreach (IFileLoader loader in Loaders)
                {
                    var description = new FileTypeDescription(loader.Description, loader.Extensions.Length);
                    for (int i = 0; i < loader.Extensions.Length; i++)
                    {
                        description.Extensions[i] = "." + Normalize(loader.Extensions[i]);
                    }
                    list.Add(description);
                }
                list.Filter = BuildFilter(Loaders.ConvertAll(l => Tuple.Create(l.Description, l.Extensions)));
                return list;
            }
        }

        /// <summary>The filter of a save dialog for the writers.</summary>
        public string WritableFileTypes
        {
            get { return BuildFilter(Writers.ConvertAll(w => Tuple.Create(w.Description, w.Extensions))); }
        }

        private static string BuildFilter(List<Tuple<string, string[]>> kinds)
        {
            var filter = new StringBuilder();
            foreach (var kind in kinds)
            {
                if (filter.Length > 0)
                {
                    filter.Append('|');
                }
                var patterns = Array.ConvertAll(kind.Item2, e => "*." + Normalize(e));
                filter.Append(kind.Item1).Append('|').Append(string.Join(";", patterns));
            }
            return filter.ToString();
        }

        private static string Normalize(string extension)
        {
            return (extension ?? string.Empty).TrimStart('.').ToLowerInvariant();
        }
    }
}
