using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.DxfExport
{
   /// <summary>
   /// The dialog of a DXF export: the file type, the foils to export and the export options.
   /// </summary>
   public class AcadExportDialog : CyDialog
   {
      #region constructors and destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="AcadExportDialog"/> class.
      /// </summary>
      /// <param name="flags">The creation flags.</param>
      public AcadExportDialog(DialogCreateFlags flags)
         : base(flags)
      {
         _fileType = new ComboBox { Name = "cbFileType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 10), Width = 300 };
         _foils = new CheckedListBox { Name = "clbFoils", Location = new Point(10, 40), Size = new Size(300, 120), CheckOnClick = true };
         _exportColors = new CheckBox { Name = "chkExportColors", Text = "Colors", Location = new Point(10, 170), Width = 300 };
         _count = new Label { Name = "lblCount", Location = new Point(10, 200), Width = 300 };
         Controls.AddRange(new Control[] { _fileType, _foils, _exportColors, _count });
         ClientSize = new Size(320, 230);
      }

      #endregion

      #region CyDialog overrides

      /// <summary>
      /// Fills the controls from the export data.
      /// </summary>
      protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
      {
         base.OnInitDialog(sender, e);
         UpdateDialogData(false);
      }

      /// <summary>
      /// Moves the values between the controls and the export data.
      /// </summary>
      /// <param name="updateDialogData"><c>true</c> to write the controls into the data; <c>false</c> to show the data.</param>
      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         AcadExportData data = DialogData as AcadExportData;
         if (data == null)
            return UpdateDialogDataResult.None;

         if (updateDialogData)
         {
            AcadFileTypeItem item = _fileType.SelectedItem as AcadFileTypeItem;
            if (item != null)
               data.FileType = item.FileType;
            for (int i = 0; i < _foils.Items.Count; i++)
               data.FoilSelection.SetSelected(data.FoilSelection[i], _foils.GetItemChecked(i));
            data.ExportOptions.ExportColors = _exportColors.Checked;
            // The selection has changed, so the objects to write are gathered again.
            data.CalculateV2DObjects();
         }
         else
         {
            _fileType.Items.Clear();
            foreach (AcadFileType type in Enum.GetValues(typeof(AcadFileType)))
            {
               AcadFileTypeItem item = new AcadFileTypeItem(type);
               // Only the DXF types are offered, because only they are written.
               if (type.ToString().EndsWith("_dxf"))
               {
                  _fileType.Items.Add(item);
                  if (type == data.FileType)
                     _fileType.SelectedItem = item;
               }
            }
            _foils.Items.Clear();
            foreach (BFoil foil in data.FoilSelection)
               _foils.Items.Add(foil, data.FoilSelection.IsSelected(foil));
            _exportColors.Checked = data.ExportOptions.ExportColors;
            _count.Text = string.Format("{0} / {1}", data.SelectedEntityCount, data.EntityCount);
         }
         return UpdateDialogDataResult.None;
      }

      #endregion

      #region private fields

      private readonly ComboBox _fileType;
      private readonly CheckedListBox _foils;
      private readonly CheckBox _exportColors;
      private readonly Label _count;

      #endregion
   }
}
