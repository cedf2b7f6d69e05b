using System;
using System.Reflection;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.PlugIns.Quantities.Export;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// The plug-in: registers the quantities visualizer with its properties, the quantities viewer
    /// in the view menu and the two room book exports in the output menu.
    /// </summary>
    public class Quantities : IPlugIn
    {
        #region private data members

        // the settings that new visualizers are built from
        private static QuantitiesVisualizerProperties defaultVisualizerProperties;

        // the window that shows the quantities viewer, while it is open
        private Form viewerForm;
        private QuantitiesViewer viewer;

        #endregion

        #region Constructor

        public Quantities()
        {
            this.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.Name = ResourceHelper.GetString("strPlugInName");
            this.Author = ResourceHelper.GetString("strPlugInAuthor");
            this.Description = ResourceHelper.GetString("strPlugInDescription");
        }

        #endregion

        #region properties

        /// <summary>
        /// The settings that new visualizers are built from; a visualizer's applied settings are
        /// copied back into them.
        /// </summary>
        public static QuantitiesVisualizerProperties DefaultVisualizerProperties
        {
            get
            {
                if (defaultVisualizerProperties == null)
                {
                    defaultVisualizerProperties = new QuantitiesVisualizerProperties();
                }
                return defaultVisualizerProperties;
            }
        }

        /// <summary>
        /// The quantities viewer while its window is open, else null.
        /// </summary>
        public QuantitiesViewer Viewer
        {
            get { return viewer; }
        }

        #endregion

        #region IPlugIn implementation

        public void Initialize(IPlugInHost plugInHost)
        {
            // The plug-in refuses to load into any host application other than the one with this
            // id.
            if (Application.AppGuid != new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}"))
            {
                throw new InvalidHostAppException();
            }

            plugInHost.RegisterBaseObjectType(ResourceHelper.GetString("strCategoryName"), typeof(BQuantitiesVisualizer),
                ResourceHelper.GetString("strVisualizerName"), false);
            plugInHost.RegisterBasePropertiesObject(DefaultVisualizerProperties);

            plugInHost.MenuAddEntry(new PlugInMenuEntry(this, ResourceHelper.GetString("strMenuEntryViewer"), MenuCategories.ViewMenu,
                SubMenuCategories.ViewMenuUserInterfaceTools, new MenuEntryEventHandler(ShowViewer)));
            plugInHost.MenuAddEntry(new PlugInMenuEntry(this, ResourceHelper.GetString("strRoomBookWoFlV"), MenuCategories.OutputMenu,
                SubMenuCategories.ReportRoomBook, new MenuEntryEventHandler(ExportRoomBookWoFlV), 0));
            plugInHost.MenuAddEntry(new PlugInMenuEntry(this, ResourceHelper.GetString("strRoomBookDIN277"), MenuCategories.OutputMenu,
                SubMenuCategories.ReportRoomBook, new MenuEntryEventHandler(ExportRoomBookDin277), 1));

            Application.DocManager.ActiveDocumentChanged += new DocumentEventHandler(OnActiveDocumentChanged);
        }

        public void Dispose()
        {
            if (viewerForm != null)
            {
                viewerForm.Dispose();
            }
        }

        public string Description { get; private set; }

        public string Author { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }

        #endregion

        #region EventHandling

        /// <summary>
        /// Shows the quantities viewer for the active document in a tool window of the main window.
        /// </summary>
        private void ShowViewer(IView view, string menuItem)
        {
            if (viewerForm == null || viewerForm.IsDisposed)
            {
                viewer = new QuantitiesViewer();
                viewer.Dock = DockStyle.Fill;
                viewerForm = new Form();
                viewerForm.Text = ResourceHelper.GetString("strMenuEntryViewer");
                viewerForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                viewerForm.ShowInTaskbar = false;
                viewerForm.ClientSize = viewer.Size;
                viewerForm.Controls.Add(viewer);
                viewerForm.Disposed += delegate { viewer = null; };
            }
            viewer.Document = view != null ? view.Document : Application.ActiveDocument;
            viewerForm.Show(Application.MDIWindow);
        }

        private void OnActiveDocumentChanged(DocumentEventArgs e)
        {
            if (viewer != null && !viewer.IsDisposed)
            {
                viewer.Document = Application.ActiveDocument;
            }
        }

        private void ExportRoomBookWoFlV(IView view, string menuItem)
        {
            ExportRoomBook(new RoomBookWoFlVExportData());
        }

        private void ExportRoomBookDin277(IView view, string menuItem)
        {
            ExportRoomBook(new RoomBookDIN277ExportData());
        }

        /// <summary>
        /// Lets the user pick the rooms and the file in the export's dialog, then writes the room
        /// book of the picked rooms.
        /// </summary>
        private static void ExportRoomBook(RoomBookExportData data)
        {
            data.ShowDialog = true;
            if (((CyDialogData)data).ShowDialog(Application.MDIWindow) != DialogResult.OK)
            {
                return;
            }

            ExportError error = new RoomBookDin277Exporter(data, false).Write(ExportMode.Write);
            if (error != ExportError.NoError)
            {
                MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("strExportFailed") + " (" + error + ")",
                    data.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
    }
}
