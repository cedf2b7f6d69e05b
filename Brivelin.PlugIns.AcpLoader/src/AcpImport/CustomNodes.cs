/*
 * Keeps the tag items read for a property in a list and lets callers pick texture mappings out of
 * it. PropertyTagList is a list of ITagItem objects. Its GetTexProps overloads scan the list in
 * order and return the first, or the n-th, item that is a TextureMapping, skipping every other
 * kind. ITagItem is the abstract base each item derives from. It carries a properties index that
 * starts at -1 and that its copy constructor carries over, and subclasses supply Clone and
 * Evaluate.
 */
using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using System;
using AcpDialogs;

namespace AcpImport
{
    #region PropertyTagList

    // List holding the tag items.
    internal class PropertyTagList : List<ITagItem>
    {
        #region Public methods

        /// <summary>
        /// Capacity 1 fits the single item added at once.
        /// </summary>
        public PropertyTagList(ITagItem info)
            : base(1)
        {
            Add(info);
        }

        public PropertyTagList(int capacity)
            : base(capacity)
        {
        }

        public TextureMapping GetTexProps()
        {
            foreach (ITagItem info in this)
            {
                TextureMapping ti = info as TextureMapping;
                if (ti != null)
                {
                    return ti;
                }
            }
            return null;
        }

        /// <summary>
        /// The index counts only TextureMapping items: for items [other, T0, other, T1], index 1
        /// returns T1 and index 2 returns null.
        /// </summary>
        public TextureMapping GetTexProps(int index)
        {
            int curIndex = 0;
            foreach (ITagItem info in this)
            {
                TextureMapping ti = info as TextureMapping;
                if (ti != null)
                {
                    if (curIndex == index)
                    {
                        return ti;
                    }
                    else
                    {
                        curIndex += 1;
                    }
                }
            }
            return null;
        }

        #endregion
    }

    #endregion

    #region ITagItem

    // Base class for all tag items.
    internal abstract class ITagItem : ICloneable
    {
        public abstract object Clone();
        public abstract void Evaluate(ImportData importData, AECProperties aecProps);

        public ITagItem()
        {
        }

        public ITagItem(ITagItem source)
        {
            this.propsIndex = source.propsIndex;
        }

        /// <summary>
        /// Gets or sets the properties index.
        /// </summary>
        public int PropsIndex
        {
            get
            {
                return propsIndex;
            }
            set
            {
                propsIndex = value;
            }
        }

        #region Private and protected members

        /// <summary>
        /// The properties index.
        /// </summary>
        protected int propsIndex = -1;

        #endregion
    }

    #endregion
}
