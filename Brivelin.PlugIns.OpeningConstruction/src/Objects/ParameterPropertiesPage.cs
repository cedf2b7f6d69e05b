/*
 * Dialog page for a dimension parameter, with its name, length and distance. UpdateDialogData
 * loads all three from the Parameter into the controls, or writes all three back, depending on its
 * flag. A re-entry flag blocks nested calls, and a finally block always clears it.
 */
namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
   using System.Windows.Forms;
   using Brivelin.CyGUI.Base;
   using Brivelin.CyGUI.Controls;

   /// <summary>
   /// The dialog page of a parameter (dimension): its name, length and distance.
   /// </summary>
   public class ParameterPropertiesPage : CyUserDialogPage
   {
      private readonly TextBox txtParameterName = new TextBox { Name = "txtParameterName", Dock = DockStyle.Top };
      private readonly NumericEditor numLength = new NumericEditor { Name = "numLength", Dock = DockStyle.Top };
      /// <summary>
      /// The length and distance editors return their values through Value, which is copied
      /// straight to and from the parameter.
      /// </summary>
      private readonly NumericEditor numDistance = new NumericEditor { Name = "numDistance", Dock = DockStyle.Top };

      public ParameterPropertiesPage()
      {
         this.Text = ResourceHelper.GetString("strParameterObject");
         // Controls docked Top stack with the last one added on top, so the order from the top is
         // name, length, distance.
         this.Controls.Add(this.numDistance);
         this.Controls.Add(this.numLength);
         this.Controls.Add(this.txtParameterName);
      }

      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         // A nested call during an update does nothing.
         if (this.updatingDialogData)
            return UpdateDialogDataResult.None;

         ParameterProperties data = this.Data as ParameterProperties;
         // Fails for data of another type or data with no parameter.
         if (data == null || data.Parameter == null)
            return UpdateDialogDataResult.Failed;

         this.updatingDialogData = true;
         try
         {
            // True writes all three fields into the parameter; false fills the controls from it.
            if (updateDialogData)
            {
               data.Parameter.Name = this.txtParameterName.Text;
               data.Parameter.Length = this.numLength.Value;
               data.Parameter.Distance = this.numDistance.Value;
               return UpdateDialogDataResult.Updated;
            }

            this.txtParameterName.Text = data.Parameter.Name;
            this.numLength.Value = data.Parameter.Length;
            this.numDistance.Value = data.Parameter.Distance;
            return UpdateDialogDataResult.DialogUpdated;
         }
         finally
         {
            // Cleared on every path, including exceptions.
            this.updatingDialogData = false;
         }
      }
   }
}
