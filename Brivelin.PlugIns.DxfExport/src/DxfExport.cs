using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using TeighaX;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.DxfExport
{
   /// <summary>
   /// Plug-in that exports the active 2D view to a DXF file.
   /// </summary>
   public class DxfExport : IPlugIn
   {
      #region private data

      /// <summary>
      /// Creation flags of the export dialog.
      /// </summary>
      private const DialogCreateFlags c_exportDialogFlags = (DialogCreateFlags)630;

      /// <summary>
      /// The DXF/DWG application, created when the plug-in is initialized.
      /// </summary>
      private static AcadApplication s_teighaApplication;

      #endregion

      #region IPlugIn members

      /// <summary>
      /// Initializes this plug-in with the given host: registers the export menu entry and starts
      /// the DXF/DWG application.
      /// </summary>
      /// <param name="plugInHost">Plug-in host.</param>
      /// <exception cref="InvalidHostAppException">Thrown if the host application is invalid.</exception>
      public void Initialize(IPlugInHost plugInHost)
      {
         if (!Application.AppGuid.Equals(new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}")))
            throw new InvalidHostAppException();

         plugInHost.MenuAddEntry(new PlugInMenuEntry(this, ResourceHelper.GetString("mnuFileExport"), MenuCategories.OutputMenu, SubMenuCategories.Output2DFormatsRoot, DoExport, 0, null));

         s_teighaApplication = ((IOdaHostApp3)new OdaHostAppClass()).Application;
      }

      /// <summary>
      /// Closes the documents and quits the DXF/DWG application.
      /// </summary>
      public void Dispose()
      {
         if (s_teighaApplication != null)
         {
            s_teighaApplication.Documents.Close();
            s_teighaApplication.Quit();
         }
      }

      public string Description
      {
         get { return ResourceHelper.GetString("strPlugInDescription"); }
      }

      public string Author
      {
         get { return ResourceHelper.GetString("strPlugInAuthor"); }
      }

      public string Name
      {
         get { return ResourceHelper.GetString("strPlugInName"); }
      }

      public string Version
      {
         get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
      }

      #endregion

      #region own methods

      /// <summary>
      /// Gets the DXF/DWG application the writer works with.
      /// </summary>
      internal static object TeighaApplication
      {
         get { return s_teighaApplication; }
      }

      /// <summary>
      /// Handles the export menu entry: asks for the export data and the file, then writes it.
      /// </summary>
      /// <param name="view">The view where the entry was clicked.</param>
      /// <param name="pluginCommand">Plug-in command.</param>
      private void DoExport(IView view, string pluginCommand)
      {
         ViewMan2D viewMan2D = view == null || view.ViewMap == null ? null : view.ViewMap.ViewMan as ViewMan2D;
         if (viewMan2D == null)
         {
            MessageBox.Show(ResourceHelper.GetString("msg2DOnly"), Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         AcadExportData exportData = new AcadExportData(viewMan2D);
         exportData.Initialize();
         if (exportData.IsEmpty)
         {
            MessageBox.Show(ResourceHelper.GetString("msgNoContent"), Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         if (exportData.ShowDialog(Application.MDIWindow, c_exportDialogFlags) != DialogResult.OK)
            return;

         string fileName;
         using (SaveFileDialog saveFileDialog = new SaveFileDialog())
         {
            saveFileDialog.Filter = ResourceHelper.GetString("strAcadFileDescription") + "|*.dxf";
            if (saveFileDialog.ShowDialog(Application.MDIWindow) != DialogResult.OK)
               return;
            fileName = exportData.CheckExtension(saveFileDialog.FileName);
         }

         exportData.WriteDefaults(new CyDialogDefaultsEventArgs(exportData, false));

         AcadDrawingWriter writer = new AcadDrawingWriter();
         writer.ExportData = exportData;
         if (!writer.Write(exportData.SelectedV2DObjects, fileName))
            MessageBox.Show(ResourceHelper.GetString("msgWriteFailed"), Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      #endregion
   }
}
