using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Infragistics.Win.Misc;

namespace Brivelin.PlugIns.PlanComposition
{
	/// <summary>
	/// Dialog showing a preview (zoomed out mini version) of all available views.
	/// </summary>
	public class SelectViewDialog : CyDialog
	{
		// the current document
		private Document curDocument;

		//the current viewcollection
		private readonly ViewCollList viewCollList = new ViewCollList();

		// the Viewmaps which are associated with each view
		private IViewMap[] viewMaps;

		//the selected viewmap
		private IViewMap selViewMap;

		/// <summary>
		/// previewHeight and previewWidth hold the preview's client height and width, captured once in InitDialog.
		/// They stay the fitting bounds even after the preview is later resized to a smaller port.
		/// </summary>
		private int previewHeight;
		private int previewWidth;

		#region Constructors

		/// <summary>
		/// Constructor of <see cref="SelectViewDialog"/>.
		/// Note, that the <see cref="CurrentDocument"/> has to be set after using this constructor.
		/// </summary>
		public SelectViewDialog() : base(DialogCreateFlags.Dialog)
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the <see cref="Document"/> for this dialog.
		/// </summary>
		public Document CurrentDocument
		{
			get { return curDocument; }
			set { curDocument = value; }
		}

		/// <summary>
		/// Gets the Selected ViewMap
		/// </summary>
		public IViewMap SelectedViewMap
		{
			get { return selViewMap; }
		}
		#endregion


		#region Event handling methods
		private void SelectViewDialog_InitDialog(object sender, CyInitDialogEventArgs e)
		{
			if (curDocument == null) throw new CyUtil.BaseNullReferenceException("document");

			foreach (IView view in curDocument.Views)
			{
				// Plan views and 3D view maps are left out of the list. Views without a view map
				// are skipped, so list positions match viewCollList.
				if (view != null && view.ViewMap != null && !(view.ViewMap.ViewMan is ViewManPlan) && !(view.ViewMap is ViewMap3D))
				{
					// viewCollList and lbxViews must stay index-aligned, because
					// SelectedIndexChanged maps the list index straight into viewCollList and
					// viewMaps.
					viewCollList.Add(view);
					lbxViews.Items.Add(view.ViewName);
				}
			}

			// With no usable views, a placeholder entry is shown. viewCollList stays empty, so the
			// index check in SelectedIndexChanged rejects it, and viewMaps stays null.
			if (lbxViews.Items.Count <= 0)
			{
				string s = ResourceHelper.GetString("strNoViewsAvailable");
				lbxViews.Items.Add(s);
				lbxViews.Enabled = false;
				viewPreview.Enabled = false;
			}
			else
			{
				// There is one slot per listed view, filled lazily the first time that view is
				// selected.
				viewMaps = new IViewMap[lbxViews.Items.Count];
			}

			previewHeight = viewPreview.ClientRectangle.Height;
			previewWidth = viewPreview.ClientRectangle.Width;
		}

		private void SelectViewDialog_FinishedDialog(object sender, CyFinishDialogEventArgs e)
		{
			// Only preview view maps created by this dialog are removed from their ViewMan. The
			// document's own view maps are untouched.
			if (viewMaps != null)
			{
				foreach (IViewMap viewMap in viewMaps)
				{
					if (viewMap != null)
					{
						ViewMan vm = viewMap.ViewMan;
						if (vm != null)
						{
							vm.Remove(viewMap);
						}
					}
				}
			}
		}



