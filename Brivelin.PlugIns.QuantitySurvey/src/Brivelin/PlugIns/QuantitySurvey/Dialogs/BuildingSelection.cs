/*
 * Shows a checklist of the buildings in the active document's environment and, when asked, a color
 * picker, then hands the user's choices to shared static state on QuantitySurvey. The constructor
 * fills the list with every building checked and empties QuantitySurvey.ChosenBuildings.
 * OnFinishingDialog appends the checked names only when the dialog ends with OK, so Cancel leaves
 * that list empty. The fill color is written to QuantitySurvey.PrintSelection only when the color
 * group was shown.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ColorSelection;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.Export;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using Brivelin.CyAEC;


namespace Brivelin.PlugIns.QuantitySurvey.Dialogs
{
    /// <summary>
    /// A dialog for choosing the buildings and, optionally, the fill color.
    /// </summary>
    public class BuildingSelection : Brivelin.CyGUI.Base.CyDialog
    {
        private System.ComponentModel.IContainer components;

        ListView lvBuildingSelection;

        ColorSelector colorSelector1;

        GroupBox groupBox1;

        GroupBox gbColorSelection;

        public BuildingSelection(bool isWithColorSelection = false)
        {
            this.InitializeComponent();

            // The color group's visibility also serves as the flag OnFinishingDialog reads to
            // decide whether to store the color.
            this.gbColorSelection.Visible = isWithColorSelection;
            if (isWithColorSelection)
            {
                // Overrides the designer's white default, so a user who never touches the picker
                // submits gray.
                this.colorSelector1.Color = Color.Gray;

            }

            this.DisplayBuildingData();

            // Reset on each construction, so names from an earlier run of the dialog are dropped
            // before the new choices are appended.
            QuantitySurvey.ChosenBuildings = new List<string>();
        }

        protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            if (e.Result == DialogResult.OK)
            {
                foreach (ListViewItem item in this.lvBuildingSelection.CheckedItems.OfType<ListViewItem>())
                {
                    // Item text is the building's ObjectName; two buildings with the same name
                    // give two equal entries.
                    QuantitySurvey.ChosenBuildings.Add(item.Text);
                }

                if (this.gbColorSelection.Visible)
                {
                    QuantitySurvey.PrintSelection.FillColor = colorSelector1.Color;
                }
            }
            base.OnFinishingDialog(sender, e);
        }

        private void DisplayBuildingData()
        {
            BEnvironment environment = Brivelin.CyAEC.AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument);

            // A null environment leaves the list empty, so OK then yields no chosen buildings.
            if (environment != null)
            {
                foreach (BBuilding building in environment.Buildings)
                {
                    this.lvBuildingSelection.Items.Add(building.Props.ObjectName);
                }

                foreach (ListViewItem item in this.lvBuildingSelection.Items)
                {
                    item.Checked = true;
                }

            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes of the resources (other than memory) used by the <see cref="T:System.Windows.Forms.UserControl"/>.
        /// </summary>
        ///
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(BuildingSelection));
            this.lvBuildingSelection = new System.Windows.Forms.ListView();
            this.colorSelector1 = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbColorSelection = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.gbColorSelection.SuspendLayout();
            this.SuspendLayout();
            // lvBuildingSelection
            // 
            this.lvBuildingSelection.CheckBoxes = true;
            this.lvBuildingSelection.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.lvBuildingSelection, "lvBuildingSelection");
            this.lvBuildingSelection.Name = "lvBuildingSelection";
            this.lvBuildingSelection.UseCompatibleStateImageBehavior = false;
            this.lvBuildingSelection.View = System.Windows.Forms.View.List;
            // 
            // colorSelector1
            // 
            this.colorSelector1.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.colorSelector1, "colorSelector1");
            this.colorSelector1.Name = "colorSelector1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvBuildingSelection);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // gbColorSelection
            // 
            this.gbColorSelection.Controls.Add(this.colorSelector1);
            resources.ApplyResources(this.gbColorSelection, "gbColorSelection");
            this.gbColorSelection.Name = "gbColorSelection";
            this.gbColorSelection.TabStop = false;
            // 
            // BuildingSelection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbColorSelection);
            this.Controls.Add(this.groupBox1);
            this.Name = "BuildingSelection";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.gbColorSelection, 0);
            this.groupBox1.ResumeLayout(false);
            this.gbColorSelection.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
