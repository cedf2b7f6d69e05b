// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

using Brivelin.CyCore.Collections;
using Brivelin.CyMath;using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A support (column) of a story.</summary>
    public class BaseSupport : AECElement
    {
        /// <summary>Which area of a support is measured.</summary>
        public enum SupportAreaType
        {
            Outside,
            Side
        }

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

        /// <summary>The faces of the support's solid.</summary>
        public virtual dynamic FacesPolys { get; set; } = new Brivelin.CyMath.Collections.Poly3ExList();

        public virtual dynamic AddToggleOffsets(params object[] args)
        {
            return null;
        }
    }
}
