// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
namespace Brivelin.CyCore
{
    /// <summary>A view map of the model's geometry (plan or 3D).</summary>
    public interface IViewMapGeo : IViewMap
    {
        void ZoomIn();

        void ZoomOut();

        void ZoomAll();

        /// <summary>The object of the document under a pixel of the view, of the types the arguments ask for.</summary>
        object ObjectUnderCursor(System.Drawing.Point pixel, ObjectDetectionArgs args);

        /// <summary>The nearest object of the searched types at a model point of the view, or null.</summary>
        object ObjectUnderCursor(Brivelin.CyMath.Vector3 point, ObjectDetectionArgs args);
    }
}
