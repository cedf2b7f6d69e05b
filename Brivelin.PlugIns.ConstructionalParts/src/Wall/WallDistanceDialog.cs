/*
 * A one-field dialog edits the ParallelDistance of the WallToolData held in the dialog's Data.
 * UpdateDialogData moves that value between the data and the distance editor in either direction.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
   using System;
   using System.ComponentModel;
   using System.Windows.Forms;

   using Brivelin.CyAEC;
   using Brivelin.CyGUI;
   using Brivelin.CyGUI.Base;
   using Brivelin.CyGUI.Controls;
   using Brivelin.CyPlugIn;

   /// <summary>
   /// 壁芯からの離れダイアログクラス
   /// </summary>
   public class WallDistanceDialog: CyDialog
   {
      private NumericEditor  edtDistance;
      private Label          lblDistance;
      private Container      components;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public WallDistanceDialog(): base(DialogCreateFlags.ApplyButton | DialogCreateFlags.EscapeButton | DialogCreateFlags.OkButton | DialogCreateFlags.CancelHelpButton)
      {
         InitializeComponent();
         base.initiallyFocusedControl = edtDistance;
         // The handlers are attached after InitializeComponent, so the initial value of 1 set
         // there raises neither of them.
         edtDistance.ValueChanging += base.OnDialogChanging;
         edtDistance.ValueChanged += OnDialogChanged;
      }
      /// <see cref="CyDialog.Dispose"/>
      protected override void Dispose(bool disposing)
      {
         if(disposing && components!=null)
            components.Dispose();
         base.Dispose(disposing);
      }
      /// <see cref="CyBaseDialog.UpdateDialogData"/>
      protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
         // Setting edtDistance.Value raises ValueChanged, which can call back into this method.
         // The flag stops that nested call from writing the value back.
         if(updatingDialogData)
            return UpdateDialogDataResult.NoChange;
         // When Data is null or not a WallToolData, the method returns before the flag is set, so
         // this path never leaves the flag true.
         var data = base.Data as WallToolData;
         if(data==null)
            return UpdateDialogDataResult.DialogNotInitialized;
         updatingDialogData = true;
         UpdateDialogDataResult result;
         // true copies the control value into the tool data. false loads the data into the
         // control.
         if(updateDialogData)
         {
            data.ParallelDistance = edtDistance.Value;
            result = UpdateDialogDataResult.Successful;
         }
         else
         {
            edtDistance.Value = data.ParallelDistance;
            result = UpdateDialogDataResult.Successful;
         }
         // Clearing the flag before returning keeps later calls from being refused as if they were
         // nested.
         updatingDialogData = false;
         return result;
      }
      /// <summary>
      /// Texts, sizes and positions come from the resource entries keyed by each control's name.
      /// </summary>
      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(WallDistanceDialog));
         this.edtDistance = new NumericEditor();
         this.lblDistance = new Label();
         ((ISupportInitialize)(this.edtDistance)).BeginInit();
         this.SuspendLayout();
         this.edtDistance.BackColor = System.Drawing.Color.Transparent;
         resources.ApplyResources(this.edtDistance,"edtDistance");
         this.edtDistance.Name = "edtDistance";
         this.edtDistance.Value = 1;
         this.edtDistance.ValueType = NumericValueType.Distance;
         resources.ApplyResources(this.lblDistance,"lblDistance");
         this.lblDistance.Name = "lblDistance";
         resources.ApplyResources(this,"$this");
         this.Controls.Add(this.lblDistance);
         this.Controls.Add(this.edtDistance);
         this.Name = "WallDistanceDialog";
         this.Controls.SetChildIndex(this.edtDistance,0);
         this.Controls.SetChildIndex(this.lblDistance,0);
         ((ISupportInitialize)(this.edtDistance)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
