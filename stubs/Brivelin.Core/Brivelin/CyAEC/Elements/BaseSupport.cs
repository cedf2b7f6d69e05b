// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A support (column) standing in a story.</summary>
    public class BaseSupport : AECElement
    {
        public BaseSupport()
        {
        }

        /// <summary>A support standing at the position with its properties.</summary>
        public BaseSupport(Document doc, Vector3 position, BaseProperties properties)
            : base(doc)
        {
            Position = position == null ? null : new Vector3(position);
            Properties = new BasePropertiesCollList();
            if (properties != null)
                Properties.Add(properties);
        }

        public Vector3 Position { get; set; }

        public BasePropertiesCollList Properties { get; set; }


    public virtual dynamic AddToggleOffsets(params object[] args)
    {
        return null;
    }

        /// <summary>The faces of the support's solid.</summary>
        public virtual dynamic FacesPolys { get; set; } = new Brivelin.CyMath.Collections.Poly3ExList();
    }
}