		private void lbxViews_SelectedIndexChanged(object sender, EventArgs e)
		{
			int view = lbxViews.SelectedIndex;
			// This rejects -1 (no selection) and the placeholder entry shown when no views exist.
			if (view >= 0 && view < viewCollList.Count)
			{
				viewPreview.Visible = true;

				IView vw = viewCollList[view];

				if (vw == null || vw.ViewMap == null) return;
				ViewManGeo vm = vw.ViewMap.ViewMan as ViewManGeo;
				if (vm == null) return;

				if (vm is ViewMan2D)
				{
					if (viewMaps[view] == null)
					{
						ViewMap2D viewMap = new ViewMap2D(viewPreview.View, vm as ViewMan2D);
						viewMaps[view] = viewMap;
						viewMaps[view] = viewMap;
						viewMap.ViewFoil = vw.ViewMap.ViewFoil;
						viewMap.ActiveFoil = vw.ViewMap.ActiveFoil;
					}

					Rectangle pvPort = new Rectangle(0, 0, previewWidth, previewHeight);
					if (vw.ViewMap.ViewForm != null)
					{
						// This is the width/height ratio of the source view. For example, 400x200
						// gives 2, so with previewWidth = 142 the port becomes 142x71. A ratio of 0.5 with
						// previewHeight = 142 gives a width of 71.
						float viewAspectRatio = (float)vw.ViewMap.ViewForm.ClientRectangle.Width / (float)vw.ViewMap.ViewForm.ClientRectangle.Height;
						if (viewAspectRatio > 1)
						{
							pvPort.Height = (int)((float)previewWidth / viewAspectRatio);
							if (pvPort.Height > previewHeight)
							{
								pvPort.Height = previewHeight;
								pvPort.Width = (int)((float)previewHeight * viewAspectRatio);
							}
						}
						else if (viewAspectRatio < 1)
						{
							pvPort.Width = (int)((float)previewHeight * viewAspectRatio);
							if (pvPort.Width > previewWidth)
							{
								pvPort.Width = previewWidth;
								pvPort.Height = (int)((float)previewWidth / viewAspectRatio);
							}
						}
						else
						{
							pvPort.Width = pvPort.Height = Math.Min(previewWidth, previewHeight);
						}
					}


					Brivelin.CyMath.Vector2 min;
					Brivelin.CyMath.Vector2 max;
					((ViewMap2D)vw.ViewMap).ViewPortViewManC(out min, out max);
					ViewMap2D.CoordTrans Trans = new ViewMap2D.CoordTrans();
					// The preview port is mapped onto the source view's visible region, so the
					// preview shows the same extent, scaled down.
					Trans.Construct(pvPort, new Brivelin.CyMath.Vector3(min), new Brivelin.CyMath.Vector3(max));
					((ViewMap2D)viewMaps[view]).InitViewMap(Trans);

					viewPreview.ViewMap = viewMaps[view];

					// The control is shrunk to the fitted port, so the transform and the control
					// size agree.
					viewPreview.ClientSize = new Size(pvPort.Width, pvPort.Height);

					viewPreview.Invalidate();
					// Update forces the repaint now instead of waiting for the message queue.
					viewPreview.Update();
				}
				else if (vm is ViewMan3D)
				{
					// The 3D preview map is built only once per view. Later selections just
					// reattach it, while the 2D branch recomputes its transform every time.
					if (viewMaps[view] == null)
					{
						ViewMap3D viewMap = new ViewMap3D(viewPreview.View, (ViewMan3D)vm);
						viewMaps[view] = viewMap;
						viewPreview.ViewMap = viewMap;
						viewMap.ViewFoil = vw.ViewMap.ViewFoil;
						viewMap.ActiveFoil = vw.ViewMap.ActiveFoil;

						vm.InsertAllObjects();

						viewMap.InitViewMap(new CyMath.Vector3(), new CyMath.Vector3());
						((BView3D)viewMap.ViewFoil).VisuProps.ApplyToViewMap(viewMap);
						((BView3D)viewMap.ViewFoil).SunAndMoonProps.ApplyToViewMap(viewMap);

						// The source view's viewpoint is copied, so the preview looks from the
						// same position.
						CyCore.Graphics3D.BViewPoint viewPoint = ((ViewMap3D)vw.ViewMap).ExtractViewPoint();
						if (viewPoint != null) viewMap.SetViewpoint(viewPoint);
					}
					else
					{
						viewPreview.ViewMap = viewMaps[view];
					}

					viewPreview.Invalidate();
					viewPreview.Update();
				}

				// The dialog returns the document's original view map, not the preview copy;
				// preview copies are removed in FinishedDialog.
				selViewMap = vw.ViewMap;
			}
			else
			{
				viewPreview.Visible = false;
			}
		}

		#endregion


		#region Component Designer generated code

		/// <summary>
		/// Disposes resources (eg. components) used by the <see cref="SelectViewDialog"/>.
		/// </summary>
		/// <param name="disposing">Flag indicating if managed resources should be released.
		/// Unmanaged resources are always released!</param>
		/// <remarks>Release unmanaged resources in destructors (if any)!</remarks>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}

			base.Dispose(disposing);
		}



		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectViewDialog));
			this.lbxViews = new ListBox();
			this.grpViews = new UltraGroupBox();
			this.viewPreview = new ViewPreview();
			((ISupportInitialize)this.grpViews).BeginInit();
			this.grpViews.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbxViews
			// 
			this.lbxViews.FormattingEnabled = true;
			resources.ApplyResources(this.lbxViews, "lbxViews");
			this.lbxViews.Name = "lbxViews";
			this.lbxViews.SelectedIndexChanged += new System.EventHandler(this.lbxViews_SelectedIndexChanged);
			// 
			// grpViews
			// 
			this.grpViews.Controls.Add(this.lbxViews);
			resources.ApplyResources(this.grpViews, "grpViews");
			this.grpViews.Name = "grpViews";
			// 
			// viewPreview
			// 
			this.viewPreview.ActiveFoil = null;
			this.viewPreview.BackColor = System.Drawing.SystemColors.Window;
			this.viewPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.viewPreview.Document = null;
			resources.ApplyResources(this.viewPreview, "viewPreview");
			this.viewPreview.Name = "viewPreview";
			this.viewPreview.ViewMap = null;
			this.viewPreview.ViewName = "ViewPreview";
			// 
			// SelectViewDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.viewPreview);
			this.Controls.Add(this.grpViews);
			this.Name = "SelectViewDialog";
			this.InitDialog += new CyInitDialogEventHandler(this.SelectViewDialog_InitDialog);
			this.FinishedDialog += new CyFinishDialogEventHandler(this.SelectViewDialog_FinishedDialog);
			this.Controls.SetChildIndex(this.grpViews, 0);
			this.Controls.SetChildIndex(this.viewPreview, 0);
			((ISupportInitialize)this.grpViews).EndInit();
			this.grpViews.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private IContainer components = null;
		private ListBox lbxViews;
		private UltraGroupBox grpViews;
		private ViewPreview viewPreview;

		#endregion
	}

}
