// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.ViewVisibilities
{
    /// <summary>What a view manager hides: the foils excluded from its view.</summary>
    [Serializable]
    public class ViewVisibility
    {
        public List<BFoil> ExcludedFoils { get; } = new List<BFoil>();

        /// <summary>The object types hidden in the view.</summary>
        public List<Type> ExcludedBaseObjectTypes { get; } = new List<Type>();

        /// <summary>The sub types hidden per object type.</summary>
        public List<VisibilitySubType> ExcludedSubTypes { get; } = new List<VisibilitySubType>();

        /// <summary>Hides every foil of the document.</summary>
        /// <summary>Whether the sub type of the object is shown: hidden where an entry for its type (or a base type) sets that flag.</summary>
        public bool IsObjectSubTypeVisible(object baseObject, int subType)
        {
            foreach (VisibilitySubType excluded in ExcludedSubTypes)
            {
                if (excluded.BaseObjectType.IsInstanceOfType(baseObject) && subType >= 0 && subType < excluded.Flags.Length && excluded.Flags[subType])
                    return false;
            }
            return true;
        }

        public void SetNoFoilsVisible(Document document)
        {
            ExcludedFoils.Clear();
            foreach (IBaseObject baseObject in document.GetAllObjects(document.DocumentGroup))
            {
                var foil = baseObject as BFoil;
                if (foil != null && !(foil is BView))
                    ExcludedFoils.Add(foil);
            }
        }
    }
}
