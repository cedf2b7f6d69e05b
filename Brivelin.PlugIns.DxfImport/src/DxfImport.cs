using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Licensing;
using Brivelin.CyPlugIn;
using Brivelin.CyMath;
using TeighaX;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Licensing;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;
using Application = Brivelin.CyCore.Application;

// Plug-in namespaces.
using Brivelin.PlugIns.DxfImport.Entities;

namespace Brivelin.PlugIns.DxfImport
{
	/// <summary>
	/// Class implementing PlugIn for importing Dxf-Files.
	/// </summary>
	public class DxfImport : IPlugIn, ILicenseComponent
	{
        #region Private data
        /// <summary>
        /// The application ID for this plug-in.
        /// </summary>
        private const string c_strApplicationID = "CACAD|DxfImport";

        /// <summary>
        /// Trial GUID.
        /// </summary>
        private static readonly Guid c_trialGuid = new("FE6274AE-781F-47ED-9826-30A54CC02FD1");

        /// <summary>
        /// Days for trial period.
        /// </summary>
        private const int c_iTrialDays = 5;

        /// <summary>
        /// Creation flags of the import options dialog.
        /// </summary>
        private const DialogCreateFlags c_importDialogFlags = (DialogCreateFlags)630;

        /// <summary>
        /// Description 
        /// </summary>
        private readonly string m_strDescription;

        /// <summary>
        /// Author.
        /// </summary>
        private readonly string m_strAuthor;

        /// <summary>
        /// Name of the PlugIn.
        /// </summary>
        private readonly string m_strName;

        /// <summary>
        /// Quaternary version number of PlugIn.
        /// </summary>
        private readonly string m_strVersion;

        /// <summary>
        /// Path of help file.
        /// </summary>
        private string m_strHelpFileFullPath = null;

        /// <summary>
        /// Current <see cref="OdaHostAppClass">Object</see> of Brivelin
        /// Acad application.
        /// </summary>
        private static OdaHostApp m_odaHostApp = null;

        /// <summary>
        /// Current <see cref="AcadApplication">Object</see> of Brivelin
        /// Acad application.
        /// </summary>
        private static AcadApplication m_acadApp = null;
        #endregion

        #region Constructor
        /// <summary>
        /// The default constructor.
        /// </summary>
        public DxfImport()
        {
            // Get respectively assign name, version and further plug-in attributes.
            m_strName = ResourceHelper.GetString("strPlugInName");
            // The description and author strings are read once here; the properties below only
            // return these cached values.
            m_strDescription = ResourceHelper.GetString("strPlugInDescription");
            m_strAuthor = ResourceHelper.GetString("strPluginAuthor");
            // The version string comes from the assembly, so it follows the build's assembly
            // version and has four parts, major.minor.revision.build.
            m_strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #endregion

        #region IPlugIn Members
        /// <summary>
        /// Initializes this <see cref="IPlugIn">Plug-In</see> with given host.
        /// </summary>
        /// <param name="plugInHost">Plug-In host.</param>
        /// <exception cref="InvalidHostAppException">Thrown if host application
        /// is invalid.</exception>
        public void Initialize(IPlugInHost plugInHost)
        {
            // Check host application whether it complies plug-in target application GUID.
            if (!Application.AppGuid.Equals(new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}")))
                throw new InvalidHostAppException();

            // Create plug-in menu entry and add it to main menu.
            PlugInMenuEntry pMenu = new(this, ResourceHelper.GetString("mnuFileImport"), MenuCategories.File, SubMenuCategories.Import, DoImport, 0, null);

            // This makes the menu item only available in create mode.
            pMenu.Activate = MenuEntryActivation.Create;
            // The menu entry is registered before ODA is started, so the import command exists
            // even if creating the ODA host later throws.
            plugInHost.MenuAddEntry(pMenu);

            // Check if the help file is accessible.
            m_strHelpFileFullPath = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));
            // A help entry is only added when the host finds the help file, so DoHelp never runs
            // with a null path.
            if (m_strHelpFileFullPath is not null)
            {
                // Create plug-in menu help entry and add it to menu of plug-ins.
                PlugInMenuEntry pMenuHelp = new(this, ResourceHelper.GetString("strPlugInName"), MenuCategories.PlugIns, SubMenuCategories.DefaultMenu, DoHelp, 1, null);
                plugInHost.MenuAddEntry(pMenuHelp);
            }

            // Initialize ODA and Acad...
            m_odaHostApp = new OdaHostAppClass();
            // Both handles are static and are overwritten on each Initialize; AcadApp exposes this
            // one instance to the rest of the plug-in.
            m_acadApp = ((IOdaHostApp3)m_odaHostApp).Application;

            // Add supported file extensions to loader registry and as well register own base object type.
            IOManager.IORegistry[CyFileType.Format2D].Loaders.Add(new AcadDrawingLoader());
            // The loader must be registered before DoImport runs, because DoImport looks it up by
            // the ".dxf" extension and returns silently when no graphics loader is found.
            Application.RegisterBaseObjectType(Brivelin.CyCore.ResourceHelper.GetString("strCatGraphics2D"), typeof(BAcadDrawing),
                ResourceHelper.GetString("strDrawingPlural"), true);
        }

