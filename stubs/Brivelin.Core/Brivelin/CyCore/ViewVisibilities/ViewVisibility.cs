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

        /// <summary>The sub types hidden in the view, one entry per object type (a flag per sub type).</summary>
        public List<VisibilitySubType> ExcludedSubTypes { get; } = new List<VisibilitySubType>();

        /// <summary>Whether the sub type of the object is shown: not when its type's entry flags it.</summary>
        public bool IsObjectSubTypeVisible(IBaseObject baseObject, int subType)
        {
            VisibilitySubType entry = baseObject == null ? null : ExcludedSubTypes.Find(v => v.BaseObjectType == baseObject.GetType());
            return entry == null || subType < 0 || subType >= entry.Flags.Length || !entry.Flags[subType];
        }

        /// <summary>Shows the foil (takes it out of the hidden foils).</summary>
        public void SetFoilVisible(BFoil foil)
        {
            ExcludedFoils.Remove(foil);
        }

        /// <summary>Hides every registered object type.</summary>
        public void SetNoTypesVisible()
        {
            ExcludedBaseObjectTypes.Clear();
            foreach (ObjectTypeRegistration registration in Application.BaseObjectTypes)
                ExcludedBaseObjectTypes.Add(registration.ObjectType);
        }

        /// <summary>Shows the objects of the type.</summary>
        public void SetBaseObjectTypeVisible(Type objectType)
        {
            ExcludedBaseObjectTypes.Remove(objectType);
        }

        /// <summary>Hides every foil of the document.</summary>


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
