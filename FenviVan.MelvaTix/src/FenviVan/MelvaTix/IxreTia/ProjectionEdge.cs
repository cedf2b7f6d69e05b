using Brivelin.CyMath.Geo2D;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// The projecting edge at the eaves of a roof section (an edge step under the bottom purlin).
	/// </summary>
	public class ProjectionEdge
	{
		public virtual bool CreateProjectionEdge { get; set; }

		/// <summary>
		/// Builds the edge's outline and its two bolt outlines from the profile polygon; the
		/// stand-in of the roof engine builds none.
		/// </summary>
		public virtual void Create(Poly2 edgePoly, ref Poly2 edgePolyBreit1, ref Poly2 edgePolyBreit2, bool mirroring, double mirrorPosition)
		{
		}
	}
}
