using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;

namespace Brivelin.PlugIns.DxfImport
{
    /// <summary>
    /// An imported CAD drawing: a symbol of the drawing's 2D objects that also carries its import
    /// properties.
    /// </summary>
    [Serializable]
    public class BAcadDrawing : BSymbol, ICustomTaskProvider
    {
        protected BAcadDrawing(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BAcadDrawing(Document document, V2DObjectList objectList, string fileName)
            : base(document, new V2DObjectCollList(objectList), fileName)
        {
        }

        /// <summary>
        /// Gets the drawing's import properties, once they are added to its properties.
        /// </summary>
        public AcadDrawingProperties DrawingProps
        {
            get { return Properties.Find(p => p is AcadDrawingProperties) as AcadDrawingProperties; }
        }

        /// <summary>
        /// The drawing's task: scale it by two picked points and the length typed for their distance.
        /// </summary>
        public bool AddCustomTasks(CustomTaskList customTasks)
        {
            customTasks.Add(new CustomTask(ResourceHelper.GetString("strScaleTitle"), (sender, e) =>
                Document.ToolStack.Push(new ScaleDrawingTool(this, ResourceHelper.GetString("strScaleTitle")), true), System.Windows.Forms.Shortcut.None));
            return true;
        }
    }
}
