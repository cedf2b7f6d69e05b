/*
 * Deletes a hole, meaning an inner contour at index 1 or higher, from a solar area when the user
 * clicks in a 2D view. The constructor records the holes of every solar area on every foil, keyed
 * by area Guid. CurrentPoly holds the primed hole, and ViewMapPolys records for each view whether
 * that hole is registered there. On a click, TransferPoint finds the area that owns the primed
 * hole, removes the matching contour and rebuilds the area.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.SolarPlants.Flat.Cursors;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    public class ToolRemoveAreaHole : ToolOnePoint, IChooseAreaHoleTool
	{
		/// <summary>
		/// Maps an area Guid to its holes; UpdateAreaHoles fills it, and only the constructor calls
		/// that method.
		/// </summary>
		private Dictionary<Guid, Poly3List> areaHoles;
		private Poly3 primedPolyAreaHole;
		/// <summary>
		/// Holds one entry per view map, null where no hole is registered; it is cleared whenever
		/// CurrentPoly changes.
		/// </summary>
		private readonly IDictionary<IViewMapGeo, Poly3> viewMapPolys = new Dictionary<IViewMapGeo, Poly3>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolRemoveAreaHole"/> class.
		/// </summary>
		/// <param name="doc">The doc.</param>
		public ToolRemoveAreaHole(Document doc, BFoil foil)
			: base(doc, foil, null, null, ExclusiveMode.LastNodeExclusive)
		{
			restrictToWorkingPlane = false;
			UpdateAreaHoles();
			primedPolyAreaHole = null;

			ToolConstraintStack.Push(new ToolConstraintAreaHole());

			cursor = new CursorChooseAreaHole(this);
		}

		internal Poly3 CurrentPoly
		{
			get
			{
				return primedPolyAreaHole;
			}
			set
			{
				// Clearing on change makes ModifyCursorOnReplace register the new hole again in
				// each view.
				if (primedPolyAreaHole != value)
				{
					primedPolyAreaHole = value;
					viewMapPolys.Clear();
				}
			}
		}

		internal Dictionary<Guid, Poly3List> AreaHoles
		{
			get
			{
				return areaHoles;
			}
		}

		public IDictionary<IViewMapGeo, Poly3> ViewMapPolys
		{
			get
			{
				return viewMapPolys;
			}
		}

		/// <summary>
		/// Before this will be called the cursor will be replaced with the cursor fo the new viewport. 
		/// In this case the primed hole polygon will be registered for the view map if not done yet.
		/// </summary>
		/// <param name="viewMap">The view map.</param>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// The ContainsKey check guards the Add in SetViewMapPoly, which would throw for a view
			// map that is already present.
			if (!viewMapPolys.ContainsKey(viewMap))
			{
				SetViewMapPoly(viewMap);
			}
		}

		/// <summary>
		/// Sets the new statusbartext
		/// </summary>
		public override void SetStatusbarText()
		{
			Brivelin.CyCore.Application.StatusbarText = Resources.Strings.strStatusToolChoosePoly2D;
		}

		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// Only a click in a 2D view with a primed hole removes anything; every other case
			// returns Nothing.
			if (currentViewMap is ViewMap2D && primedPolyAreaHole != null)
			{
				Guid parentGuid = Guid.Empty;
				// The owning area is found by locating the primed polygon in the recorded hole
				// lists.
				foreach (KeyValuePair<Guid, Poly3List> holeList in areaHoles)
				{
					int index = holeList.Value.IndexOf(primedPolyAreaHole);
					if (index >= 0)
					{
						parentGuid = holeList.Key;
						break;
					}
				}

				BaseSolarArea parent = null;
				if (parentGuid != Guid.Empty)
				{
					parent = document.FindBaseObjectByGuid(parentGuid) as BaseSolarArea;
				}

				if (parent != null) 
				{
					int index = -1;
					// Starting at 1 keeps the outer contour from being removed; the live contour
					// is matched by its points because the recorded holes are separate Poly3
					// objects.
					for (int i = 1; i < parent.Props.Contour.ContourCount;i++ )
					{
						if (parent.Props.Contour[i].AllPointsEqual(primedPolyAreaHole, true))
						{
							index = i;
							break;
						}
					}

					if (index >= 0)
					{
						// Removal and rebuild run between InitializeUpdate and FinalizeUpdate, and
						// finally hands back its result even if Rebuild throws.
						bool reActivate = parent.InitializeUpdate();
						try
						{
							parent.Props.Contour.Contours.RemoveAt(index);
							parent.Rebuild(true);
						}
						finally
						{
							parent.FinalizeUpdate(reActivate);
						}

						return Tool.Result.Data;
					}
				}
			}

			return Tool.Result.Nothing;
		}

		/// <summary>
		/// Updates the dictionary with all existing area holes
		/// </summary>
		private void UpdateAreaHoles()
		{
			// An existing dictionary is reused and emptied instead of replaced.
			if (areaHoles == null)
			{
				areaHoles = new Dictionary<Guid, Poly3List>();
			}
			else
			{
				areaHoles.Clear();
			}

			if (document == null)
			{
				return;
			}

		    foreach (IBaseObject baseObject in document.DocumentGroup.BaseObjectList)
		    {
		        BFoil foil = baseObject as BFoil;
		        if (foil == null)
		        {
		            continue;
		        }

		        foreach (IBaseObject foilMemberObject in foil.BaseObjectList)
		        {
		            BaseSolarArea area = foilMemberObject as BaseSolarArea;
		            // Contour 0 is the outline, so an area needs at least two contours to have a
		            // hole; with three contours, holes 1 and 2 are recorded in a list of capacity
		            // 2.
		            if (area == null || area.Props.Contour.ContourCount <= 1)
		            {
		                continue;
		            }

		            Poly3List holeList = new Poly3List(area.Props.Contour.ContourCount - 1);
		            for (int i = 1; i < area.Props.Contour.ContourCount; i++)
		            {
		                holeList.Add(new Poly3(area.Props.Contour[i]));
		            }

		            areaHoles.Add(area.ObjectGuid, holeList);
		        }
		    }
		}
		
		/// <summary>
		/// Sets the view map poly.
		/// </summary>
		/// <param name="viewMap">The view map.</param>
		private void SetViewMapPoly(IViewMapGeo viewMap)
		{
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			ViewMan2D viewMan2D = viewMap.ViewMan as ViewMan2D;

			// Only a 2D view map with a 2D view manager gets the hole; other views get a null
			// entry, which still marks them as handled.
			Boolean createPoly = (viewMap2D != null) && (viewMan2D != null);

			if (primedPolyAreaHole != null && createPoly)
			{
				viewMapPolys.Add(viewMap, primedPolyAreaHole);
			}
			else
			{
				viewMapPolys.Add(viewMap, null);
			}
		}
	}
}
