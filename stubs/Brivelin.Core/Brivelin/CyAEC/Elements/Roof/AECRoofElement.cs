// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CySolid;
using Brivelin.CyRoof;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using System;
using Brivelin.CyCore;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	public class AECRoofElement : AECElement
	{
		public virtual dynamic RoofProps { get; set; }

		public virtual void RemoveChildElement(AECElement oldBoardAndAnglesChildren, bool boolean)
		{
		}

		public virtual double GetLevelZ()
		{
			return default(double);
		}

		public static void AddFacePoly(Poly3List polyList, CyRoofSurface rs)
		{
		}

		public virtual dynamic Roof { get; set; }

		public virtual Poly3List GetRoofPolygons(object roof)
		{
			return new Poly3List();
		}

		public virtual CyRoofStyle RoofCladdingBottom { get; set; } = new CyRoofStyle();

		public virtual CyRoofStyle RoofCladdingTop { get; set; } = new CyRoofStyle();

		public virtual bool RebuildSurfaces(bool allLayers)
		{
			return default(bool);
		}

		public static Solid CreateRoofsurfaceInvertSolid(bool boolean, CyRoofStyle layerInfo, CyRoofSurface surface, int dataIndex, int int32)
		{
			return default(Solid);
		}

		public static void RemoveSpacesBetweenEdges(CyRoofStyle layerInfo)
		{
		}

		public virtual Solid CreateInverseRoofSolid(bool toTop, CyRoofStyle roofLayer, object eDefault, int matID, int matID2, double value)
		{
			return default(Solid);
		}

		public virtual dynamic ParentStory { get; set; }

		public virtual dynamic MatRafter { get; set; }

		public virtual dynamic MatRidgePurlin { get; set; }

		public virtual void ClippPurlins(RayXYZArray rafterAxises)
		{
		}

		public static void AddFacePoly(Poly3List polyList, Poly3 inv)
		{
		}

		public AECRoofElement()
		{
		}

		public AECRoofElement(Document doc)
			: base(doc)
		{
		}

		public AECRoofElement(AECRoofElement source)
			: base(source)
		{
		}

		protected AECRoofElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
