namespace Brivelin.PlugIns.StartWizard {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using Brivelin.CyGUI.Controls;
  using Application = Brivelin.CyCore.Application;

  /// <summary>
  /// The start dialog: a carousel of the sample projects (their preview images), the project wizard,
  /// the video tutorials and whether the dialog shows again on the next start.
  /// </summary>
  public class StartWizardDialog : Form {
    readonly CheckBox showAgain;

    /// <summary>
    /// Raised when one of the carousel's images was clicked; the item name is the project file.
    /// </summary>
    public event EventHandler<CarouselItemClickedEventArgs> CarouselClicked;

    /// <summary>
    /// Creates the dialog with the images and the project files they show.
    /// </summary>
    public StartWizardDialog(Dictionary<Image, string> images) {
      Text = ResourceHelper.GetString("strStartWizard");
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(640, 400);
      var carousel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
      int index = 0;
      foreach (var pair in images) {
        var item = new PictureBox { Image = pair.Key, Size = new Size(120, 90), SizeMode = PictureBoxSizeMode.Zoom, Tag = new CarouselItemClickedEventArgs(index++, pair.Value) };
        item.Click += CarouselItemClick;
        carousel.Controls.Add(item);
      }
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
      var close = new Button { Text = ResourceHelper.GetString("strClose"), DialogResult = DialogResult.Cancel };
      var videos = new Button { Text = ResourceHelper.GetString("strVideoTutorial"), DialogResult = DialogResult.OK };
      videos.Click += delegate { ClosingReason = StartWizardClosingReason.VideoTutorial; };
      var wizard = new Button { Text = ResourceHelper.GetString("strProjectWizard"), DialogResult = DialogResult.OK };
      wizard.Click += delegate { ClosingReason = StartWizardClosingReason.ProjectWizard; };
      showAgain = new CheckBox { Text = ResourceHelper.GetString("strShowAgain"), AutoSize = true, Checked = Application.Settings.Message.MessageStates[StartWizard.startWizardMessage] };
      buttons.Controls.AddRange(new Control[] { close, videos, wizard, showAgain });
      Controls.Add(carousel);
      Controls.Add(buttons);
      AcceptButton = wizard;
      CancelButton = close;
    }

    /// <summary>
    /// Why the dialog was closed.
    /// </summary>
    public StartWizardClosingReason ClosingReason { get; private set; }

    /// <summary>
    /// Whether the dialog shows again on the next start.
    /// </summary>
    public bool ShowAgain {
      get { return showAgain.Checked; }
    }

    /// <summary>
    /// Reports the clicked image and closes the dialog.
    /// </summary>
    void CarouselItemClick(object sender, EventArgs e) {
      if (CarouselClicked != null) {
        CarouselClicked(this, (CarouselItemClickedEventArgs)((Control)sender).Tag);
      }
      ClosingReason = StartWizardClosingReason.None;
      DialogResult = DialogResult.OK;
    }
  }
}