        /// <summary>
        /// Disposes this <see cref="IPlugIn">Plug-In</see>.
        /// </summary>
        public void Dispose()
        {
            // Dispose only closes documents and quits ODA when Initialize got as far as creating
            // the application.
            if (m_acadApp is not null)
            {
                // Documents are closed before Quit so no open drawing is left behind when the
                // application ends.
                m_acadApp.Documents.Close();
                m_acadApp.Quit();
            }
        }

        /// <summary>
        /// Gets the PlugIn Description: Specification of a <see cref="IPlugIn">Plug-In"</see> functionality.
        /// </summary>
        public string Description
        {
            get { return m_strDescription; }
        }

        /// <summary>
        /// Gets the PlugIn Author: Manufacturer or rather programmer of <see cref="IPlugIn">Plug-In"</see>.
        /// </summary>
        public string Author
        {
            get { return m_strAuthor; }
        }

        /// <summary>
        /// Gets the PlugIn Name: Designation of <see cref="IPlugIn">Plug-In"</see> to be displayed.
        /// </summary>
        public string Name
        {
            get { return m_strName; }
        }

        /// <summary>
        /// Gets the PlugIn Version: Quaternary version number of <see cref="IPlugIn">Plug-In"</see> having structure major.minor.revision.build.
        /// </summary>
        public string Version
        {
            get { return m_strVersion; }
        }

        /// <summary>
        /// Gets the a unique application ID to identify plug-in in license file.
        /// </summary>
        public string ApplicationID
        {
            get { return c_strApplicationID; }
        }

        /// <summary>
        /// Gets a value whether the plug-in is licensed or not.
        /// </summary>
        public bool IsLicensed
        {
            // Licensing always reports true here; trial state is tracked separately through the
            // trial GUID.
            get { return true; }
        }

        /// <summary>
        /// Gets how many days are left in trial mode or <c>-1</c> if not used.
        /// </summary>
        public int TrialDaysLeft
        {
            get { return LicenseHelper.TrialDaysLeft(c_trialGuid); }
        }

        /// <summary>
        /// Gets a value whether trial of the plug-in has expired or not.
        /// </summary>
        public bool TrialExpired
        {
            get { return LicenseHelper.HasExpired(c_trialGuid); }
        }

        /// <summary>
        /// Reads the license file from specified path.
        /// </summary>
        /// <param name="path">Path to the licence file.</param>
        /// <returns><list>
        /// <item><description><c>1</c> or greater, if the license
        /// was successfully read,</description></item>
        /// <item><description><c>0</c>, if the license could not be read
        /// successfully,</description></item>
        /// <item><description><c>-1</c>, if the license is not supported.</description></item>
        /// </list></returns>
        public int ReadLicenseFile(string path)
        {
            // Ignore information about expire date.
            return LicenseHelper.AddLicense(path, c_strApplicationID) ? 1 : 0;
        }
        #endregion

        #region Own Methods
        /// <summary>
        /// Handles click event for import item.
        /// </summary>
        /// <param name="view">View data where click event was fired.</param>
        /// <param name="pluginCommand">PlugIn command.</param>
        private void DoImport(IView view, string pluginCommand)
        {
            // Check active view for supported one.
            if (view.ViewMap is not ViewMap2D)
            {
                // Show error ...
                _ = MessageBox.Show(ResourceHelper.GetString("msg2DOnly"), m_strName,
                      MessageBoxButtons.OK, MessageBoxIcon.Error);

                // ... and return to caller.
                return;
            }

            // Retrieve supported file format.
            ILoader pLoader = IOManager.IORegistry[CyFileType.Format2D].FindLoaderByExtension("x.dxf");
            // The sample name "x.dxf" only serves to look the loader up by its extension; if none
            // is registered, or it cannot load 2D graphics, the command does nothing.
            if (pLoader is not IGraphics2DLoader)
                return;

            // Setup file dialog ...
            CyOpenFileDialog openFileDialog = new(CyFileType.Format2D, pLoader);

            // ... show it and ask for user response.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            // The dialog can return OK without a usable loader, so this case is handled before
            // ImportFile is called.
            if (openFileDialog.ChosenLoader == null)
            {
                // Show error ...
                _ = MessageBox.Show(ResourceHelper.GetString("msgNoLoader"), m_strName,
                      MessageBoxButtons.OK, MessageBoxIcon.Error);

                // ... and return to caller.
                return;
            }

            // Start import of file.
            ImportFile(view, openFileDialog.ChosenFile, openFileDialog.ChosenLoader);
        }


