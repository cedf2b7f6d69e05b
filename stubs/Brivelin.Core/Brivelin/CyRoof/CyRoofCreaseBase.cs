// Stand-in for the program's missing core framework.
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath.Geo2D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	public class CyRoofCreaseBase
	{
		public virtual int GetSurfaceCount()
		{
			return default(int);
		}

		public virtual CyRoofSurface GetSurface(int i)
		{
			return default(CyRoofSurface);
		}

		public virtual dynamic ParentSection { get; set; }

		public virtual double EavesHeight { get; set; }

		public virtual int Overhang { get; set; }

		public virtual Line2 GetRafterLine()
		{
			return default(Line2);
		}

		public virtual bool IsVerge { get; set; }

		public virtual List<CyRoofSurface> Surfaces { get; set; }

		public virtual void AddSurface(CyRoofSurface surface)
		{
		}

		public virtual void RemoveSurface(object value)
		{
		}

		public virtual dynamic CreaseDataReference { get; set; }

		public virtual dynamic Pos { get; set; }

		public virtual dynamic Pitch { get; set; }

		public virtual RayXYZArray GetEdges(bool boolean)
		{
			return new RayXYZArray();
		}

		public virtual dynamic CurvePoints { get; set; }
	}
}
