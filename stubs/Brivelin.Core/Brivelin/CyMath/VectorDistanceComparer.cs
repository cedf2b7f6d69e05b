// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyMath
{
    /// <summary>Orders points by their distance from a reference point, nearest first.</summary>
    public class VectorDistanceComparer : IComparer<Vector2>, IComparer<Vector3>
    {
        private readonly Vector2 reference2;
        private readonly Vector3 reference3;

        public VectorDistanceComparer(Vector2 reference)
        {
            reference2 = reference;
        }

        public VectorDistanceComparer(Vector3 reference)
        {
            reference3 = reference;
        }

        public int Compare(Vector2 a, Vector2 b)
        {
            return a.GetDistanceTo(reference2).CompareTo(b.GetDistanceTo(reference2));
        }

        public int Compare(Vector3 a, Vector3 b)
        {
            return a.GetDistanceTo(reference3).CompareTo(b.GetDistanceTo(reference3));
        }
    }
}
