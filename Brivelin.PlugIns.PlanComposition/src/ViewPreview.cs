using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.PlanComposition
{
	/// <summary>
	/// Represents the associated viewfoil as a non-editable small view.
	/// Provides the properties of an <see cref="IView"/>.
	/// </summary>
	public class ViewPreview : UserControl
	{
		#region Members of IView

		// the name of the view
		private string viewName = "ViewPreview";

		// defines a new guid for view identification within the application context
		private readonly Guid viewGuid = Guid.NewGuid();

		// the current document
		private Document curDocument;

		// the current active foil
		private BFoil curActiveFoil;

		// the current viewmap
		private ViewMapGeo curViewMap;

		//the viewform
		private ViewPreviewHost viewForm;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor of the view.
		/// </summary>
		public ViewPreview()
		{
			InitializeComponent();
		}

		#endregion


		#region Properties of IView

		/// <summary>
		/// Gets a guid being unique for each instance.
		/// </summary>
		public Guid ViewGuid
		{
			// The host form returns this same guid, so the control and its host identify as one
			// view.
			get { return viewGuid; }
		}

		/// <summary>
		/// Gets a value indicating whether graphical output (using e.g. <see cref="ViewMap2D"/>)
		/// is performed on this view (<c>true</c>) instead of textual output;
		/// useful e.g. for analyses.
		/// </summary>
		public bool IsGraphicView
		{
			get { return true; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Document"/> for this view.
		/// </summary>
		public Document Document
		{
			get { return curDocument; }
			set { curDocument = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="BFoil"/> of this view.
		/// </summary>
		public BFoil ActiveFoil
		{
			get { return curActiveFoil; }
			set { curActiveFoil = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="IViewMap">ViewMap</see> for this view.
		/// </summary>
		public IViewMap ViewMap
		{
			get { return curViewMap; }
			set
			{
				// Values that are not a ViewMapGeo are stored as null. The Document always follows
				// the ViewMan of the current view map.
				curViewMap = value as ViewMapGeo;
				if (curViewMap != null) Document = curViewMap.ViewMan.ViewManDoc;
				else Document = null;
			}
		}

		/// <summary>
		/// Gets or sets the name of the view.
		/// </summary>
		public string ViewName
		{
			get { return viewName; }
			set { viewName = value; }
		}

		/// <summary>
		/// Gets the <see cref="ICyPersistFormProps"/> associated with this view.
		/// </summary>
		public ICyPersistFormProps FormProps
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the <see cref="Timer"/> associated with this view.
		/// </summary>
		public Timer FormTimer
		{
			get { return null; }
		}

		#endregion


		#region Properties and methods not defined in IView

		/// <summary>
		/// Gets the <see cref="IView"/> that is shown through this control.
		/// The <see cref="IView">View</see> is initializes when the control is loaded.
		/// </summary>
		public IView View
		{
			// This is null until the control has loaded. View maps built on View before then
			// receive null.
			get { return viewForm; }
		}
		#endregion


		#region Event handling methods

		private void ViewPreview_Load(object sender, EventArgs e)
		{
			// The host form exists only after Load. Until then Paint draws the blue cross, and
			// SizeChanged does nothing.
			viewForm = new ViewPreviewHost(this);
		}

		private void ViewPreview_Paint(object sender, PaintEventArgs e)
		{
			if (e == null) return;
			Graphics gr = e.Graphics;
			if (gr != null)
			{
				if (viewForm != null)
				{
					try
					{
						if (curViewMap != null)
						{
							if (curViewMap is ViewMap2D)
							{
								((ViewMap2D)curViewMap).DrawAll(gr, e.ClipRectangle);
							}
							else if (curViewMap is ViewMap3D)
							{
								((ViewMap3D)curViewMap).OnPaint(viewForm, e);
							}
						}
						else
						{
							// A blue cross means there is nothing to draw: no view map, or no host
							// form yet.
							gr.DrawLine(Pens.Blue, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
							gr.DrawLine(Pens.Blue, 0, this.ClientRectangle.Height, this.ClientRectangle.Width, 0);
						}
					}
					catch
					{
						// Any exception from drawing is swallowed here, so a failing view map
						// shows a red cross instead of leaving the paint handler. The area is
						// cleared first because partial output may remain.
						gr.Clear(this.BackColor);
						gr.DrawLine(Pens.Red, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
						gr.DrawLine(Pens.Red, 0, this.ClientRectangle.Height, this.ClientRectangle.Width, 0);
					}
				}
				else
				{
					gr.DrawLine(Pens.Blue, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
					gr.DrawLine(Pens.Blue, 0, this.ClientRectangle.Height, this.ClientRectangle.Width, 0);
				}
			}
		}

		private void ViewPreview_SizeChanged(object sender, EventArgs e)
		{
			if (viewForm != null)
			{
				// The hidden host form is kept at the control's client size, because view maps
				// size their output from it.
				viewForm.Width = this.ClientRectangle.Width;
				viewForm.Height = this.ClientRectangle.Height;
				if (curViewMap != null)
				{
					curViewMap.OnSizeChanged(sender, e);
				}
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Disposes resources (eg. components) used by the <see cref="ViewPreview"/>.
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
			this.SuspendLayout();
			// 
			// ViewPreview
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Name = "ViewPreview";
			this.Size = new System.Drawing.Size(142, 142);
			this.Load += new System.EventHandler(this.ViewPreview_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ViewPreview_Paint);
			this.SizeChanged += new System.EventHandler(this.ViewPreview_SizeChanged);
			this.ResumeLayout(false);

		}

		private IContainer components = null;

		#endregion


		#region ViewPreviewHost class

		// The ViewPreviewHost class derived from Form implementing IView allows the ViewMap classes
		// to do their work properly without accessing any properties of the hosting form.
		// The hosting form contains all necessary widgets and controls,
		// but shouldn't be an IView itself for the dialog because all relevant information is
		// fetched out of the associated child view.
		// Method calls to a ViewPreviewHost should result in method calls at the hosting form.
		private class ViewPreviewHost : Form, IView
		{
			/// <summary>
			/// These are Win32 window class styles. CS_OWNDC gives each window a private device
			/// context that keeps its state between paints.
			/// </summary>
			private const int CS_VREDRAW = 0x0001;
			private const int CS_HREDRAW = 0x0002;
			private const int CS_OWNDC = 0x0020;

			private readonly ViewPreview host;

			// constructor for new view
			public ViewPreviewHost(ViewPreview hostingControl)
			{
				this.CreateParams.ClassStyle |= CS_HREDRAW | CS_VREDRAW | CS_OWNDC;
				// The background is never erased and painting is done only by the view map, which
				// avoids flicker on redraw and resize.
				this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
				this.UpdateStyles();

				host = hostingControl;
				this.Location = hostingControl.Location;
				this.ClientSize = hostingControl.ClientSize;
				// The form is never shown. It exists only so view maps have an IView to work
				// against.
				this.Visible = false;
			}

			/// <summary>
			/// Gets a guid being unique for each instance.
			/// </summary>
			public Guid ViewGuid { get { return host.viewGuid; } }

			/// <summary>
			/// Gets a value indicating whether graphical output (using e.g. <see cref="ViewMap2D"/>)
			/// is performed on this view (<c>true</c>) instead of textual output;
			/// useful e.g. for analyses.
			/// </summary>
			public bool IsGraphicView { get { return true; } }

			/// <summary>
			/// Gets or sets the <see cref="Document"/> for this view.
			/// </summary>
			public Document Document
			{
				get { return host.curDocument; }
				set { host.curDocument = value; }
			}

			/// <summary>
			/// Gets or sets the <see cref="BFoil"/> of this view.
			/// </summary>
			public BFoil ActiveFoil
			{
				get { return host.curActiveFoil; }
				set { host.curActiveFoil = value; }
			}

			/// <summary>
			/// Gets or sets the <see cref="IViewMap">ViewMap</see> for this view.
			/// </summary>
			public IViewMap ViewMap { get { return host.curViewMap; } set { host.ViewMap = value; } }

			/// <summary>
			/// Gets or sets the name of the view.
			/// </summary>
			public string ViewName { get { return host.viewName; } set { host.viewName = value; } }

			/// <summary>
			/// Gets the <see cref="ICyPersistFormProps"/> associated with this view.
			/// </summary>
			public ICyPersistFormProps FormProps { get { return null; } }

			/// <summary>
			/// Gets the <see cref="Timer"/> associated with this view.
			/// </summary>
			public Timer FormTimer { get { return null; } }

			/// <summary>
			/// Sets the <see cref="ViewMapHookDelegate">hook</see> of the <see cref="ViewMap"/> for this view.
			/// </summary>
			public ViewMapHookDelegate ViewMapHook { set { } }

			/// <summary>
			/// Gets the foils this view shows.
			/// </summary>
			public FoilMap FoilMap { get { return new FoilMap(this); } }
		}
		#endregion
	}
}
