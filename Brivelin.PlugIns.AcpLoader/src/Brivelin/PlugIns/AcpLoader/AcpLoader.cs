/*
 * Supplies the plug-in that imports project files of the older format, reading its name,
 * description and author from resources. Initialize registers a File > Import menu entry that
 * calls DoImport and adds an AcpFileLoader to the loaders of the Cyc file type. DoImport later
 * finds that loader again through the IO manager, asks the user for a file and imports it into the
 * current view's document.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil.IO;

namespace Brivelin.PlugIns.AcpLoader
{
    /// <summary>
    /// Plug-in importing project files of the older format: registers the file loader and the
    /// File > Import entry.
    /// </summary>
    public class AcpLoader : IPlugIn
    {
        private readonly string m_strName;
        private readonly string m_strDescription;
        private readonly string m_strAuthor;
        private readonly string m_strVersion;

        public AcpLoader()
        {
            m_strName = ResourceHelper.GetString("strPlugInName");
            m_strDescription = ResourceHelper.GetString("strPlugInDescription");
            m_strAuthor = ResourceHelper.GetString("strPluginAuthor");
            // The version comes from the executing assembly's own version number, not from
            // resources.
            m_strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void Initialize(IPlugInHost plugInHost)
        {
            PlugInMenuEntry pMenu = new PlugInMenuEntry(this, ResourceHelper.GetString("mnuFileImport"), MenuCategories.File, SubMenuCategories.Import, DoImport, 0, null);
            pMenu.Activate = MenuEntryActivation.Create;
            plugInHost.MenuAddEntry(pMenu);

            // DoImport finds this loader through the IO manager, so an import can only work after
            // Initialize has run.
            IOManager.IORegistry[CyFileType.Cyc].Loaders.Add(new AcpFileLoader());
        }

        public void Dispose()
        {
        }

        public string Description
        {
            get { return m_strDescription; }
        }

        public string Author
        {
            get { return m_strAuthor; }
        }

        public string Name
        {
            get { return m_strName; }
        }

        public string Version
        {
            get { return m_strVersion; }
        }

        /// <summary>
        /// Asks for a project file and imports it into the view's document.
        /// </summary>
        private void DoImport(IView view, string pluginCommand)
        {
            // Only the ".acp" extension of this sample name matters. The cast yields null when no
            // loader matches or when another loader type matches, and the import then silently
            // does nothing.
            AcpFileLoader loader = IOManager.FindLoaderByExtension("x.acp") as AcpFileLoader;
            if (loader == null)
                return;

            CyOpenFileDialog openFileDialog = new CyOpenFileDialog(CyFileType.Cyc, loader);
            // Any result other than OK, such as cancelling, returns without touching the document.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            loader.Import(view.Document, openFileDialog.ChosenFile);
        }
    }
}
