using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Renovation;
using Brivelin.CyRoof;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
namespace FenviVan.MelvaTix.Elements.FlatRoof {
	/// <summary>
	/// Defines the properties of a flat roof object.
	/// </summary>
	[Serializable]
	public class FlatRoofProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider, IAssignableObject {
        /// <summary>
        /// Die Kontur der Fläche.
        /// </summary>
        // 外轮廓
        readonly private Poly3 m_contour;
		#region Attributes
		/// <summary>
        /// Flachdach
        /// </summary>
        private double m_defaultOverhang;
        public double DefaultOverhang {
            get {
                return m_defaultOverhang;
            }
            set {
                m_defaultOverhang = value;
            }
        }
        /// <summary>
        /// Flachdach
        /// </summary>
        private double[] m_overhangList;
        public double[] OverhangList {
            get {
                return m_overhangList;
            }
            set {
                m_overhangList = value;
            }
        }
        /// <summary>
        /// Flachdach
        /// </summary>
        private int m_CurrentSide;
        public int CurrentSide {
            get {
                return m_CurrentSide;
            }
            set {
                m_CurrentSide = value;
            }
        }
        /// <summary>
        /// Flachdach
        /// </summary>
        private CyRoofSurface m_OutsidePoly = new CyRoofSurface();
        public CyRoofSurface OutsidePoly {
            get {
                return m_OutsidePoly;
            }
            set {
                m_OutsidePoly = value;
            }
        }
        /// <summary>
        /// Flachdach
        /// </summary>
        private const int PK_FLAT_ROOF = 1;
		#endregion

		#region Lifecycle;
		/// <summary>
		/// Initializes a new instance of the <see cref="FlatRoofProperties"/> class.
		/// </summary>
		public FlatRoofProperties()
			: base(typeof(FlatRoofElement), 0) {
			this.DataVersion = 1;

			m_contour = new Poly3();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatRoofProperties"/> class
        /// as copy of another <see cref="FlatRoofProperties"/> object.
        /// </summary>
        /// <param name="properties">The <see cref="FlatRoofProperties"/> to copy.</param>
        protected FlatRoofProperties(FlatRoofProperties properties)
            : base(properties) {
            DataVersion = 1;

            // The contour is duplicated rather than shared, because copyMyFlatRoofValuesTo writes
            // into destination.m_contour with CopyValuesFrom and needs a non-null Poly3 of its own
            // to fill.
            m_contour = new Poly3(properties.m_contour);

            // The copy runs on the source instance, so its private fields are read directly; the
            // allFrameData flag is passed but not evaluated.
            properties.copyMyFlatRoofValuesTo(this, true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatRoofProperties"/> class
        /// by deserialization.
        /// </summary>
        /// <param name="info">The data the object will be serialized to.</param>
        /// <param name="context">The context of the serialization process.</param>
        protected FlatRoofProperties(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // Only the contour and overhangs are restored; OutsidePoly keeps the new CyRoofSurface
            // from its field initializer, and CurrentSide stays zero, because GetObjectData never
            // writes them.
            m_contour = (Poly3)info.GetValue("Contour", typeof(Poly3));
            m_defaultOverhang = (double)info.GetValue("defaultOverhang", typeof(double));
            // The key names must match the strings used in GetObjectData exactly, or loading fails
            // for data written by that method.
            m_overhangList = (double[])info.GetValue("overhangList", typeof(double[]));
        }
		#endregion

		#region Method Overrides
		/// <summary>
        /// Returns a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public override object Clone() {
            return new FlatRoofProperties(this);
        }

        /// <summary>
        /// Returns all the data of the object to serialize it in the given <b>info</b>.
        /// </summary>
        /// <param name="info">The <b>SerializationInfo</b> that holds the serialized
        /// object data.</param>
        /// <param name="context">The <b>StreamingContext</b> for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            DataVersion = 1;

            base.GetObjectData(info, context);
            info.AddValue("Contour", m_contour);
            info.AddValue("defaultOverhang", m_defaultOverhang);
            info.AddValue("overhangList", m_overhangList);
        }

        /// <summary>
        /// Reproduces the behaviour of the <see cref="ICloneable.Clone()"/> method. The important
        /// difference is that the properties of given destination are changed when copying.
        /// </summary>
        /// <param name="destination">The destination to which this instance's data will be copied.</param>
        /// <exception cref="BaseArgumentNullException">Thrown, if <b>destination</b> is null.</exception>
        /// <exception cref="BaseArgumentException">Thrown, if the <b>destination</b> parameter is not
        /// of type <see cref="FlatRoofProperties"/>.</exception>
        public override void CopyValuesTo(CyDialogData destination) {
            if (null == destination)
                throw new BaseArgumentNullException("destination");

            // Copying onto itself returns early, so the overhang array is never cloned over its
            // own reference.
            if (destination == this)
                return;

            FlatRoofProperties target = destination as FlatRoofProperties;
            if (null == target)
                throw new BaseArgumentException("Parameter has not type 'FlatRoofProperties'.", "destination");

            // First call the base implementations...
            base.CopyValuesTo(target);

            // Second, copy this instance's values to the given destination...
            copyMyFlatRoofValuesTo(target, false);
        }

        /// <summary>
        /// Calls the base <em>OnReconstructReferences</em> method.
        /// </summary>
        public override void OnReconstructReferences() {
            base.OnReconstructReferences();
        }

        /// <summary>
        /// Gets the roof boundary polygon.
        /// </summary>
        public Poly3 Contour {
            get { return m_contour; }
        }
		#endregion

		#region Dialog
		/// <summary>
        /// Flachdach
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args) {
            if (null == args)
                return false;

            AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
            FireAddingDialogPages(eventArgs);
            FireAddedDialogPages(eventArgs);
            return true;
        }

