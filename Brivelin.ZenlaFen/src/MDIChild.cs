using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.ZenlaFen
{
    /// <summary>
    /// A document view window of the main window: it shows the view map's panel, which hands clicks
    /// to the document's active tool, and leaves its document when it closes.
    /// </summary>
    public class MDIChild : Form, IView
    {
        private static int s_viewCount;
        private readonly IViewMap m_viewMap;
        private readonly CyPersistFormProps m_formProps;

        protected MDIChild(MDIParent parent, Document document, ViewMan viewMan, Guid viewGuid, CyFormProps formProps)
        {
            Document = document;
            ViewGuid = viewGuid == Guid.Empty ? Guid.NewGuid() : viewGuid;
            ViewNumber = ++s_viewCount;
            if (parent != null && !parent.Modal)
            {
                MdiParent = parent;
            }
            m_viewMap = viewMan.CreateViewMap(this, this);
            m_formProps = new CyPersistFormProps(this, CyPersistFormProps.PersistType.Default, parent, Screen.PrimaryScreen.WorkingArea, true, null);
            if (formProps != null)
            {
                m_formProps.FormProps = formProps;
            }
            Controls.Add(m_viewMap.ViewControl);
            Text = GetViewTitle();
        }

        public Document Document { get; }

        /// <summary>The view's map, or the one its hook gives in its place (a plan sheet's active child).</summary>
        public IViewMap ViewMap
        {
            get { return ViewMapHook != null ? ViewMapHook() : m_viewMap; }
        }

        public Guid ViewGuid { get; }

        /// <summary>The number of the view among all views opened since the start.</summary>
        public int ViewNumber { get; }

        public string ViewName
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The foils the view shows, as the document holds them now.</summary>
        public FoilMap FoilMap
        {
            get { return new FoilMap(this); }
        }

        public BFoil ActiveFoil
        {
            get { return m_viewMap.ActiveFoil; }
        }

        /// <summary>Document views draw the model.</summary>
        public bool IsGraphicView
        {
            get { return true; }
        }

        public ICyPersistFormProps FormProps
        {
            get { return m_formProps; }
        }

        /// <summary>The view's timer (moves and sizes by dragging run on it).</summary>
        public Timer FormTimer { get; } = new Timer();

        /// <summary>Gives the view map the view's input goes to, in place of its own (a plan sheet's active child).</summary>
        public ViewMapHookDelegate ViewMapHook { get; set; }

        /// <summary>The kind of view shown in the title ("2D", "3D").</summary>
        protected virtual string ViewKind
        {
            get { return string.Empty; }
        }

        /// <summary>The title: the document's name, the kind of view and its number.</summary>
        public string GetViewTitle()
        {
            return string.Format("{0} - {1} {2}", Document.Name, ViewKind, ViewNumber);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Document.ToolStack.AbortAllTools();
            if (Brivelin.CyCore.Application.DocManager != null)
            {
                Brivelin.CyCore.Application.DocManager.OnViewClosed(this);
            }
            base.OnFormClosed(e);
        }
    }
}
