using System;
using System.Collections.Generic;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Tools.VisualSurfaceDectetion
{
    /// <summary>
    /// The part of a face that is seen from the top: the face's tag and the visible polygon on the
    /// face's plane.
    /// </summary>
    public class VisibleSurface
    {
        public VisibleSurface(object tag, Poly3Ex surface)
        {
            Tag = tag;
            Surface = surface;
        }

        public object Tag { get; private set; }

        public Poly3Ex Surface { get; private set; }

        /// <summary>The face's tag under the name the wind-zone elements read it by.</summary>
        public object ParentObject { get { return Tag; } }

        /// <summary>The visible polygon under the name the wind-zone elements read it by.</summary>
        public Poly3Ex Conturs { get { return Surface; } }

        /// <summary>
        /// The area that the outlines of the polygons cover together, as pieces that do not overlap.
        /// </summary>
        public static List<Poly2Ex> Union(List<Poly2Ex> polygons)
        {
            Poly3List outlines = new Poly3List();
            foreach (Poly2Ex polygon in polygons)
            {
                outlines.Add(new Poly3(polygon.Contours[0], 0));
            }
            List<Poly2Ex> result = new List<Poly2Ex>();
            foreach (Poly3 piece in Poly3W.Union(outlines))
            {
                result.Add(new Poly2Ex(new Poly3Ex(piece)));
            }
            return result;
        }
    }
}
