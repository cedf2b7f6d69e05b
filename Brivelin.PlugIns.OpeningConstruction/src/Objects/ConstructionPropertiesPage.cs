/*
 * Dialog page for a whole construction, with a text box for its name and a check box for whether
 * it is a door. UpdateDialogData either loads both values from the Construction or writes both
 * back. The updatingDialogData flag blocks re-entry while it runs.
 */
namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
   using System.Windows.Forms;
   using Brivelin.CyGUI.Base;

   /// <summary>
   /// The dialog page of a whole construction: its name and whether it is a door.
   /// </summary>
   public class ConstructionPropertiesPage : CyUserDialogPage
   {
      private readonly TextBox txtConstructionName = new TextBox { Name = "txtConstructionName", Dock = DockStyle.Top };
      private readonly CheckBox chkDoor = new CheckBox { Name = "chkDoor", Dock = DockStyle.Top };

      public ConstructionPropertiesPage()
      {
         this.Text = ResourceHelper.GetString("mnuEditConstruction");
         this.chkDoor.Text = ResourceHelper.GetString("strDoor");
         // The last control added with DockStyle.Top is docked at the top, so the name box shows
         // above the door check box.
         this.Controls.Add(this.chkDoor);
         this.Controls.Add(this.txtConstructionName);
      }

      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         // A nested call made while the page is being filled or read does nothing.
         if (this.updatingDialogData)
            return UpdateDialogDataResult.None;

         ConstructionProperties data = this.Data as ConstructionProperties;
         // Data of another type, or data with no construction, fails.
         if (data == null || data.Construction == null)
            return UpdateDialogDataResult.Failed;

         this.updatingDialogData = true;
         // The finally block clears the flag on every return path, including exceptions.
         try
         {
            // True writes the dialog into the construction; false loads the construction into the
            // dialog.
            if (updateDialogData)
            {
               data.Construction.Name = this.txtConstructionName.Text;
               data.Construction.IsDoor = this.chkDoor.Checked;
               return UpdateDialogDataResult.Updated;
            }

            this.txtConstructionName.Text = data.Construction.Name;
            this.chkDoor.Checked = data.Construction.IsDoor;
            return UpdateDialogDataResult.DialogUpdated;
         }
         finally
         {
            this.updatingDialogData = false;
         }
      }
   }
}
