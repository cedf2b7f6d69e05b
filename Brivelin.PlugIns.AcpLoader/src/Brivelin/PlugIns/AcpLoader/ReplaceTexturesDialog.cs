/*
 * Lists the texture files of an import in an owner-drawn list box, where clicking an entry calls
 * that item's ReplaceItem. Buttons beside the list open the application settings and search for
 * texture folders. The search reads install locations of related programs from the Windows
 * registry, turns each into a texture folder and keeps those that exist. It hands them to a
 * ConfirmPathsDialog set to texture paths, then calls HasMissingTextures on the import data and
 * redraws the list. Data must be an ImportData for the list to fill and for UpdateDialogData to
 * succeed.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using AcpDialogs;
using AcpImport;

namespace Brivelin.PlugIns.AcpLoader
{
    /// <summary>
    /// Dialog to replace textures.
    /// </summary>
    public partial class ReplaceTexturesDialog : CyDialog
    {
        #region Private and protected members

        /// <summary>
        /// Folder name looked for in program paths read from the registry; every occurrence is
        /// replaced by resTitle.
        /// </summary>
        private static readonly String resTitleOfProgram = "Programm";
        /// <summary>
        /// Texture folder name, appended to install directories or substituted for
        /// resTitleOfProgram.
        /// </summary>
        private static readonly String resTitle = "Texturen";

        #endregion


        #region Constructors

        /// <summary>
        /// Public constructor for ReplaceTexturesDialog.
        /// </summary>
        public ReplaceTexturesDialog()
            : base(DialogCreateFlags.AddButtonOK | DialogCreateFlags.AddButtonCancel)
        {
            InitializeComponent();
        }

        #endregion

        #region Control and dialog events overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the dialog after it's creation.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
        {
            // The TextureFile objects from the import data are added themselves, so the list shows
            // and edits the same items the import uses.
            ImportData importData = Data as ImportData;
            if (importData != null)
            {
                foreach (TextureFile texInfo in importData.Textures)
                {
                    this.lbTextures.Items.Add(texInfo);
                }
            }

            base.OnInitDialog(sender, e);
        }

        /// <summary>
        /// Gets or sets the data with the dialog data. 
        /// HINT: Create a new CyDialogData object for each dialog object and move 
        /// all member variables of the dialog into the new object. Then, let 
        /// this function read and write all values from/into the dialog data object.
        /// This allows to initialize the dialog with the right values just by assigning 
        /// the right user object to the dialog. 
        /// </summary>
        /// <param name="updateDialogData">If true, update the dialog from the data object. All other cases: Update the data object from the dialog data.</param>
        /// <returns>The operation status.</returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Protected against reentrancy and recursiveness.
            if (updatingDialogData) return UpdateDialogDataResult.Aborted;

            // An unexpected Data type gives ErrorInvalidData before the reentrancy flag is set, so
            // the flag stays false.
            if (!(Data is ImportData))
            {
                return UpdateDialogDataResult.ErrorInvalidData;
            }

            updatingDialogData = true;

            UpdateDialogDataResult result;

            // No values move between dialog and data; the argument only picks the result, Ok for
            // true and Canceled for false.
            if (updateDialogData)
            {
                result = UpdateDialogDataResult.Ok;
            }
            else
            {
                result = UpdateDialogDataResult.Canceled;
            }

            updatingDialogData = false;

            return result;
        }

        #endregion

        #region Control events

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog with OK and Cancel buttons, passing the last argument on
            // unchanged.
            Brivelin.CyCore.Application.Settings.ShowDialog(this, DialogCreateFlags.AddButtonOK | DialogCreateFlags.AddButtonCancel, 4);
        }

        private void btnSearchPaths_Click(object sender, EventArgs e)
        {
            // StringCollection keeps insertion order, so folders appear in the order the lookups
            // below find them.
            StringCollection pathList = new StringCollection();

            // Every registry read sits in one try; an exception skips the lookups after it but
            // keeps the folders already collected.
            try
            {
                Microsoft.Win32.RegistryKey tmpKey = null;

                // Lookup 1: the default value of a DestDir subkey under HKEY_CLASSES_ROOT, with
                // resTitle appended; for example, E:\Setup gives E:\Setup\Texturen.
                Microsoft.Win32.RegistryKey moArCon = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("mb_Software", false);
                if (moArCon != null)
                {
                    tmpKey = moArCon.OpenSubKey("ArCon");
                    if (tmpKey != null)
                    {
                        tmpKey = tmpKey.OpenSubKey("DestDir");
                        if (tmpKey != null)
                        {
                            object dir = tmpKey.GetValue("");
                            if (dir != null)
                            {
                                ReplaceTexturesDialog.AppendPath(pathList, Path.Combine(dir.ToString(), resTitle));
                            }
                        }
                    }
                }

                // Lookup 2: a program's Path value under HKEY_CURRENT_USER\Software.
                // String.Replace swaps every occurrence, so C:\P\Programm\Programm would become
                // C:\P\Texturen\Texturen.
                Microsoft.Win32.RegistryKey tmpKeySoftware = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", false);
                if (tmpKeySoftware != null)
                {
                    tmpKey = tmpKeySoftware.OpenSubKey("mb Software AG", false);
                    if (tmpKey != null)
                    {
                        Microsoft.Win32.RegistryKey dbEditKey = tmpKey.OpenSubKey("DBEdit");
                        if (dbEditKey != null)
                        {
                            object dbeditPath = dbEditKey.GetValue("Path");
                            if (dbeditPath != null)
                            {
                                ReplaceTexturesDialog.AppendPath(pathList, dbeditPath.ToString().Replace(resTitleOfProgram, resTitle));
                            }
                        }
                    }
                }

                // Lookup 3: a TexturePath value under the same current-user vendor key, used
                // unchanged.
                tmpKeySoftware = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", false);
                if (tmpKeySoftware != null)
                {
                    tmpKey = tmpKeySoftware.OpenSubKey("mb Software AG", false);
                    if (tmpKey != null)
                    {
                        Microsoft.Win32.RegistryKey o2cPlayerKey = tmpKey.OpenSubKey("O2C Player");
                        if (o2cPlayerKey != null)
                        {
                            object texturePath = o2cPlayerKey.GetValue("TexturePath");
                            if (texturePath != null)
                            {
                                ReplaceTexturesDialog.AppendPath(pathList, texturePath.ToString());
                            }
                        }
                    }
                }

                // Lookup 4: the Path value of a program under a second vendor key, rewritten as in
                // lookup 2.
                tmpKeySoftware = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", false);
                if (tmpKeySoftware != null)
                {
                    tmpKey = tmpKeySoftware.OpenSubKey("planTEK", false);
                    if (tmpKey != null)
                    {
                        Microsoft.Win32.RegistryKey dbEditKey = tmpKey.OpenSubKey("DBEdit");
                        if (dbEditKey != null)
                        {
                            object dbeditPath = dbEditKey.GetValue("Path");
                            if (dbeditPath != null)
                            {
                                ReplaceTexturesDialog.AppendPath(pathList, dbeditPath.ToString().Replace(resTitleOfProgram, resTitle));
                            }
                        }
                    }
                }

                // Lookup 5: ArcDir under HKEY_LOCAL_MACHINE\Software, with resTitle appended as in
                // lookup 1.
                tmpKeySoftware = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software", false);
                if (tmpKeySoftware != null)
                {
                    tmpKey = tmpKeySoftware.OpenSubKey("planTEK", false);
                    if (tmpKey != null)
                    {
                        Microsoft.Win32.RegistryKey installKey = tmpKey.OpenSubKey("INSTALLATION");
                        if (installKey != null)
                        {
                            Microsoft.Win32.RegistryKey planTekArconKey = installKey.OpenSubKey("planTEKArcon");
                            if (planTekArconKey != null)
                            {
                                object arcDir = planTekArconKey.GetValue("ArcDir");
                                if (arcDir != null)
                                {
                                    ReplaceTexturesDialog.AppendPath(pathList, Path.Combine(arcDir.ToString(), resTitle));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with no sender object; the user sees no message for the failure.
                Brivelin.CyUtil.Logging.Log(null, "btnSearchPaths_Click", ex, Brivelin.CyUtil.LoggingType.Error);
            }

            // The confirmation dialog appears only if at least one folder was found; the recheck
            // below runs in any case.
            if (pathList.Count > 0)
            {
                // Confirm paths.
                ConfirmPathsDialog cpsd = new ConfirmPathsDialog
                {
                    PathListType = ConfirmPathsDialog.PathListTypeValue.TexturePath,
                    PathList = pathList
                };
                // Modal over the main window; its result is not checked, so the recheck runs after
                // both confirm and cancel.
                cpsd.ShowDialog(Brivelin.CyCore.Application.MDIWindow);
            }

            // Update GUI.
            ImportData importData = Data as ImportData;
            if (importData != null)
            {
                // The returned value is discarded; Refresh then redraws every entry, red or green
                // by its IsMissing value.
                importData.HasMissingTextures();
                this.lbTextures.Refresh();
            }
        }

        /// <summary>
        /// Adds pathToAdd only if the list is not null, the directory exists and the exact string
        /// is not yet present. Contains is case-sensitive, so D:\T and d:\t would both be added,
        /// and a null or empty path fails Directory.Exists and is dropped.
        /// </summary>
        private static void AppendPath(StringCollection listPaths, String pathToAdd)
        {
            if (listPaths == null)
                return;
            if (!Directory.Exists(pathToAdd))
                return;
            if (listPaths.Contains(pathToAdd))
                return;
            listPaths.Add(pathToAdd);
        }

        #endregion
    }
}
