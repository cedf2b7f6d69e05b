using System;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// A block of the CAD file: its entities, the references to other blocks and its origin.
    /// </summary>
    [Serializable]
    public class AcadImportBlock : ICloneable, IDisposable
    {
        /// <summary>
        /// Kind of block: model space, paper space or a block of its own that is only drawn through references
        /// </summary>
        public enum AcadBlockType
        {
            ModelSpace,
            PaperSpace,
            CustomBlock
        }

        public AcadImportBlock(long id, string name, Vector3 origin)
        {
            ID = id;
            Name = name;
            Origin = origin ?? new Vector3();
            Selected = true;
            Entities = new AcadImportEntityList();
            References = new AcadImportEntityList();
            if (name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase))
                BlockType = AcadBlockType.ModelSpace;
            else if (name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase))
                BlockType = AcadBlockType.PaperSpace;
            else
                BlockType = AcadBlockType.CustomBlock;
        }

        public long ID { get; private set; }

        public string Name { get; private set; }

        public Vector3 Origin { get; private set; }

        public AcadBlockType BlockType { get; private set; }

        public bool Selected { get; set; }

        public AcadImportEntityList Entities { get; private set; }

        public AcadImportEntityList References { get; private set; }

        /// <summary>
        /// A copy with copies of the entities and references
        /// </summary>
        public object Clone()
        {
            AcadImportBlock block = new AcadImportBlock(ID, Name, new Vector3(Origin));
            block.Selected = Selected;
            foreach (AcadImportEntity entity in Entities)
                block.Entities.Add((AcadImportEntity)entity.Clone());
            foreach (AcadImportEntity reference in References)
                block.References.Add((AcadImportEntity)reference.Clone());
            return block;
        }

        public void Dispose()
        {
            foreach (AcadImportEntity entity in Entities)
                (entity as IDisposable)?.Dispose();
            Entities.Clear();
            References.Clear();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
