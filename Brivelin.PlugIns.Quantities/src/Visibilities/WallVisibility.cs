/*
 * Sets up what the quantities view shows for walls. The constructor used picks the quantity type
 * and subtype label. A ContactArea area type counts as area and is drawn in top and 3D views; a
 * SurfaceArea type counts as section and is drawn in sections and 3D; the parameterless
 * constructor counts volume. Every constructor, including copy and deserialization, then registers
 * the same transparent and invisible object types.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyUtil;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyCore.Graphics3D;


namespace Brivelin.PlugIns.Quantities.Visibilities 
{
	[Serializable]
	public class WallVisibility : QuantitiesVisibility 
	{
		WallAreaType areaType;

		/// <summary>
		/// Only ContactArea maps to the Area type; any other value maps to Section, and a value
		/// other than the two handled ones gets no subtype name or drawing flags here.
		/// </summary>
		public WallVisibility(WallAreaType areaType)
			: base(typeof(BaseWall), areaType == WallAreaType.ContactArea ? QuantitiesType.Area : QuantitiesType.Section, 0, QuantitiesType.Area)
		{
			this.areaType = areaType;

			if(areaType == WallAreaType.ContactArea)
			{
				this.subTypeName = ResourceHelper.GetString("strContactArea");
				this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			}
			else if(areaType == WallAreaType.SurfaceArea)
			{
				this.subTypeName = ResourceHelper.GetString("strSurfaceArea");
				this.drawingFlags = DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
			}
			
			this.InitTransparentObjects();
			this.InitInvisibleObjects();
		}

		public WallVisibility()
			: base(typeof(BaseWall), QuantitiesType.Volume, 0, QuantitiesType.Volume)
		{
			this.subTypeName = ResourceHelper.GetString("strVolume");
			
			this.InitTransparentObjects();
			this.InitInvisibleObjects();
		}

		public WallVisibility(WallVisibility source)
			: base(source)
		{
			if(source == null)
				throw new BaseArgumentNullException("source");

			this.areaType = source.areaType;
			
			this.InitTransparentObjects();
			this.InitInvisibleObjects();
		}

		protected WallVisibility(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the key written by GetObjectData.
			this.areaType = (WallAreaType)info.GetValue("AreaType", typeof(WallAreaType));

			this.InitTransparentObjects();
			this.InitInvisibleObjects();
		}
			
		public override object[] Params
		{
			// Only area-typed instances, that is ContactArea, pass their area type on; section and
			// volume instances return null.
			get{ return this.QuantitiesType == QuantitiesType.Area ? new object[1] {this.areaType} : null; }
		}
		
		public override object Clone()
		{
			return new WallVisibility(this);
		}

		#region ISerializable Members

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("AreaType", this.areaType);
		}

		#endregion

		#region Initialization

		void InitTransparentObjects()
		{
			// Supports, ceilings, roofs, dormers, floors, chimneys and foundations are drawn
			// transparent around the walls.
			objectsToBeTransparent.Add(typeof(BaseSupport));
			objectsToBeTransparent.Add(typeof(BaseCeiling));
			objectsToBeTransparent.Add(typeof(BaseRoof));
			objectsToBeTransparent.Add(typeof(BaseRoofShape));
			objectsToBeTransparent.Add(typeof(BaseDormer));
			objectsToBeTransparent.Add(typeof(BaseDormerShape));
			objectsToBeTransparent.Add(typeof(BaseFloor));
			objectsToBeTransparent.Add(typeof(BaseChimney));
			objectsToBeTransparent.Add(typeof(BaseFoundation));
		}

		void InitInvisibleObjects()
		{
			// Walls and mesh objects are hidden.
			objectsToBeInvisible.Add(typeof(BaseWall));
			objectsToBeInvisible.Add(typeof(BMeshObject));
		}
		
		#endregion
	}
}
