using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;

namespace Brivelin.ZenlaFen.DocMan
{
    /// <summary>
    /// Writes a document file: a signature, then the document's model objects and foils through the
    /// serialisation that the element classes implement.
    /// </summary>
    public class DocumentWriter : IFileWriter
    {
        internal const string FileSignature = "Brivelin.ZenlaFen.Document";

        internal static readonly string[] DocumentExtensions = { ".cyc" };

        public string[] Extensions
        {
            get { return DocumentExtensions; }
        }

        public string Description
        {
            get { return ResourceHelper.GetString("strDocumentFileType"); }
        }

        public void Write(string fileName, object data)
        {
            var document = data as Document;
            if (document == null)
            {
                throw new BaseArgumentNullException("data");
            }
            // The file is written to a temporary name first, so a failed write leaves the old file intact.
            string tempName = fileName + ".tmp";
            try
            {
                using (var stream = File.Create(tempName))
                {
                    new BinaryWriter(stream).Write(FileSignature);
                    new BinaryFormatter().Serialize(stream, document.GetDocumentData());
                }
            }
            catch
            {
                // A failed write leaves no temporary file behind either.
                File.Delete(tempName);
                throw;
            }
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            File.Move(tempName, fileName);
        }
    }
}
