/*
 * Dialog page for a frame element, with an editable name and a read-only type label. The label is
 * filled once when the page is initialised, from the element's GetTypeName. UpdateDialogData moves
 * only the name between the dialog and the element. A flag blocks nested calls while it runs.
 */
namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
   using System.Windows.Forms;
   using Brivelin.CyGUI.Base;

   /// <summary>
   /// The dialog page of an element (post, transom): its name and type.
   /// </summary>
   public class ElementPropertiesPage : CyUserDialogPage
   {
      private readonly TextBox txtElementName = new TextBox { Name = "txtElementName", Dock = DockStyle.Top };
      /// <summary>
      /// Display only: it is set in OnInitDialogPage and never written back.
      /// </summary>
      private readonly Label lblElementType = new Label { Name = "lblElementType", Dock = DockStyle.Top };

      public ElementPropertiesPage()
      {
         this.Text = ResourceHelper.GetString("strElementObject");
         // Added last with DockStyle.Top, the type label is docked at the top, above the name box.
         this.Controls.Add(this.txtElementName);
         this.Controls.Add(this.lblElementType);
      }

      protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
      {
         ElementProperties data = this.Data as ElementProperties;
         // With no element data, the label stays empty.
         if (data != null && data.Element != null)
            this.lblElementType.Text = data.Element.GetTypeName();

         // The label is set before the base initialisation runs.
         base.OnInitDialogPage(sender, e);
      }

      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         // Re-entrant calls return None.
         if (this.updatingDialogData)
            return UpdateDialogDataResult.None;

         ElementProperties data = this.Data as ElementProperties;
         if (data == null || data.Element == null)
            return UpdateDialogDataResult.Failed;

         // The flag is cleared in finally, so an exception cannot leave the page locked.
         this.updatingDialogData = true;
         try
         {
            if (updateDialogData)
            {
               // Only the name is written back; the type cannot be changed on this page.
               data.Element.Name = this.txtElementName.Text;
               return UpdateDialogDataResult.Updated;
            }

            this.txtElementName.Text = data.Element.Name;
            return UpdateDialogDataResult.DialogUpdated;
         }
         finally
         {
            this.updatingDialogData = false;
         }
      }
   }
}
