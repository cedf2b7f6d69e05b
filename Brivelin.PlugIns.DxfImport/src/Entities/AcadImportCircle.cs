using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using TeighaX;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyUtil;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// Class implementing Acad import entity as a circle object.
    /// </summary>
    [Serializable]
    public class AcadImportCircle : AcadImportEntity, IDisposable
    {
        /// <summary>
        /// Circle entity data.
        /// </summary>
        private Circle3 m_circle;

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
        /// <param name="center">Center of circle.</param>
        /// <param name="radius">Radius of circle.</param>
        /// <param name="normal">Normal vector of circle plane.</param>
        public AcadImportCircle(IAcadEntity entity, Vector3 center, double radius, Vector3 normal)
            : base(entity)
        {
            // Setup defaults.
            m_circle = new Circle3(center, radius, normal);
            // Line properties start at their defaults and are set afterwards through LineProps.
            m_properties = new LineProperties();
        }

        /// <summary>
        /// Copy constructor method.
        /// </summary>
        /// <param name="source">Source of copy.</param>
        public AcadImportCircle(AcadImportCircle source) : base(source)
        {
            // Copy data of source.
            m_circle = (Circle3)source.m_circle.Clone();
            // Deep copies keep the clone independent of the source's circle and properties.
            m_properties = (LineProperties)source.m_properties.Clone();
        }

        /// <summary>
        ///  De-serialization constructor used to rebuild instance with context data readen from proper stream.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected AcadImportCircle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // No version check: both entries must exist in every stored stream.
            m_circle = (Circle3)info.GetValue("circle", typeof(Circle3));
            m_properties = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
        }

        /// <summary>
        /// Clones this instance of <c>AcadImportCircle</c>.
        /// </summary>
        /// <returns>Cloned instance of itself.</returns>
        public override object Clone()
        {
            // Make deep copy of itself and return copy to caller.
            return new AcadImportCircle(this);
       }

        /// <summary>
        /// Releases the unmanaged resources used by the <c>AcadImportCircle</c> instance.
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
                    // Disposing again does nothing because of m_bDisposed, and m_properties is set
                    // to null after disposal.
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
        /// Disposes this <c>AcadImportCircle</c> instance.
        /// </summary>
        public void Dispose()
        {
            // No finalizer is shown, so only an explicit Dispose call releases the properties.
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

            info.AddValue("circle", m_circle);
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
            if (destEntity is not AcadImportCircle destinationCircle)
                throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportCircle'!");

            // Do basic copying first.
            base.CopyValuesTo(destEntity);

            // All right ...
            destinationCircle.m_circle.CopyValuesFrom(m_circle);
            // Fails if the destination was disposed, because its m_properties is null then.
            destinationCircle.m_properties.CopyValuesFrom(m_properties);
        }

        /// <summary>
        /// Create V2D object from this data.
        /// </summary>
        /// <returns><c>V2DObject</c> or <c>null</c>.</returns>
        public override V2DObject CreateV2DObject()
        {
            // Discretize circle at first.
            Poly2 poly = new(m_circle.Discretize(), AxisType.Z);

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
            // Get boundaries of circle.
            Vector3 min = new(m_circle.Center);
            // The box is worked out from centre and radius only, which assumes the circle lies in
            // the XY plane. A centre at (2,3) with radius 1 gives min (1,2) and max (3,4).
            min.x -= m_circle.Radius;
            min.y -= m_circle.Radius;
            Vector3 max = new(m_circle.Center);
            max.x += m_circle.Radius;
            max.y += m_circle.Radius;
            if (min.x < boundingBox.min.x)
                boundingBox.min.x = min.x;
            if (min.y < boundingBox.min.y)
                boundingBox.min.y = min.y;
            if (max.x > boundingBox.max.x)
                boundingBox.max.x = max.x;
            if (max.y > boundingBox.max.y)
                boundingBox.max.y = max.y;
        }

        /// <summary>
        /// Translates entity by given translation.
        /// </summary>
        /// <param name="translation">Translation.</param>
        public override void Translate(Vector2 translation)
        {
            // The 2D translation becomes a 3D vector; z is taken to stay unchanged.
            m_circle.Translate(new Vector3(translation));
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
