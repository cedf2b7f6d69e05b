// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseRoofWindow : BaseOpening
	{
		public virtual Poly3 GetOpeningPoly3(object fitting)
		{
			return default(Poly3);
		}

		public virtual dynamic Properties { get; set; }

		public virtual void OnParentChanged()
		{
		}

		public virtual dynamic ParentRoofCrease { get; set; }

		public virtual bool InitializeUpdate()
		{
			return default(bool);
		}

		public virtual void ConstructSolidGeometry()
		{
		}

		public virtual void FinalizeUpdate(bool initializeResult2)
		{
		}

		public virtual dynamic Transformation { get; set; }

		public virtual double Width { get; set; }

		public virtual double Height { get; set; }

		public virtual void SetParentRoofCrease(object data)
		{
		}

		public virtual dynamic GetTopViewPoly(params object[] args)
		{
		    return null;
		}
	}
}
