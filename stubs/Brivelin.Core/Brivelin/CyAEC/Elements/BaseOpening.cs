// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseOpening : AECElement
	{
		public BaseOpening()
		{
		}

		/// <summary>An opening placed into its insertion parent (wall or ceiling) with its transformation.</summary>
		public BaseOpening(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
			: base(doc)
		{
			InsertionParent = insertionParent;
			if (transform != null)
				Transformation = transform;
			RefNormal = refNormal == null ? null : new Vector3(refNormal);
			Properties = properties ?? new BasePropertiesCollList();
			IsCursoring = cursoring;
		}

		/// <summary>The element the opening is placed into.</summary>
		public BConstructionalElement InsertionParent { get; set; }

		public Vector3 RefNormal { get; set; }

		/// <summary>The opening's properties.</summary>
		public BasePropertiesCollList Properties { get; set; }

		/// <summary>Whether the opening only follows the cursor (not yet placed).</summary>
		public bool IsCursoring { get; set; }

		public static dynamic OpeningContourType { get; set; }

		public virtual dynamic OpeningSolid { get; set; }

		public static dynamic GetNormalRotationZ(params object[] args)
		{
		    return null;
		}
	}
}
