// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brivelin.CyCore.Collections
{
    /// <summary>The properties a list dialog shows, one page each.</summary>
    [Serializable]
    public class BasePropertiesCollList : List<BaseProperties>
    {
        public BasePropertiesCollList()
        {
        }

        /// <summary>A list for the properties of the owner, with room for capacity entries.</summary>
        public BasePropertiesCollList(object owner, int capacity) : base(capacity)
        {
            Owner = owner;
        }

        [NonSerialized] private object owner;

        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>Adds the properties; in a list of an owner they belong to it (their Parent).</summary>
        public new void Add(BaseProperties properties)
        {
            if (owner != null && properties != null)
                properties.Parent = owner;
            base.Add(properties);
        }

        /// <summary>The first entry of the type (or of a type derived from it), or null.</summary>
        public BaseProperties GetTypedObject(Type type)
        {
            foreach (BaseProperties properties in this)
            {
                if (properties != null && type.IsInstanceOfType(properties))
                {
                    return properties;
                }
            }
            return null;
        }

        /// <summary>The first entry of the type, or (with <paramref name="derivedTypes"/>) of a type derived from it; or null.</summary>
        public BaseProperties GetTypedObject(Type type, bool derivedTypes)
        {
            return derivedTypes ? GetTypedObject(type) : Find(p => p != null && p.GetType() == type);
        }

        /// <summary>Shows the properties in a list dialog.</summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            return new Brivelin.CyGUI.Base.CyListDialog(Brivelin.CyGUI.Base.DialogCreateFlags.OkButton | Brivelin.CyGUI.Base.DialogCreateFlags.CancelButton).ShowDialog(owner, this);
        }

        /// <summary>The properties of the list that belong to the type and sub type (a new list).</summary>
        public BasePropertiesCollList FindBasePropertiesList(Type objectType, int subType)
        {
            BasePropertiesCollList list = new BasePropertiesCollList();
            foreach (BaseProperties properties in this)
            {
                if (properties != null && properties.ObjectType == objectType && properties.ObjectSubType == subType)
                    list.Add(properties);
            }
            return list;
        }
    }
}
