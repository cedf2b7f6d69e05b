/*
 * Opens a document file and checks that its leading string matches the writer's signature. It then
 * deserialises the rest of the same stream into document data and attaches that data to a new
 * Document.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;

namespace Brivelin.ZenlaFen.DocMan
{
    /// <summary>
    /// Reads a document file: the document's model objects and foils, rebuilt through the serialisation
    /// that the element classes implement.
    /// </summary>
    public class DocumentLoader : IFileLoader
    {
        public string[] Extensions
        {
            get { return DocumentWriter.DocumentExtensions; }
        }

        public string Description
        {
            get { return ResourceHelper.GetString("strDocumentFileType"); }
        }

        public object Load(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                var header = new BinaryReader(stream);
                // The signature is read as a length-prefixed string at the start of the stream. A
                // mismatch throws with the file name before any deserialisation runs.
                if (header.ReadString() != DocumentWriter.FileSignature)
                {
                    throw new BaseArgumentException(string.Format(ResourceHelper.GetString("strNoDocumentFile"), fileName), "fileName");
                }
                var data = (DocumentData)new BinaryFormatter().Deserialize(stream);
                var document = new Document();
                document.SetDocumentData(data);
                return document;
            }
        }
    }
}
