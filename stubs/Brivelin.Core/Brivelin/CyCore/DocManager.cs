// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore
{
    /// <summary>
    /// The open documents and their views: creates, opens (through the loaders registered for documents),
    /// saves (through the writers), closes them, and tells which document and view are active.
    /// </summary>
    public class DocManager
    {
        private readonly List<Document> m_documents = new List<Document>();
        private Document m_activeDocument;
        private IView m_activeView;
        private int m_newDocumentCount;

        public event DocumentEventHandler DocumentCreated;
        public event DocumentCancelEventHandler DocumentLoading;
        public event DocumentEventHandler DocumentLoaded;
        public event DocumentCancelEventHandler DocumentWriting;
        public event DocumentEventHandler DocumentWritten;
        public event DocumentEventHandler DocumentClosed;
        public event DocumentEventHandler ActiveDocumentChanged;
        public event ViewEventHandler ActiveViewChanged;
        public event ViewEventHandler ViewCreated;
        public event ViewCancelEventHandler ViewClosing;
        public event ViewEventHandler ViewClosed;
        public event ViewEventHandler ActiveViewFoilChanged;
        public event ViewEventHandler ViewVisibilityChanged;

        /// <summary>Adds to this manager's events the handlers of <paramref name="previous"/>'s that <paramref name="which"/> picks and that they lack.</summary>
        internal void TakeSubscriptions(DocManager previous, Predicate<Delegate> which)
        {
            DocumentCreated = Take(DocumentCreated, previous.DocumentCreated, which);
            DocumentLoading = Take(DocumentLoading, previous.DocumentLoading, which);
            DocumentLoaded = Take(DocumentLoaded, previous.DocumentLoaded, which);
            DocumentWriting = Take(DocumentWriting, previous.DocumentWriting, which);
            DocumentWritten = Take(DocumentWritten, previous.DocumentWritten, which);
            DocumentClosed = Take(DocumentClosed, previous.DocumentClosed, which);
            ActiveDocumentChanged = Take(ActiveDocumentChanged, previous.ActiveDocumentChanged, which);
            ActiveViewChanged = Take(ActiveViewChanged, previous.ActiveViewChanged, which);
            ViewCreated = Take(ViewCreated, previous.ViewCreated, which);
            ViewClosing = Take(ViewClosing, previous.ViewClosing, which);
            ViewClosed = Take(ViewClosed, previous.ViewClosed, which);
            ActiveViewFoilChanged = Take(ActiveViewFoilChanged, previous.ActiveViewFoilChanged, which);
            ViewVisibilityChanged = Take(ViewVisibilityChanged, previous.ViewVisibilityChanged, which);
        }

        private static T Take<T>(T own, T previous, Predicate<Delegate> which) where T : Delegate
        {
            Delegate result = own;
            if (previous != null)
                foreach (Delegate handler in previous.GetInvocationList())
                    if (which(handler) && (result == null || Array.IndexOf(result.GetInvocationList(), handler) < 0))
                        result = Delegate.Combine(result, handler);
            return (T)result;
        }

        public List<Document> Documents
        {
            get { return m_documents; }
        }

        /// <summary>True while a document is being closed.</summary>
        private Document m_closingDocument;

        /// <summary>Whether the document is being closed (its views close with it).</summary>
        public bool IsClosingDocument(Document document)
        {
            return m_closingDocument != null && m_closingDocument == document;
        }

        public Document ActiveDocument
        {
            get { return m_activeDocument; }
            set
            {
                if (m_activeDocument == value)
                {
                    return;
                }
                m_activeDocument = value;
                // The window's undo and redo lists are those of the active document.
                UndoRedo.UndoManager.ShowInWindow(value);
                // Listeners (the document tree) are told of a document becoming active, not of none being active.
                if (value != null)
                {
                    Raise(ActiveDocumentChanged, value);
                }
            }
        }

        public IView ActiveView
        {
            get { return m_activeView; }
            set
            {
                if (m_activeView == value)
                {
                    return;
                }
                m_activeView = value;
                if (value != null)
                {
                    ActiveDocument = value.Document;
                }
                var handler = ActiveViewChanged;
                if (handler != null && value != null)
                {
                    handler(new ViewEventArgs(value));
                }
            }
        }

        #region New

        /// <summary>A new document with one building of one story, shown in a new 2D view.</summary>
        public Document NewDocument()
        {
            var document = new Document();
            document.Name = string.Format("Document{0}", ++m_newDocumentCount);
            AECManager.CreateEnvironment(document, "Building 1", "Story 1");
            document.Modified = false;
            m_documents.Add(document);
            Raise(DocumentCreated, document);
            // The first view makes the document active, so that the document is shown with its view.
            New2DView(document);
            ActiveDocument = document;
            return document;
        }

        public IView New2DView()
        {
            return New2DView(m_activeDocument);
        }

        public IView New3DView()
        {
            return NewView(m_activeDocument, new ViewMan3D(m_activeDocument), false);
        }

        public IView New3DFullscreenView()
        {
            return NewView(m_activeDocument, new ViewMan3D(m_activeDocument), true);
        }

        private IView New2DView(Document document)
        {
            return NewView(document, new ViewManTopView(document, null), false);
        }

        private IView NewView(Document document, ViewMan viewMan, bool fullscreen)
        {
            if (document == null || Application.MDIParent == null)
            {
                return null;
            }
            return Shown(Application.MDIParent.CreateView(document, viewMan, GetActiveFoil(document), fullscreen));
        }

        /// <summary>Announces a new view and makes it the active one.</summary>
        private IView Shown(IView view)
        {
            if (view != null)
            {
                var handler = ViewCreated;
                if (handler != null)
                {
                    handler(new ViewEventArgs(view));
                }
                ActiveView = view;
            }
            return view;
        }

        /// <summary>The foil new elements go into: the current story's current foil, else the document's first foil.</summary>
        public static BFoil GetActiveFoil(Document document)
        {
            BEnvironment environment = AECManager.GetEnvironment(document);
            if (environment != null && environment.CurrentBuilding != null && environment.CurrentBuilding.CurrentStory != null)
            {
                return environment.CurrentBuilding.CurrentStory.CurrentFoil;
            }
            foreach (IBaseObject baseObject in document.FoilShell.BaseObjectList)
            {
                var foil = baseObject as BFoil;
                if (foil != null && !(foil is BView))
                {
                    return foil;
                }
            }
            var newFoil = new BFoil(document, document.Name);
            document.AddFoil(newFoil, true);
            return newFoil;
        }

        #endregion

        #region Open

        /// <summary>Asks for a document file and opens it.</summary>
        public Document OpenDocument(IWin32Window owner)
        {
            IORegister register = IOManager.IORegistry[CyFileType.Cyc];
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = register.LoadableFileTypes;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }
                return OpenDocument(dialog.FileName);
            }
        }

        /// <summary>Opens a document file through the loader registered for its extension and shows it in a 2D view.</summary>
        public Document OpenDocument(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string fullName = Path.GetFullPath(fileName);
            Document open = m_documents.Find(d => string.Equals(d.DocumentFileName, fullName, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                ActiveDocument = open;
                return open;
            }
            IFileLoader loader = IOManager.IORegistry[CyFileType.Cyc].FindLoaderByExtension(Path.GetExtension(fullName));
            if (loader == null)
            {
                throw new BaseArgumentException(string.Format("No loader reads {0}.", fullName), "fileName");
            }
            // The views' foils and objects read finish reading (OnDeserializationFinished) once the document is shown in its views.
            List<BaseObject> read = BaseObject.ReadObjects = new List<BaseObject>();
            Document document;
            try
            {
                document = loader.Load(fullName) as Document;
            }
            finally
            {
                BaseObject.ReadObjects = null;
            }
            if (document == null)
            {
                return null;
            }
            if (DocumentLoading != null)
            {
                DocumentLoading(new DocumentCancelEventArgs(document));
            }
            document.DocumentFileName = fullName;
            document.Name = Path.GetFileName(fullName);
            document.Modified = false;
            m_documents.Add(document);
            // The document is shown in the views it was saved with (their view managers, foils and ids), a plan view where it
            // had none; the first view makes the document active, and the loaded document is announced with its views.
            foreach (Guid[] view in document.LoadedViews)
            {
                var viewFoil = (BView)document.FindBaseObjectByGuid(view[2]);
                viewFoil.View = Shown(Application.MDIParent.RecreateView(document, document.ViewManContainer[view[1]], view[0], null, view[3], viewFoil));
            }
            read.ForEach(o => o.OnDeserializationFinished());
            foreach (IView view in document.Views)
                view.ViewMap.ViewMan.InsertAllObjects();
            document.Scene.Update(null);
            if (document.Views.Count == 0)
                New2DView(document);
            ActiveDocument = document;
            Raise(DocumentLoaded, document);
            return document;
        }

        #endregion

        #region Save

        /// <summary>Saves the active document; asks for a file when it has none or for "save as".</summary>
        public bool SaveDocument(IWin32Window owner, bool saveAs)
        {
            Document document = m_activeDocument;
            if (document == null)
            {
                return false;
            }
            string fileName = document.DocumentFileName;
            if (saveAs || string.IsNullOrEmpty(fileName))
            {
                using (var dialog = new SaveFileDialog())
                {
                    dialog.Filter = IOManager.IORegistry[CyFileType.Cyc].WritableFileTypes;
                    dialog.FileName = document.Name;
                    if (dialog.ShowDialog(owner) != DialogResult.OK)
                    {
                        return false;
                    }
                    fileName = dialog.FileName;
                }
            }
            SaveDocument(document, fileName);
            return true;
        }

        /// <summary>Writes the document to the file through the writer registered for its extension.</summary>
        public void SaveDocument(Document document, string fileName)
        {
            IORegister register = IOManager.IORegistry[CyFileType.Cyc];
            IFileWriter writer = register.FindWriterByExtension(Path.GetExtension(fileName));
            if (writer == null)
            {
                throw new BaseArgumentException(string.Format("No writer writes {0}.", fileName), "fileName");
            }
            var writing = DocumentWriting;
            if (writing != null)
            {
                writing(new DocumentCancelEventArgs(document));
            }
            writer.Write(fileName, document);
            document.DocumentFileName = Path.GetFullPath(fileName);
            document.Name = Path.GetFileName(fileName);
            document.Modified = false;
            Raise(DocumentWritten, document);
        }

        public void SaveAllDocuments(IWin32Window owner)
        {
            Document active = m_activeDocument;
            foreach (Document document in m_documents.ToArray())
            {
                m_activeDocument = document;
                SaveDocument(owner, false);
            }
            m_activeDocument = active;
        }

        /// <summary>After a fatal error: writes every open document to the temporary folder; returns the files written.</summary>
        public List<string> EmergencySaveAllDocuments()
        {
            var fileNames = new List<string>();
            IORegister register = IOManager.IORegistry[CyFileType.Cyc];
            foreach (Document document in m_documents)
            {
                try
                {
                    IFileWriter writer = register.Writers.Count > 0 ? register.Writers[0] : null;
                    if (writer == null)
                    {
                        continue;
                    }
                    string name = Path.GetFileNameWithoutExtension(document.Name ?? "Document");
                    string fileName = Path.Combine(Path.GetTempPath(), name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + writer.Extensions[0].TrimStart('.'));
                    writer.Write(fileName, document);
                    fileNames.Add(fileName);
                }
                catch (Exception ex)
                {
                    Logging.Log(null, ex);
                }
            }
            return fileNames;
        }

        #endregion

        #region Close

        /// <summary>Closes the active document; a modified one asks whether to save it first.</summary>
        public bool CloseDocument(IWin32Window owner)
        {
            Document document = m_activeDocument;
            if (document == null)
            {
                return false;
            }
            if (document.Modified)
            {
                DialogResult answer = MessageBox.Show(owner, string.Format("Save changes to {0}?", document.Name), Application.ProductName,
                                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Cancel)
                {
                    return false;
                }
                if (answer == DialogResult.Yes && !SaveDocument(owner, false))
                {
                    return false;
                }
            }
            CloseDocument(document);
            return true;
        }

        /// <summary>Closes the document: the active one through CloseDocument(owner), which asks to save it, else without asking.</summary>
        public bool CloseDocument(IWin32Window owner, Document document)
        {
            if (document == m_activeDocument)
            {
                return CloseDocument(owner);
            }
            CloseDocument(document);
            return true;
        }

        /// <summary>Shows a view of a kind a plug-in made (its view manager and view foil) in a new window.</summary>
        public IView NewCustomView(Document document, ViewMan viewMan, BView viewFoil, System.Drawing.Icon icon, BFoil activeFoil)
        {
            IView view = NewView(document, viewMan, false);
            if (view != null)
            {
                viewFoil.View = view;
                document.AddFoil(viewFoil, false);
                view.ViewMap.ViewFoil = viewFoil;
                var form = view.ViewMap.ViewForm;
                if (form != null && icon != null)
                {
                    form.Icon = icon;
                }
                if (activeFoil != null)
                {
                    view.ViewMap.ActiveFoil = activeFoil;
                }
            }
            return view;
        }

        /// <summary>Tells the listeners that the active foil of a view changed.</summary>
        public void OnActiveViewFoilChanged(IView view)
        {
            if (ActiveViewFoilChanged != null)
            {
                ActiveViewFoilChanged(new ViewEventArgs(view));
            }
        }

        /// <summary>Tells the listeners that a view was shown or hidden.</summary>
        public void OnViewVisibilityChanged(IView view)
        {
            if (ViewVisibilityChanged != null)
            {
                ViewVisibilityChanged(new ViewEventArgs(view));
            }
        }

        /// <summary>Closes the document and its views without asking.</summary>
        public void CloseDocument(Document document)
        {
            m_closingDocument = document;
            try
            {
                document.ToolStack.AbortAllTools();
                foreach (IView view in document.Views.ToArray())
                {
                    CloseView(view);
                }
                m_documents.Remove(document);
                document.IsDisposed = true;
                document.Scene.Clear();
                if (m_activeView != null && m_activeView.Document == document)
                {
                    ActiveView = null;
                }
                if (m_activeDocument == document)
                {
                    ActiveDocument = m_documents.Count > 0 ? m_documents[m_documents.Count - 1] : null;
                }
                Raise(DocumentClosed, document);
            }
            finally
            {
                m_closingDocument = null;
            }
        }

        /// <summary>Closes a view of a document and forgets it.</summary>
        public void CloseView(IView view)
        {
            var closing = ViewClosing;
            if (closing != null)
            {
                closing(new ViewCancelEventArgs(view));
            }
            if (Application.MDIParent != null)
            {
                Application.MDIParent.CloseView(view);
            }
            OnViewClosed(view);
        }

        /// <summary>A view window was closed: it leaves its document's views.</summary>
        public void OnViewClosed(IView view)
        {
            if (view.Document == null || !view.Document.Views.Remove(view))
            {
                return;
            }
            if (m_activeView == view)
            {
                ActiveView = null;
            }
            var closed = ViewClosed;
            if (closed != null)
            {
                closed(new ViewEventArgs(view));
            }
        }

        #endregion

        private static void Raise(DocumentEventHandler handler, Document document)
        {
            if (handler != null)
            {
                handler(new DocumentEventArgs(document));
            }
        }
    }
}
