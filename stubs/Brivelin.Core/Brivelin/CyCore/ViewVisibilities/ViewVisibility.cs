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

        /// <summary>Hides every foil of the document.</summary>
        /// <summary>Whether the sub type of the object is shown; the stand-in hides no sub types.</summary>
        public bool IsObjectSubTypeVisible(object baseObject, int subType)
        {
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
