// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>A dimension: its dimension lines and figures.</summary>
    [Serializable]
    public class BMeasure : BaseObject
    {
        [NonSerialized] private List<BMeasureLine> m_lines = new List<BMeasureLine>();

        public BMeasure(Document document) : base(document)
        {
        }

        protected BMeasure(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_lines = new List<BMeasureLine>();
            Kind = (MeasureKind)info.GetInt32("Kind");
            Points.AddRange((Brivelin.CyMath.Vector3[])info.GetValue("Points", typeof(Brivelin.CyMath.Vector3[])));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Kind", (int)Kind);
            info.AddValue("Points", Points.ToArray());
        }

        /// <summary>What a dimension measures.</summary>
        public enum MeasureKind
        {
            /// <summary>The length of each stretch between its points.</summary>
            Length,
            /// <summary>The length from the first point to each further point along the stretches.</summary>
            Cumulative,
            /// <summary>The angle at its second point between the lines to the first and the third, in degrees.</summary>
            Angle,
            /// <summary>The height of its point.</summary>
            Height
        }

        public MeasureKind Kind { get; set; }

        /// <summary>The points the dimension measures.</summary>
        public List<Brivelin.CyMath.Vector3> Points { get; } = new List<Brivelin.CyMath.Vector3>();

        /// <summary>The dimension's figures, computed from its points (see <see cref="MeasureKind"/>).</summary>
        public List<double> Values
        {
            get
            {
                var values = new List<double>();
                if (Kind == MeasureKind.Height)
                {
                    foreach (Brivelin.CyMath.Vector3 point in Points)
                        values.Add(point.z);
                }
                else if (Kind == MeasureKind.Angle)
                {
                    if (Points.Count == 3)
                        values.Add((Points[0] - Points[1]).GetAngleTo(Points[2] - Points[1]) * 180.0 / Math.PI);
                }
                else
                {
                    double sum = 0.0;
                    for (int i = 1; i < Points.Count; i++)
                    {
                        double length = Points[i - 1].GetDistanceTo(Points[i]);
                        sum += length;
                        values.Add(Kind == MeasureKind.Cumulative ? sum : length);
                    }
                }
                return values;
            }
        }

        public List<BMeasureLine> Lines
        {
            get { return m_lines; }
        }

        public override bool IsViewSpecific
        {
            get { return true; }
        }

        /// <summary>Puts the dimension lines into the dimension's foil.</summary>
        public virtual void InsertLines(Document.UndoMode undoMode)
        {
            if (Document != null && Foil != null)
                Document.Insert(m_lines.ConvertAll(l => (IBaseObject)l), Foil, undoMode);
        }

        /// <summary>Takes the dimension lines out of the document.</summary>
        public virtual void RemoveLines(Document.UndoMode undoMode)
        {
            if (Document != null)
                Document.Remove(new Collections.BaseObjectCollList(m_lines), undoMode);
        }

        /// <summary>Builds the dimension lines anew for the view (all views for none): the stand-in draws no dimension lines, so there are none.</summary>
        public virtual void CreateLines(IView view)
        {
            m_lines.Clear();
        }
    }
}
