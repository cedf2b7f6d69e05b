// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>
    /// A view's window onto the model: a plain panel whose clicks become model points (plan coordinates
    /// from the pixel position, the scale and the origin; the height of the active foil's story) that are
    /// handed to the document's active tool, as the real view does.
    /// </summary>
    public class ViewMap : IViewMap
    {
        private readonly Panel m_panel;

        protected IView view;
        protected ViewMan viewMan;
        protected BView viewFoil;
        protected BFoil activeFoil;
        protected Form viewForm;

        public ViewMap(IView view, ViewMan viewMan, Form viewForm)
        {
            this.view = view;
            this.viewMan = viewMan;
            this.viewForm = viewForm;
            m_panel = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            m_panel.MouseClick += OnViewClick;
            m_panel.MouseMove += OnMouseMove;
            m_panel.MouseDoubleClick += (sender, e) => { if (e.Button == MouseButtons.Left) HandDoubleClick(); };
            if (viewForm != null)
            {
                // The view's window takes the keys for its panel (a panel takes no focus).
                viewForm.KeyPreview = true;
                viewForm.KeyDown += (sender, e) => HandKey(e.KeyData);
            }
        }

        public IView View
        {
            get { return view; }
        }

        public ViewMan ViewMan
        {
            get { return viewMan; }
        }

        public BView ViewFoil
        {
            get { return viewFoil; }
            set { viewFoil = value; }
        }

        public BFoil ActiveFoil
        {
            get { return activeFoil; }
            set { activeFoil = value; }
        }

        /// <summary>The view's window (also for a map made later for the view, such as a plan sheet's child).</summary>
        public Form ViewForm
        {
            get { return viewForm ?? view as Form; }
        }

        public Control ViewControl
        {
            get { return m_panel; }
        }

        /// <summary>Pixels per model unit (metre).</summary>
        public double PixelsPerUnit { get; set; } = 50;

        /// <summary>The pixel position of the model's origin.</summary>
        public Point Origin { get; set; } = new Point(20, 300);

        public virtual Vector3 DCtoWC(Point devicePoint)
        {
            double x = (devicePoint.X - Origin.X) / PixelsPerUnit;
            double y = (Origin.Y - devicePoint.Y) / PixelsPerUnit;
            BStory story = AECManager.GetStoryFromFoil(ActiveFoil);
            return new Vector3(x, y, story != null ? story.Level : 0.0);
        }

        public virtual Point WCtoDC(Vector3 worldPoint)
        {
            return new Point((int)Math.Round(Origin.X + worldPoint.x * PixelsPerUnit),
                             (int)Math.Round(Origin.Y - worldPoint.y * PixelsPerUnit));
        }

        /// <summary>Hands a model point to the document's active tool, as a click in the view does.</summary>
        public Tools.Tool.Result HandPoint(Vector3 worldPoint)
        {
            Document document = ViewMan.Document;
            if (Application.DocManager != null && View != null)
            {
                Application.DocManager.ActiveView = View;
            }
            // A click is made where the pointer has moved to.
            document.ToolStack.MouseMove(this, worldPoint);
            Tools.Tool.Result result = document.ToolStack.TransferPoint(this, worldPoint);
            // A click is a press that hands the point and a release.
            if (result == Tools.Tool.Result.Continue)
                result = document.ToolStack.MouseUp(this);
            return result;
        }

        /// <summary>Hands a key pressed in the view to the document's active tool.</summary>
        public Tools.Tool.Result HandKey(Keys keyData)
        {
            return ViewMan.Document.ToolStack.KeyDown(this, new KeyEventArgs(keyData));
        }

        /// <summary>A double click at a model point: its first click hands the point, the second ends the active tool's input.</summary>
        public Tools.Tool.Result HandDoubleClick(Vector3 worldPoint)
        {
            HandPoint(worldPoint);
            return HandDoubleClick();
        }

        private Tools.Tool.Result HandDoubleClick()
        {
            return ViewMan.Document.ToolStack.DoubleClick(this);
        }

        /// <summary>A click in the view: a left click hands its point to the active tool, a right click aborts the tools.</summary>
        public virtual void OnViewClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                HandPoint(DCtoWC(e.Location));
            }
            else if (e.Button == MouseButtons.Right)
            {
                ViewMan.Document.ToolStack.AbortAllTools();
            }
        }

        /// <summary>The pointer moved: the status bar shows its point.</summary>
        public virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            Vector3 point = DCtoWC(e.Location);
            ViewMan.Document.ToolStack.MouseMove(this, point);
            if (Application.MDIParent != null)
            {
                Application.MDIParent.StatusCoord = string.Format("{0:0.00}\t{1:0.00}\t{2:0.00}", point.x, point.y, point.z);
            }
        }

        /// <summary>Redraws the panel (the model's drawing needs the CAD engine's renderer).</summary>
        public void UpdateView(ViewUpdateReason reason, IViewMap sender)
        {
            UpdateView();
        }

        public void UpdateView()
        {
            m_panel.Invalidate();
        }

        /// <summary>Printing a view needs the CAD engine's renderer; nothing is printed.</summary>
        public void Print()
        {
        }
    }
}
