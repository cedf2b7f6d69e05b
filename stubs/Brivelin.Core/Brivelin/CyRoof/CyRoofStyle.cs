// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath.Collections;
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	public class CyRoofStyle
	{
		public virtual Poly3List GetRoofPolygons()
		{
			return new Poly3List();
		}

		public static CyRoofStyle CreateLayer(object roof, object distance, object layerProps)
		{
			return default(CyRoofStyle);
		}

		public virtual AECRoofElement BaseObjectReference { get; set; }

		public virtual dynamic Min { get; set; } = new Brivelin.CyMath.Vector3();

		public virtual int GetSectionCount()
		{
			return default(int);
		}

		public virtual CyRoofSection GetSection(int sectionIndex)
		{
			return default(CyRoofSection);
		}

		public virtual dynamic Max { get; set; }

		public virtual void Clear()
		{
		}

		public virtual void AddSection(CyRoofSection cySec)
		{
		}

		public virtual bool ComputeRoof()
		{
			return default(bool);
		}

		public virtual dynamic Sections { get; set; }
	}
}
