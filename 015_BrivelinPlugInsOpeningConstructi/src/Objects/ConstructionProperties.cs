namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
   using System;
   using System.Windows.Forms;
   using Brivelin.CyAEC.Elements.OpeningConstruction;
   using Brivelin.CyCore;

   /// <summary>
   /// The properties of a whole construction (its name, whether it is a door, its profiles) and
   /// the dialog that edits them on a copy.
   /// </summary>
   public class ConstructionProperties : BaseProperties
   {
      private readonly Construction construction;

      public ConstructionProperties(Construction construction)
         : base(typeof(BViewConstruction), 0)
      {
         this.construction = new Construction(construction.IsDoor) { Name = construction.Name };
         this.construction.Profiles.CopyValuesFrom(construction.Profiles);
      }

      /// <summary>The edited copy.</summary>
      public Construction Construction
      {
         get { return this.construction; }
      }

      /// <summary>Shows the dialog; on OK the copy holds the entered values.</summary>
      public DialogResult ShowDialog(IWin32Window owner)
      {
         using (Form form = new Form())
         {
            TextBox txtName = new TextBox { Name = "txtConstructionName", Text = this.construction.Name, Dock = DockStyle.Top };
            CheckBox chkDoor = new CheckBox { Name = "chkDoor", Text = ResourceHelper.GetString("strDoor"), Checked = this.construction.IsDoor, Dock = DockStyle.Top };
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button btnCancel = new Button { Text = ResourceHelper.GetString("strCancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            form.Text = ResourceHelper.GetString("mnuEditConstruction");
            form.Controls.AddRange(new Control[] { chkDoor, txtName, btnCancel, btnOk });
            form.AcceptButton = btnOk;
            form.CancelButton = btnCancel;

            DialogResult result = form.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
               this.construction.Name = txtName.Text;
               this.construction.IsDoor = chkDoor.Checked;
            }
            return result;
         }
      }
   }
}
