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

		/// <summary>The window's outline from above in its own coordinates: width by height.</summary>
		public virtual Brivelin.CyMath.Geo3D.Poly3 GetTopViewPoly()
		{
			return new Brivelin.CyMath.Geo3D.Poly3(new[] { new Brivelin.CyMath.Vector3(0, 0, 0), new Brivelin.CyMath.Vector3(Width, 0, 0), new Brivelin.CyMath.Vector3(Width, Height, 0), new Brivelin.CyMath.Vector3(0, Height, 0) });
		}

		public override double Width { get; set; }

		public override double Height { get; set; }

		public virtual void SetParentRoofCrease(object data)
		{
		}
	}
}