        /// <summary>
        /// Handles click event for help item.
        /// </summary>
        /// <param name="view">View data where click event was fired.</param>
        /// <param name="pluginCommand">PlugIn command.</param>
        private void DoHelp(IView view, string pluginCommand) =>
            // Display help content as specified.
            Help.ShowHelp(Application.MDIForm, m_strHelpFileFullPath, HelpNavigator.TableOfContents);

        /// <summary>
        /// Imports the specified file via given loader.
        /// </summary>
        /// <param name="view">View data.</param>
        /// <param name="file">Name of file to import.</param>
        /// <param name="loader">Loader to import file.</param>
        public void ImportFile(IView view, string file, ILoader loader)
        {
            // The symbol stays null on every failure path; the null check at the end is the single
            // exit that skips placing it.
            BSymbol? symbol = null;

            // Document and foil are read once at the start so the placement tool targets the view
            // that was active when the import began.
            Document document = Application.ActiveDocument;
            BFoil foil = Application.ActiveFoil;

            // Is it a Dxf file, then try to load.
            AcadDrawingLoader acadLoader = loader as AcadDrawingLoader;
            // DXF files take the options-dialog path; every other loader falls through to the
            // plain load below.
            if (acadLoader != null)
            {
                // Open ODA document properly.
                AcadImportData? importData = null;
                // Any failure while opening or initialising is logged without a message box; the
                // emptiness check that follows then shows the single user-facing error.
                try
                {
                    // Create and initialize import data.
                    importData = new AcadImportData(file, view);
                    importData.Initialize();
                }
                catch (Exception e)
                {
                    Logging.Log(this, nameof(ImportFile), e.Message);
                    // no output!!!
                }

                // Check for valid import data.
                if (importData == null || importData.IsEmpty)
                {
                    // Show adequate error message ...
                    _ = MessageBox.Show(ResourceHelper.GetString("msgNoContent"), m_strName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // ... and return to caller.
                    return;
                }

                // Allow user to apply some changes before loading finally starts.
                if (importData.ShowDialog(Application.MDIWindow, c_importDialogFlags) == DialogResult.OK)
                {
                    // Load errors after the dialog are only logged, so a failed import just ends
                    // without placing a symbol.
                    try
                    {
                        // Restore block references and hand import data over to loader.
                        importData.BlockList.RestoreReferences(importData.LayerList);
                        // References must be restored and ImportData set before Load, because the
                        // loader reads its options from ImportData.
                        acadLoader.ImportData = importData;

                        // A null list counts as a failed import; no symbol is created then.
                        V2DObjectList objectList = acadLoader.Load(file);
                        if (objectList != null)
                        {
                            // Drawing properties are attached so the scale tool can later find and
                            // change ScaleX and ScaleY.
                            symbol = new BAcadDrawing(document, objectList, file);
                            AcadDrawingProperties drawingProps = new(importData);
                            symbol.Properties.Add(drawingProps);
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Log(this, nameof(ImportFile), e.Message);
                        // no output!!!
                    }
                }
            }
            else
            {
                // Try to load file normally.
                try
                {
                    V2DObjectList? objectList = null;
                    // Loaders that do not implement IGraphics2DLoader leave objectList null, so no
                    // symbol is made.
                    if (loader is IGraphics2DLoader graphics2DLoader)
                    {
                        objectList = graphics2DLoader.Load(file);
                    }

                    // The cast throws if the loader returned a list that is not a
                    // V2DObjectCollList; the catch below logs that and the import ends.
                    if (objectList != null)
                    {
                        // Well yes, I know: This looks actually a little tricky,
                        // but how to handle this x-casting type mismath not not
                        // knowing what exactly is passed?
                        symbol = new BSymbol(document, (V2DObjectCollList)objectList, file);
                    }
                }
                catch (Exception e)
                {
                    Logging.Log(this, nameof(ImportFile), e.Message);
                    // no output!!!
                }
            }

            // Check for succeeded loading.
            if (symbol == null)
                return;

            // Create tool for placing symbol within current view.
            ToolPlaceSymbol symbolTool = new(symbol, document, foil, symbol.GetTypeName(TypeNameCase.Sentence), Tool.ExclusiveMode.Constant);

            // ... and push it onto the tool stack.
            _ = document.ToolStack.Push(symbolTool, true);
        }

        /// <summary>
        /// Gets the current Acad application.
        /// </summary>
        internal static AcadApplication AcadApp
        {
            get { return m_acadApp; }
        }
        #endregion
    }
}
