// Stand-in for the program's missing core framework.
using System;
using System.IO;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A symbol: a foil of 2D objects placed as one (a drawing loaded from a file, placed in a foil).</summary>
    [Serializable]
    public class BSymbol : BFoil
    {
        public BSymbol()
        {
            Props = new SymbolProperties();
            Properties = new BasePropertiesCollList { Props };
        }

        /// <summary>A symbol of the 2D objects loaded from the file.</summary>
        public BSymbol(Document document, V2DObjectCollList v2dObjects, string fileName)
            : base(document, Path.GetFileNameWithoutExtension(fileName))
        {
            V2DObjects.AddRange(v2dObjects);
            FileName = fileName;
            Props = new SymbolProperties();
            Properties = new BasePropertiesCollList { Props };
        }

        public V2DObjectList V2DObjects { get; } = new V2DObjectList();

        /// <summary>The file the symbol was loaded from.</summary>
        public string FileName { get; private set; }

        /// <summary>Where the symbol was placed.</summary>
        public Vector3 Position { get; set; } = new Vector3();

        public SymbolProperties Props { get; private set; }

        public BasePropertiesCollList Properties { get; private set; }

        /// <summary>Tells the views that the symbol's data was applied (raised as AppliedData).</summary>
        public override void FireAppliedData(object sender)
        {
            if (AppliedData != null)
                AppliedData(sender ?? this, EventArgs.Empty);
        }

        public event EventHandler AppliedData;
    }
}
