using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyUtil;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// Class implementing Acad import entity as a block reference object.
    /// </summary>
    [Serializable]
    public class AcadImportBlockReference : AcadImportEntity
    {
        /// <summary>
        /// Insertion point of block reference.
        /// </summary>
        private readonly Vector3 m_point;

        /// <summary>
        /// Name of block reference.
        /// </summary>
        private string m_strName;

        /// <summary>
        /// Visibility of block reference.
        /// </summary>
        private bool m_bVisible;

        /// <summary>
        /// Scaling of block reference.
        /// </summary>
        private readonly Vector3 m_scaling;

        /// <summary>
        /// Rotation of block reference in degrees [0..360].
        /// </summary>
        private double m_dRotation;

        /// <summary>
        /// Current version supported.
        /// </summary>
        private const int iVersion = 11;

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="entity">ACAD entity.</param>
        /// <param name="point">Insertion point of block reference.</param>
        public AcadImportBlockReference(IAcadEntity entity, Vector3 point)
            : base(entity)
        {
            // Set current version.
            Version = iVersion;

            // Make safe cast ...
            IAcadBlockReference? block = entity as IAcadBlockReference ?? throw new BaseArgumentException("Entity is not an 'IAcadBlockReference'.", "entity");
            // ... and initialize members.
            m_point = point;
            // Only the name, visibility, scale and rotation are copied; the block's contents are
            // not kept here.
            m_strName = block.Name;
            m_bVisible = block.Visible;
            m_scaling = new Vector3(block.XScaleFactor, block.YScaleFactor, block.ZScaleFactor);
            m_dRotation = block.Rotation;
        }

        /// <summary>
        /// Copy constructor method.
        /// </summary>
        /// <param name="source">Source of copy.</param>
        public AcadImportBlockReference(AcadImportBlockReference source)
            : base(source)
        {
            // Point and scaling are cloned because they are mutable reference objects that
            // CopyValuesTo and Translate change in place.
            m_point = (Vector3)source.m_point.Clone();
            m_strName = source.m_strName;
            m_bVisible = source.m_bVisible;
            m_scaling = (Vector3)source.m_scaling.Clone();
            m_dRotation = source.m_dRotation;
        }

        /// <summary>
        ///  De-serialization constructor used to rebuild instance with context data readen from proper stream.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected AcadImportBlockReference(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Point, name and visibility exist in every version and are read without a check.
            m_point = (Vector3)info.GetValue("point", typeof(Vector3));
            m_strName = info.GetString("name");
            m_bVisible = info.GetBoolean("visible");

            // Scaling was added in version 10; older data, or a failed read, falls back to unit
            // scale 1,1,1.
            m_scaling = null;
            try
            {
                if (Version >= 10)
                    m_scaling = (Vector3)info.GetValue("scaling", typeof(Vector3));
            }
            catch (SerializationException e)
            {
                Logging.Log(this, "Deserialization constructor", e);
            }

            if (m_scaling == null)
                m_scaling = new Vector3(1.0, 1.0, 1.0);

            // Rotation was added in version 11; older data keeps 0.
            m_dRotation = 0.0;
            try
            {
                if (Version >= 11)
                    m_dRotation = info.GetDouble("rotation");
            }
            catch (SerializationException e)
            {
                Logging.Log(this, "Deserialization constructor", e);
            }
        }

        /// <summary>
        /// Clones this instance of <c>AcadImportBlockReference</c>.
        /// </summary>
        /// <returns>Cloned instance of itself.</returns>
        public override object Clone()
        {
            // Make deep copy of itself and return copy to caller.
            return new AcadImportBlockReference(this);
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
            // Set up current version info.
            Version = iVersion;

            // Version is set before the base call so the stream is tagged 11, which makes a later
            // read expect scaling and rotation.
            base.GetObjectData(info, context);

            info.AddValue("point", m_point);
            info.AddValue("name", m_strName);
            info.AddValue("visible", m_bVisible);
            info.AddValue("scaling", m_scaling);
            info.AddValue("rotation", m_dRotation);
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
            if (destEntity is not AcadImportBlockReference destinationBlock)
                throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportBlockReference'!");

            // Do basic copying first.
            base.CopyValuesTo(destEntity);

            // All right ...
            destinationBlock.m_point.CopyValuesFrom(m_point);
            // The readonly point and scaling are changed in place here because they cannot be
            // reassigned.
            destinationBlock.m_strName = m_strName;
            destinationBlock.m_bVisible = m_bVisible;
            destinationBlock.m_scaling.CopyValuesFrom(m_scaling);
            destinationBlock.m_dRotation = m_dRotation;
        }

        /// <summary>
        /// Create V2D object from this data.
        /// </summary>
        /// <returns><c>V2DObject</c> or <c>null</c>.</returns>
        public override V2DObject? CreateV2DObject()
        {
            // Currently do not supported and load block, if existed,
            // separately.
            return null;
        }

        /// <summary>
        /// Adds bounding box of entity to BBox2 instance.
        /// </summary>
        /// <param name="boundingBox">Bounding box to be added.</param>
        public override void AddBounds(BBox2 boundingBox)
        {
            // Only the insertion point widens the bounds; the extent of the block contents is not
            // counted.
            if (m_point.x < boundingBox.min.x)
                boundingBox.min.x = m_point.x;
            if (m_point.y < boundingBox.min.y)
                boundingBox.min.y = m_point.y;
            if (m_point.x > boundingBox.max.x)
                boundingBox.max.x = m_point.x;
            if (m_point.y > boundingBox.max.y)
                boundingBox.max.y = m_point.y;
        }

        /// <summary>
        /// Translates entity by given translation.
        /// </summary>
        /// <param name="translation">Translation.</param>
        public override void Translate(Vector2 translation)
        {
            // Changes the readonly point in place; z is left unchanged.
            m_point.Translate(translation.x, translation.y, 0.0);
        }

        /// <summary>
        /// Gets the transformation that corresponds to this block reference.
        /// </summary>
        /// <returns>Transformation.</returns>
        public Matrix4 GetTransformation()
        {
            // Correct angle and calculate matrix from rotation angle.
            Matrix4 matrix = Matrix4.Scaling(m_scaling.x, m_scaling.y, m_scaling.z) * Matrix4.RotationZ(-m_dRotation);

            // Calculate final transformation considering also insertion point.
            matrix.PostTranslate(m_point);

            // ... and return to caller.
            return matrix;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the insertion point of block reference.
        /// </summary>
        public Vector3 InsertionPoint { get { return m_point; } }

        /// <summary>
        /// Gets the name of block reference.
        /// </summary>
        public string Name { get { return m_strName; } }

        /// <summary>
        /// Gets the visibility of block reference.
        /// </summary>
        public bool Visible { get { return m_bVisible; } }

        /// <summary>
        /// Gets the scaling of block reference.
        /// </summary>
        public Vector3 Scaling { get { return m_scaling; } }

        /// <summary>
        /// Gets the rotation of block reference in degrees [0..360].
        /// </summary>
        public double Rotation { get { return m_dRotation; } }
        #endregion
    }
}
