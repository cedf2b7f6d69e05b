// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A document event that the handler may cancel (a document being loaded).</summary>
    public class DocumentCancelEventArgs : DocumentEventArgs
    {
        public DocumentCancelEventArgs(Document document) : base(document)
        {
        }

        public bool Cancel { get; set; }
    }
}