        /// <summary>
        /// Flachdach
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
            // Nothing is read from the configuration yet; the method only reports whether a
            // category is present.
            if (null == eventArgs.ConfigCategory) return false;

            return true;
        }

        /// <summary>
        /// Flachdach
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (null == configCategory) return false;
            // The result reports whether persisting the configuration succeeded.
            return configCategory.Configuration.PersistChanges();
        }
		#endregion

		#region IAssignedObject Member

		public void OnAssignedProperties(params object[] parameters) {
		}
		#endregion

		#region Roof Pitch
		/// <summary>
        /// Flachdach
        /// 计算坡屋面的坡度（单位：弧度）
        /// </summary>
        public double CalcPitch() {
            // 外轮廓面的单位法向量
            Vector3 nrm = Contour.GetPolygonPlane().Normal;

            // The normal is a unit vector, so this horizontal length is the sine of the tilt and
            // nrm.z its cosine.
            double normalPjLength = Math.Sqrt(nrm.x * nrm.x + nrm.y * nrm.y);
            // 对于完全平坦的屋顶，坡度为0
            if (normalPjLength < 1e-6) return 0;

            double opposite = Math.Abs(normalPjLength);
            double adjacent = Math.Abs(nrm.z);

            // Taking absolute values keeps the result in 0 to π/2 whichever way the normal points.
            // For example, a normal of (0.6, 0, 0.8) gives Atan2(0.6, 0.8) ≈ 0.6435 rad, about
            // 36.9°.
            return Math.Atan2(opposite, adjacent);
        }
		#endregion

		#region Roof 
		/// <summary>
        /// 根据外轮廓和挑檐创建屋顶表面
        /// </summary>
        public void CreateSurface() {
            // The contour is projected onto the XY plane so the overhangs are applied in plan, one
            // offset per edge from OverhangList.
            Poly2 poly2 = new Poly2(Contour, AxisType.XY);
            poly2.MoveEdgesParallelEx(OverhangList);
            Plane contourPlane = this.Contour.GetPolygonPlane();      // 得到 xoy 坐标系下，外轮廓面的几何属性（外法向量和截距）
            // 计算屋檐外的点在外轮廓所在平面的数值
            Vector3 planePoint = contourPlane.Normal * contourPlane.D;
            Vector3 planeNormal = contourPlane.Normal;
            CyRoofSurface roofSurface = new CyRoofSurface();
            foreach (Vector2 point in poly2.Points) {
                // Each offset plan point is lifted vertically onto the sloped contour plane, so
                // the eave keeps the roof pitch. Points whose lift gives null are skipped, which
                // can leave the surface with fewer corners than the plan polygon.
                Vector3 insertPoint = Vector3.PiercingVertialWidthPlane(new Vector3(point), planePoint, planeNormal);
                if (insertPoint != null) {
                    CyRoofEdgeInfo roofEdgeInfo = new CyRoofEdgeInfo(roofSurface, 3);
                    CyRoofEdge roofEdge = new CyRoofEdge(insertPoint.x, insertPoint.y, insertPoint.z, roofEdgeInfo);
                    roofSurface.Add(roofEdge);
                }
            }
            roofSurface.Closed = true;
            // The previous surface is replaced rather than updated, so callers holding the old
            // OutsidePoly reference do not see the new one.
            OutsidePoly = roofSurface;
        }
		#endregion
		/// <summary>
		/// Copies the flatroof values to a destination.
		/// </summary>
		/// <param name="destination">The destination <see cref="FlatRoofProperties"/> where this instanse's values are copied to.</param>
		/// <param name="allFrameData">Not evaluated.</param>
		private void copyMyFlatRoofValuesTo(FlatRoofProperties destination, bool allFrameData) {
			destination.m_contour.CopyValuesFrom(m_contour);
            destination.m_defaultOverhang = m_defaultOverhang;
            // With no source list, the destination keeps its own overhangs rather than being set
            // to null. The array is cloned so that later edits to one object do not change the
            // other.
            if (m_overhangList != null) {
                destination.m_overhangList = (m_overhangList.Clone() as double[]);
            }
            // A surface set to null through the OutsidePoly setter is recreated here, so
            // CopyValuesFrom always has a target.
            if (destination.m_OutsidePoly == null)
                destination.m_OutsidePoly = new CyRoofSurface();
            destination.m_OutsidePoly.CopyValuesFrom(this.m_OutsidePoly);
		}
	}
}
