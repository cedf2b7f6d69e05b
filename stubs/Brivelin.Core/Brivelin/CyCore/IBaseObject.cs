// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>An object of a document's model: foils, buildings, stories and the elements inserted into them.</summary>
    public interface IBaseObject
    {
        Guid ObjectGuid { get; }
        string Name { get; set; }
        Document Document { get; set; }
        IBaseObject Parent { get; set; }
        void RemoveChildElement(IBaseObject child, bool createUndo);
        BaseObjectList BaseObjectList { get; }

        /// <summary>The object's properties.</summary>
        Collections.BasePropertiesCollList Properties { get; }

        /// <summary>The order in which views draw the object (higher on top).</summary>
        int DrawingPriority { get; set; }

        /// <summary>The height above zero that the object stands on.</summary>
        double Level { get; }
    }
}
