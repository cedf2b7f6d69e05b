using System;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using TeighaX;
using Brivelin.CyGUI.Drawing;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// Class implementing Acad import entity as an arc object.
    /// </summary>
    [Serializable]
    public class AcadImportArc : AcadImportEntity, IDisposable
    {
        /// <summary>
        /// Arc entity data.
        /// </summary>
        private Arc3 m_arc;

        /// <summary>
        /// Line attributes.
        /// </summary>
        private LineProperties m_properties;

        /// <summary>
        /// For flagging as disposed.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="entity">ACAD entity.</param>
        /// <param name="center">Center of arc.</param>
        /// <param name="radius">Radius of arc.</param>
        /// <param name="normal">Normal vector of the plane containing the arc.</param>
        /// <param name="startPoint">Start point.</param>
        /// <param name="endPoint">End point.</param>
        public AcadImportArc(IAcadEntity entity, Vector3 center, double radius, Vector3 normal, Vector3 startPoint, Vector3 endPoint)
            : base(entity)
        {
            // The radius is passed twice, so the arc is circular with equal axes.
            m_arc = new Arc3(center, radius, radius, startPoint, endPoint, normal);
            m_properties = new LineProperties();
        }

        /// <summary>
        /// Copy constructor method.
        /// </summary>
        /// <param name="source">Source of copy.</param>
        public AcadImportArc(AcadImportArc source)
            : base(source)
        {
            // Geometry and line properties are cloned so the copy can be changed on its own.
            m_arc = (Arc3)source.m_arc.Clone();
            m_properties = (LineProperties)source.m_properties.Clone();
        }

        /// <summary>
        ///  De-serialization constructor used to rebuild instance with context data readen from proper stream.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected AcadImportArc(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_arc = (Arc3)info.GetValue("arc", typeof(Arc3));
            m_properties = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
        }

        /// <summary>
        /// Clones this instance of <c>AcadImportArc</c>.
        /// </summary>
        /// <returns>Cloned instance of itself.</returns>
        public override object Clone()
        {
            // Make deep copy of itself and return copy to caller.
            return new AcadImportArc(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <c>AcadImportArc</c> instance.
        /// </summary>
        /// <param name="disposing">
        /// <list type="bullet">
        /// <item><term>true</term><description> to release both managed and unmanaged resources.</description></item>
        /// <item><term>false</term><description> to release only unmanaged resources.</description></item>
        /// </list>
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Check flagging.
            if (!m_bDisposed)
            {
                // If disposing equals true, destroy all resources.
                if (disposing)
                {
                    // Dispose can run more than once; the null check together with m_bDisposed
                    // keeps it from disposing the properties twice.
                    if (m_properties != null)
                    {
                        // Dispose it properly to avoid memory leak on releasing it.
                        m_properties.Dispose();
                        m_properties = null;
                    }
                }
            }

            // Set flag to disposed mode.
            m_bDisposed = true;
        }

        /// <summary>
        /// Disposes this <c>AcadImportArc</c> instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #region ISerializable methods
        /// <summary>
        /// Populate the <c>SerializationInfo</c> object with
        /// required data to de-serialize instance.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("arc", m_arc);
            info.AddValue("LineProps", m_properties);
        }
        #endregion

        #region AcadImportEntity overrides
        /// <summary>
        /// Copies data of "this" to "destination".
        /// </summary>
        /// <param name="destEntity">Destination entity.</param>
        public override void CopyValuesTo(AcadImportEntity destEntity)
        {
            // Sanity checking ...
            if (destEntity == null)
                throw new BaseArgumentNullException("destEntity");

            // Handle degenerated case in which we want assign itself.
            if (destEntity == this)
                return;

            // Check for attempt to assign value-type.
            AcadImportArc destinationArc = destEntity as AcadImportArc;
            // destinationArc is assigned before the type check, but it is only used after the
            // check has passed.
            if (!(destEntity is AcadImportArc))
                throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportArc'!");

            // Do basic copying first.
            base.CopyValuesTo(destEntity);

            // All right ...
            destinationArc.m_arc.CopyValuesFrom(m_arc);
            // The destination's own objects are overwritten in place rather than replaced, so they
            // must exist; after Dispose m_properties is null.
            destinationArc.m_properties.CopyValuesFrom(m_properties);
        }

        /// <summary>
        /// Create V2D object from this data.
        /// </summary>
        /// <returns><c>V2DObject</c> or <c>null</c>.</returns>
        public override V2DObject CreateV2DObject()
        {
            // Discretize arc at first.
            Poly2 poly = new(m_arc.Discretize(false), AxisType.Z);

            // Prepare polygon.
            V2DPolygon polygon = new(poly, HatchFillProperties.Empty, m_properties, V2DObjectBehaviorFlags.AutoSnappable |
                V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.PropertiesAccessible);

            // ... and return to caller.
            return polygon;
        }

        /// <summary>
        /// Adds bounding box of entity to BBox2 instance.
        /// </summary>
        /// <param name="boundingBox">Bounding box to be added.</param>
        public override void AddBounds(BBox2 boundingBox)
        {
            // The bounds come from the discretised points, so they follow the polygon
            // CreateV2DObject draws rather than the exact arc.
            BBox3 bBox = m_arc.Discretize(false).GetBBox();
            boundingBox.AddBounds(bBox);
        }

        /// <summary>
        /// Translates entity by given translation.
        /// </summary>
        /// <param name="translation">Translation.</param>
        public override void Translate(Vector2 translation)
        {
            // The 2D translation becomes a 3D vector; z is taken to stay unchanged.
            m_arc.Translate(new Vector3(translation));
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Line properties.
        /// </summary>
        public LineProperties LineProps
        {
            get { return m_properties; }
        }
        #endregion
    }
}
