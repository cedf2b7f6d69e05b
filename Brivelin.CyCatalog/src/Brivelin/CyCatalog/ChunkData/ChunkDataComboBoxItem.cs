/*
 * Wraps one chunk data page as a combo box entry, so the box shows the page's description through
 * ToString. The item also holds whether the chunk was found in the file and the operation chosen
 * for it; that operation starts as None and is changed only through the setter.
 */
using System;

using Brivelin.CyUtil;

namespace Brivelin.CyCatalog.ChunkData
{
    /// <summary>
    /// Represents an item in the combobox for chunks to edit
    /// </summary>
    public class ChunkDataComboBoxItem
    {
        bool fExisting;
        ChunkDataPage fPage = null;
        ChunkDataOperationType fOperation = ChunkDataOperationType.None;
        Object fTag = null;

        public ChunkDataComboBoxItem() { }

        /// <summary>
        /// existing is fixed here and never changes afterwards; the dialog passes true only when a
        /// chunk with the page's ID was found as the page was added.
        /// </summary>
        public ChunkDataComboBoxItem(ChunkDataPage page, bool existing)
        {
            this.fPage = page;
            this.fExisting = existing;
        }

        public string Text
        {
            get
            {
                return this.fPage.ChunkDescription;
            }
        }

        public ChunkDataPage Page
        {
            get
            {
                return this.fPage;
            }
        }

        public ChunkDataOperationType Operation
        {
            get
            {
                return this.fOperation;
            }
            set
            {
                this.fOperation = value;
            }
        }

        public bool Existing
        {
            get
            {
                return this.fExisting;
            }
        }

        public object Tag
        {
            get
            {
                return this.fTag;
            }
            set
            {
                this.fTag = value;
            }
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
