// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>A 2D symbol: a drawing (2D objects) loaded from a file, placed in a foil.</summary>
    [Serializable]
    public class BSymbol : BaseObject
    {
        public BSymbol(Document document, V2DObjectCollList v2dObjects, string fileName) : base(document)
        {
            V2DObjects = v2dObjects;
            FileName = fileName;
            Props = new SymbolProperties();
            Properties = new BasePropertiesCollList { Props };
        }

        public V2DObjectCollList V2DObjects { get; private set; }

        public string FileName { get; private set; }

        /// <summary>Where the symbol was placed.</summary>
        public Vector3 Position { get; set; } = new Vector3();

        public SymbolProperties Props { get; private set; }

        public BasePropertiesCollList Properties { get; private set; }

        /// <summary>Tells the views that the symbol's data was applied (raised as AppliedData).</summary>
        public void FireAppliedData(object sender)
        {
            if (AppliedData != null)
                AppliedData(sender ?? this, EventArgs.Empty);
        }

        public event EventHandler AppliedData;
    }
}
