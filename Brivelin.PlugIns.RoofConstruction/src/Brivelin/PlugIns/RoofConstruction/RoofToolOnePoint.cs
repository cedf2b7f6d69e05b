using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// Puts a roof automatically over the walls round a point: the closed chain of walls of the point's story whose
	/// centre lines (joined end to end) enclose it; the roof's outline runs along the chain's outer faces. Where no
	/// chain encloses the point, the tool goes on taking points.
	/// </summary>
	public class RoofToolOnePoint : ToolOnePoint
	{
		private const double JoinTolerance = 0.001;

		public RoofToolOnePoint(Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText, null)
		{
		}

		protected override Result TransferPoint(Vector3 point)
		{
			BStory story = AECManager.GetStoryFromFoil(document, foil);
			BEnvironment environment = AECManager.GetEnvironment(document);
			if (story == null || environment == null)
				return Result.Continue;
			List<BaseWall> walls = environment.GetObjects(ObjectSearchScope.ActiveStory, story, typeof(BaseWall)).OfType<BaseWall>().Where(w => w.CenterLine != null).ToList();
			foreach (BaseWall start in walls)
			{
				List<BaseWall> chain = FindChain(start, walls);
				if (chain == null)
					continue;
				Poly3 outline = OuterOutline(chain);
				if (outline != null && outline.IsPointInside(new Vector3(point.x, point.y, outline.FirstPoint.z)))
				{
					RoofInsertion.Insert(document, foil, undoText, outline);
					return Result.Finished;
				}
			}
			return Result.Continue;
		}

		/// <summary>The walls joined end to end from <paramref name="start"/> back to it (each axis turned to run on), or null.</summary>
		private static List<BaseWall> FindChain(BaseWall start, List<BaseWall> walls)
		{
			var chain = new List<BaseWall> { start };
			Vector3 end = ((Line3)start.CenterLine).p2;
			while (chain.Count <= walls.Count)
			{
				if (end.GetDistanceTo(((Line3)start.CenterLine).p1) < JoinTolerance && chain.Count >= 3)
					return chain;
				BaseWall next = walls.FirstOrDefault(w => !chain.Contains(w) && (((Line3)w.CenterLine).p1.GetDistanceTo(end) < JoinTolerance || ((Line3)w.CenterLine).p2.GetDistanceTo(end) < JoinTolerance));
				if (next == null)
					return null;
				Line3 axis = (Line3)next.CenterLine;
				end = axis.p1.GetDistanceTo(end) < JoinTolerance ? axis.p2 : axis.p1;
				chain.Add(next);
			}
			return null;
		}

		/// <summary>The chain's outer faces: each axis moved outwards by half its wall's thickness, neighbouring faces met at their corner.</summary>
		private static Poly3 OuterOutline(List<BaseWall> chain)
		{
			// The chain's corners in order (the start of each wall as the chain runs).
			var corners = new List<Vector3>();
			Vector3 at = ((Line3)chain[0].CenterLine).p1;
			foreach (BaseWall wall in chain)
			{
				Line3 axis = (Line3)wall.CenterLine;
				corners.Add(at);
				at = axis.p1.GetDistanceTo(at) < JoinTolerance ? axis.p2 : axis.p1;
			}
			double area = 0.0;
			for (int i = 0; i < corners.Count; i++)
				area += corners[i].x * corners[(i + 1) % corners.Count].y - corners[(i + 1) % corners.Count].x * corners[i].y;
			double outwards = area > 0 ? 1.0 : -1.0;

			// Each face as a point and a direction.
			int n = corners.Count;
			var origins = new Vector3[n];
			var directions = new Vector3[n];
			for (int i = 0; i < n; i++)
			{
				Vector3 a = corners[i], b = corners[(i + 1) % n];
				Vector3 d = new Vector3(b.x - a.x, b.y - a.y, 0).Normalized();
				double half = 0.5 * chain[i].Thickness;
				origins[i] = new Vector3(a.x + d.y * half * outwards, a.y - d.x * half * outwards, a.z);
				directions[i] = d;
			}
			Poly3 outline = new Poly3 { Closed = true };
			for (int i = 0; i < n; i++)
			{
				int p = (i + n - 1) % n;
				double cross = directions[p].x * directions[i].y - directions[p].y * directions[i].x;
				if (Math.Abs(cross) < 1e-9)
				{
					outline.Points.Add(new Vector3(origins[i]));
					continue;
				}
				// Where the previous face meets this one.
				double t = ((origins[i].x - origins[p].x) * directions[i].y - (origins[i].y - origins[p].y) * directions[i].x) / cross;
				outline.Points.Add(new Vector3(origins[p].x + t * directions[p].x, origins[p].y + t * directions[p].y, corners[i].z));
			}
			return outline;
		}
	}
}
