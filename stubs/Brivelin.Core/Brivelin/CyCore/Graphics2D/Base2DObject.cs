// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath.Geo3D;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D drawing object: in the model, or only in the view it was drawn in (view specific).</summary>
    [Serializable]
    public class Base2DObject : BaseObject
    {
        public Base2DObject(Document document, bool viewSpecific, Base2DProperties properties, bool copyProperties) : base(document)
        {
            IsViewSpecific = viewSpecific;
            Props2D = copyProperties && properties != null ? (Base2DProperties)properties.Clone() : properties;
        }

        protected Base2DObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            IsViewSpecific = info.GetBoolean("ViewSpecific");
            Props2D = (Base2DProperties)info.GetValue("Props2D", typeof(Base2DProperties));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ViewSpecific", IsViewSpecific);
            info.AddValue("Props2D", Props2D);
        }

        /// <summary>A direction (a normal, an axis) turned by the matrix, without its translation.</summary>
        protected static Vector3 TransformedDirection(Vector3 direction, Matrix4 matrix)
        {
            var result = new Vector3(direction);
            result.TransformDirection(matrix);
            return result;
        }

        /// <summary>The object's own properties.</summary>
        public Base2DProperties Props2D { get; set; }

        public LineProperties LineProps
        {
            get { return Props2D != null ? Props2D.LineProps : null; }
        }

        /// <summary>The data of the object's dialog: its own 2D properties (first, a copy where asked) and the others.</summary>
        public override System.Collections.IList GetDataFromObject(bool deepCopyDataObjects)
        {
            System.Collections.IList data = base.GetDataFromObject(deepCopyDataObjects);
            if (Props2D != null)
            {
                data.Insert(0, deepCopyDataObjects ? (Base2DProperties)Props2D.Clone() : Props2D);
                var dataObjects = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<CyGUI.Base.CyDialogData>(data));
                foreach (BaseProperties properties in data)
                    properties.DialogDataObjects = dataObjects;
            }
            return data;
        }

        /// <summary>Takes the edited 2D properties of the object's kind as its own, the others as any object does.</summary>
        public override bool ApplyDataToObject(System.Collections.IList dataObjects, CyGUI.Base.CyDialogChangeEventArgs eventArgs)
        {
            foreach (object edited in dataObjects)
                if (Props2D != null && edited != Props2D && edited.GetType() == Props2D.GetType())
                    Props2D = (Base2DProperties)edited;
            return base.ApplyDataToObject(dataObjects, eventArgs);
        }

        /// <summary>Inserts the object's outline in plan into the view: closed, with the fill of its properties.</summary>
        protected void InsertOutline(ViewMan2D viewMan, Poly3 outline)
        {
            Filled2DProperties filled = Props2D as Filled2DProperties;
            HatchFillProperties fill = filled != null && outline.Closed ? filled.FillProps : HatchFillProperties.Empty;
            viewMan.InsertPoly3(this, outline, LineProps, fill, V2DObjectBehaviorFlags.None, DrawingPriority);
        }
    }
}
