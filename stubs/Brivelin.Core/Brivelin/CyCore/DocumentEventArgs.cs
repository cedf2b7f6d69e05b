// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>A document event: the document concerned.</summary>
    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }
}
