using System;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// A layer of the CAD file; entities of deselected layers are not imported.
    /// </summary>
    [Serializable]
    public class AcadImportLayer : ICloneable
    {
        public AcadImportLayer(int id, string name)
        {
            ID = id;
            Name = name;
            Selected = true;
        }

        public int ID { get; private set; }

        public string Name { get; private set; }

        public bool Selected { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
