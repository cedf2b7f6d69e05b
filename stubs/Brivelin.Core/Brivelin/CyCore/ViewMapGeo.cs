// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyMath;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>A view map of the model's geometry. A static foil keeps the view on its own foil.</summary>
    public class ViewMapGeo : ViewMap, IViewMapGeo
    {
        public ViewMapGeo(IView view, ViewMan viewMan, Form viewForm) : base(view, viewMan, viewForm)
        {
        }

        public bool StaticFoil { get; set; }

        /// <summary>Raised when the context menu for an object is built: handlers add their entries.</summary>
        public event AddingAdditionalTasksEventHandler AddingAdditionalTasks;

        /// <summary>Lets the handlers add their entries to the context menu of <paramref name="value"/>.</summary>
        public void OnAddingAdditionalTasks(BaseObject value, System.Windows.Forms.ContextMenu contextMenu)
        {
            if (AddingAdditionalTasks != null)
                AddingAdditionalTasks(value, contextMenu);
        }

        /// <summary>The tool id an edit tool's click handler gets when it is started from the edit context menu.</summary>
        public static readonly Guid EditToolContextMenuID = new Guid("{5B0B7D52-3B7E-4C5E-9F40-6C1E2A0E1F01}");

        /// <summary>The tool id an edit tool's click handler gets when it is started by its registered shortcut key.</summary>
        public static readonly Guid RegisteredShortcutMenuID = new Guid("{5B0B7D52-3B7E-4C5E-9F40-6C1E2A0E1F02}");

        /// <summary>Keys that start a tool in a view.</summary>
        public static ShortcutTable RegisteredShortcuts { get; } = new ShortcutTable();

        /// <summary>The tool each key starts; a key registered again starts the tool registered last.</summary>
        public class ShortcutTable : Dictionary<Keys, Brivelin.CyCore.PlugIn.ToolsData>
        {
            public new void Add(Keys key, Brivelin.CyCore.PlugIn.ToolsData tool)
            {
                this[key] = tool;
            }
        }

        /// <summary>Shows the model a quarter larger.</summary>
        public void ZoomIn()
        {
            PixelsPerUnit *= 1.25;
            UpdateView();
        }

        /// <summary>Shows the model a quarter smaller.</summary>
        public void ZoomOut()
        {
            PixelsPerUnit /= 1.25;
            UpdateView();
        }

        /// <summary>The window was resized.</summary>
        public virtual void OnSizeChanged(object sender, System.EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Fits the bounds of the objects the view shows (its view manager's 2D objects, inserted anew) into the
        /// window, a tenth of it left free; without objects the origin goes back to its start.
        /// </summary>
        public void ZoomAll()
        {
            V2D.V2DBoundingBox box = null;
            ViewMan2D viewMan2D = ViewMan as ViewMan2D;
            if (viewMan2D != null)
            {
                viewMan2D.InsertAllObjects();
                foreach (Tuple<BaseObject, V2D.V2DObject> entry in viewMan2D.V2DObjects)
                {
                    V2D.V2DBoundingBox objectBox = entry.Item2.Visible ? entry.Item2.GetBoundingBox() : null;
                    box = objectBox != null ? objectBox.Union(box) : box;
                }
            }
            if (box == null)
            {
                Origin = new System.Drawing.Point(20, 300);
                UpdateView();
                return;
            }
            Rectangle client = ViewControl.ClientRectangle;
            int width = Math.Max(client.Width, 1), height = Math.Max(client.Height, 1);
            PixelsPerUnit = 0.9 * Math.Min(width / Math.Max(box.Width, 0.01), height / Math.Max(box.Height, 0.01));
            Origin = new System.Drawing.Point((int)Math.Round(width / 2.0 - (box.MinX + box.MaxX) / 2 * PixelsPerUnit),
                                              (int)Math.Round(height / 2.0 + (box.MinY + box.MaxY) / 2 * PixelsPerUnit));
            UpdateView();
        }

        /// <summary>The line of sight through the model point: the stand-in's views look down on the plan.</summary>
        public virtual Ray GetViewRay(Vector3 p1)
        {
            return p1 == null ? null : new Ray(p1, new Vector3(0, 0, -1));
        }

        /// <summary>The line of sight through the pixel (its model point, see the model-point form).</summary>
        public virtual Ray GetViewRay(Point dp1)
        {
            return GetViewRay(DCtoWC(dp1));
        }

        /// <summary>The object under a pixel: the stand-in view does no picking, so none.</summary>
        public virtual object ObjectUnderCursor(Point pixel, ObjectDetectionArgs args)
        {
            return null;
        }

        /// <summary>The object at a model point: the stand-in view does no picking, so none.</summary>
        public virtual object ObjectUnderCursor(Vector3 point, ObjectDetectionArgs args)
        {
            return null;
        }
	}
}
