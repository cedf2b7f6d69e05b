/*
 * Represents one referenced 3D object file of an import. It holds the file name as stored
 * (relative or absolute), a flag for whether the file was found, and the scene node once loaded.
 * CheckExistence and LoadObject both turn a relative name into an absolute one through the
 * application's object paths before touching the disk. ReplaceItem lets the user pick another file
 * through an open dialog and stores the new name. ReplaceableItemsListBox calls ReplaceItem and
 * uses Text and IsMissing to draw the entry.
 */
using System;
using System.IO;
using Brivelin.CyUtil.IO;
using Brivelin.CyGUI;
using Brivelin.CyVisu.Public;
using System.Windows.Forms;
using Brivelin.PlugIns.AcpLoader;

namespace AcpImport
{
    internal class ObjectFileItem : ICloneable, IReplaceableItem
    {
        #region Private and protected members

        private string fileName;
        private bool fileExists;
        private ISceneNode meshObject;

        #endregion

        #region Constructors

        public ObjectFileItem(string fileName)
        {
            this.fileName = fileName;
        }

        public ObjectFileItem(ObjectFileItem source)
        {
            this.fileName = source.fileName;
            this.fileExists = source.fileExists;
            // The scene node reference is shared with the source rather than loaded anew.
            this.meshObject = source.meshObject;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new ObjectFileItem(this);
        }

        #endregion

        #region IReplaceableItem Members

        public string Text
        {
            get
            {
                return fileName;
            }
        }

        public bool IsMissing
        {
            get
            {
                return !fileExists;
            }
        }

        public bool ReplaceItem(object parent, int index)
        {
            // Returns false without showing a dialog when no IO handler is registered for 3D
            // objects.
            IORegister objectIO = IOManager.IORegistry[CyFileType.Visu3DObject];
            if (objectIO == null)
                return false;

            CyOpenFileDialog objectDlg = new CyOpenFileDialog(CyFileType.Visu3DObject);

            // Preselects the current file only when its resolved path exists on disk.
            string oldAbsolutePath = objectIO.DefaultPaths.GetAbsolutePath(fileName);
            if (!string.IsNullOrEmpty(oldAbsolutePath) && File.Exists(oldAbsolutePath))
            {
                objectDlg.InitialFile = oldAbsolutePath;
            }

            if (DialogResult.OK == objectDlg.ShowDialog(Brivelin.CyCore.Application.MDIWindow))
            {
                string newUseRelativePath = objectIO.DefaultPaths.GetRelativePath(objectDlg.ChosenFile);
                // Stores the relative form when GetRelativePath returns one, else the full chosen
                // path; fileExists is left as it was, so IsMissing changes only after
                // CheckExistence runs again.
                fileName = newUseRelativePath ?? objectDlg.ChosenFile;
                return true;
            }

            return false;
        }

        #endregion

        #region Methods

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public bool FileExists
        {
            get
            {
                return fileExists;
            }
        }

        public ISceneNode MeshObject
        {
            get
            {
                return meshObject;
            }
        }

        public void CheckExistence()
        {
            fileExists = false;
            string absolutePath = fileName;
            if (PathListItem.IsRelativePath(fileName))
            {
                // Resolves here through the application settings' object paths, whereas
                // ReplaceItem goes through the IO handler's DefaultPaths.
                absolutePath = Brivelin.CyCore.Application.Settings.Path.ObjectPaths.GetAbsolutePath(fileName);
            }
            if (!String.IsNullOrEmpty(absolutePath))
            {
                fileExists = File.Exists(absolutePath);
            }
        }

        public void LoadObject()
        {
            if (meshObject != null)
            {
                // Only logs; loading still goes on and the field takes the newly loaded node.
                Brivelin.CyUtil.Logging.Log(this, "LoadObject", "Object already loaded!", Brivelin.CyUtil.LoggingType.Warning);
            }

            string absolutePath = fileName;
            if (PathListItem.IsRelativePath(fileName))
            {
                absolutePath = Brivelin.CyCore.Application.Settings.Path.ObjectPaths.GetAbsolutePath(fileName);
            }

            meshObject = SceneManager.LoadSceneNode(absolutePath);
        }

        public void DisposeObject()
        {
            if (meshObject != null)
            {
                SceneManager.DisposeSceneNode(meshObject);
                meshObject = null;
            }
        }
        #endregion
    }
}
