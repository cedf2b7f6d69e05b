// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The profiles of a construction.</summary>
    [Serializable]
    public class ProfileList : List<Profile>
    {
        /// <summary>The index of this very profile (not an equal one), -1 when it is not in the list.</summary>
        public int IndexOfReference(Profile profile)
        {
            for (int i = 0; i < Count; i++)
                if (ReferenceEquals(this[i], profile))
                    return i;
            return -1;
        }

        public void CopyValuesFrom(ProfileList source)
        {
            Clear();
            AddRange(source);
        }
    }
}
