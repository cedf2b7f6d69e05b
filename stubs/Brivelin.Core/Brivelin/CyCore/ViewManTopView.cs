// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>The view manager of a plan seen from above.</summary>
    [Serializable]
    public class ViewManTopView : ViewMan2D
    {
        public ViewManTopView(Document doc, Matrix4 viewTrans) : base(doc)
        {
            ViewTransformation = viewTrans;
        }

        public ViewManTopView(ViewManTopView source) : base(source.Document)
        {
            ViewTransformation = source.ViewTransformation;
            Scale = source.Scale;
            ViewVisibilities.ExcludedFoils.AddRange(source.ViewVisibilities.ExcludedFoils);
        }

        public ViewManTopView(SerializationInfo info, StreamingContext context) : base(null)
        {
        }

        public Matrix4 ViewTransformation { get; set; }
    }
}
