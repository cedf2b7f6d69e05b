/*
 * Lets the user click a user-drawn hole of a solar plant to delete it. On construction it
 * snapshots the holes of the solar plants in the document's foils and installs
 * ToolConstraintPlantHole, which sets CurrentPoly to the hole under the pointer on pointer input.
 * Changing CurrentPoly rebuilds a box-shaped cursor solid and clears the per-view polygon cache. A
 * click with a hole selected finds the owning plant through the snapshot, removes the matching
 * hole from that plant and finishes the tool.
 */
#region using

using System;
using System.Collections.Generic;

using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Presentation;
using Brivelin.CySolid;

using Brivelin.PlugIns.SolarPlants.Resources;

using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyPlugIn;
using Brivelin.CyVisu.Public;

#endregion

namespace Brivelin.PlugIns.SolarPlants.Plants
{
    /// <summary>
    /// Tool-Klasse, löschen von Objekten (Aussparungen im Solarfeld)
    /// </summary>
    /// <seealso cref="Brivelin.CyCore.Tools.ToolOnePoint" />
	public class ToolRemovePlantHole : ToolOnePoint
	{
        #region Fields (5)

	    /// <summary>
	    /// The area holes
	    /// </summary>
	    private Dictionary<Guid, Poly3List> areaHoles;

	    /// <summary>
	    /// The current poly
	    /// </summary>
	    private Poly3 currentPoly;

	    /// <summary>
	    /// The cursor solid
	    /// </summary>
	    private Solid cursorSolid;

		/// <summary>
		/// Polygon recorded per view map for the cursor: the current hole for a 2D view map with a
		/// 2D view manager, otherwise null. It is emptied whenever CurrentPoly changes.
		/// </summary>
		private readonly IDictionary<IViewMapGeo, Poly3> viewMapPolys = new Dictionary<IViewMapGeo, Poly3>();

	    /// <summary>
	    /// The cursor solid height
	    /// </summary>
        private const double cursorSolidHeight = 0.25;
		#endregion Fields 
		#region Constructors (1) 
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolRemovePlantHole"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="foil">The foil.</param>
        public ToolRemovePlantHole(Document doc, BFoil foil)
            : base(doc, foil, null, null, ExclusiveMode.None) 
        {
            restrictToWorkingPlane = false;

            // Holes are read only here, so holes added after the tool starts are not offered for
            // removal.
            RefreshBounds();

            this.currentPoly = null;
			this.ToolConstraintStack.Push(new ToolConstraintPlantHole());
		    this.cursor = new View.Tools.Cursors.CursorChoosePlantHole(this);
        }
        #endregion Constructors 

        #region Properties (4)
        /// <summary>
        /// Gets or sets the current poly.
        /// </summary>
        /// <value>
        /// The current poly.
        /// </value>
	    internal Poly3 CurrentPoly
	    {
	        get { return this.currentPoly; }
	        set
	        {
	            // This is a reference comparison, so setting the same polygon again keeps the
	            // cached view polygons and the cursor solid.
	            if (this.currentPoly != value)
	            {
	                this.currentPoly = value;
					this.viewMapPolys.Clear();
	                RefreshCursorSolid();
	            }
	        }
	    }

        /// <summary>
        /// Gets the area holes.
        /// </summary>
        /// <value>
        /// The area holes.
        /// </value>
	    internal Dictionary<Guid, Poly3List> AreaHoles
        {
            get { return this.areaHoles; }
        }

        /// <summary>
        /// Liefert das aktuelle Solarfeld.
        /// </summary>
        internal BaseSolarPlant CurrentPlant
        {
            get { return GetCurrentPlant(); }
        }

        /// <summary>
        /// Liefert den vorhandenen Solid.
        /// </summary>
        internal Solid CursorSolid
        {
            get { return this.cursorSolid; }
        }

        /// <summary>
        /// Liefert die aktuelle Position des Cursorsolids.
        /// </summary>
        internal Vector3 CursorSolidPos
        {
            get
            {
                if (currentPoly != null && cursorSolid != null)
                {
                    var vec1 = currentPoly.GetCenter();
                    var bounds = cursorSolid.GetBounds();
                    // The z becomes the bottom of the cursor solid, 0.25 below a flat hole, so a
                    // hole centred at (5, 2, 3) gives the position (5, 2, 2.75).
                    vec1.z = bounds.BoxMin.z;
                    return vec1;
                }
                return Vector3.zeroVector;
            }
        }
		public IDictionary<IViewMapGeo, Poly3> ViewMapPolys => this.viewMapPolys;

	    #endregion Properties 
		#region Methods (7) 
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// Each view map is recorded once per selection, and this guard keeps Dictionary.Add in
			// InitialiseViewMapPoly from throwing on a repeated call.
			if (!this.viewMapPolys.ContainsKey(viewMap))
			{
				InitialiseViewMapPoly(viewMap);
			}
		}

		/// <summary>
        /// Setzt den Text in der Fußzeile.
        /// </summary>
        /// <inheritdoc/>
		public override void SetStatusbarText()
		{
		    Application.StatusbarText = Strings.strStatusToolChoosePoly2D;
		}

		/// <summary>
        /// Transfers the point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>Result.</returns>
		protected override Result TransferPoint(Vector3 point)
		{
		    base.TransferPoint(point);
		    if (currentPoly != null)
		    {
		        var currentSolar = GetCurrentPlant();
		        if (currentSolar != null)
		        {
		            // The plant's own hole list is searched by point equality rather than by
		            // reference, because the selected polygon comes from the snapshot list taken
		            // in RefreshBounds; this way a match holds even where the snapshot holds other
		            // polygon objects.
		            var index = -1;
		            for (int i = 0; i < currentSolar.UserPlantHoles.Count; i++)
		            {
		                var plant = currentSolar.UserPlantHoles[i];
		                if (plant.AllPointsEqual(this.currentPoly, true))
		                {
		                    index = i;
		                    break;
		                }
                    }

		            // With no match (index -1) the plant is unchanged and the tool keeps running.
		            if (index >= 0)
		            {
                        // remove hole....
		                var initDone = currentSolar.InitializeUpdate();
		                // The finally block pairs InitializeUpdate with FinalizeUpdate and redraws
		                // even when the removal or the update throws; the exception still
		                // propagates.
		                try
		                {
		                    currentSolar.UserPlantHoles.RemoveAt(index);
		                    currentSolar.UpdateSolarPlant(false, false, true, false);
		                }
		                finally
		                {
		                    currentSolar.FinalizeUpdate(initDone);
		                    SolarPlants.ForceObjectRedraw(currentSolar);
                        }

                        // Finishing the tool means one click removes at most one hole.
                        return Result.FinishTool;
                    }
		        }
		    }
            return Result.Success;
		}

		/// <summary>
		/// Initialisiert die Initialisierungspolygone
		/// </summary>
		private void RefreshBounds()
		{
			if (areaHoles == null)
			{
				areaHoles = new Dictionary<Guid, Poly3List>();
			}
			else
			{
				areaHoles.Clear();
			}

			// Without a document the snapshot stays empty and no hole can be picked.
			if (document == null)
			{
				return;
			}

            // Alle Solarfelder durchsuchen
			foreach (var baseObject in document.DocumentGroup.BaseObjectList)
			{
			    var foil = baseObject as BFoil;
				if (foil != null)
				{
					foreach (var bGroupObject in foil.BaseObjectList)
					{
					    var bSolarPlant = bGroupObject as BaseSolarPlant;
						if (bSolarPlant != null && bSolarPlant.UserPlantHoles != null)
						{
							// Keyed by the plant's ObjectGuid, and Dictionary.Add throws if two
							// scanned plants share one. Only direct children of the document
							// group's foils are scanned.
							areaHoles.Add(bSolarPlant.ObjectGuid, bSolarPlant.UserPlantHoles.Copy());
						}
					}
				}
			}
		}

		private void InitialiseViewMapPoly(IViewMapGeo viewMap)
		{
			var viewMap2D = viewMap as ViewMap2D;
			var viewMan2D = viewMap.ViewMan as ViewMan2D;

			bool success = viewMap2D != null && viewMan2D != null;
			if (currentPoly != null && success)
			{
				viewMapPolys.Add(viewMap, this.currentPoly);
			}
			else
			{
				viewMapPolys.Add(viewMap, null);
			}
		}

		/// <summary>
        /// Gets the current plant.
        /// </summary>
        /// <returns>BaseSolarPlant.</returns>
		private BaseSolarPlant GetCurrentPlant()
        {
            if (this.currentPoly != null)
            {
                var key = Guid.Empty;
                foreach (var item in AreaHoles)
                {
                    if (item.Value.IndexOf(this.currentPoly) >= 0)
                    {
                        key = item.Key;
                        break;
                    }
                }

                BaseSolarPlant plant = null;

                if (key != Guid.Empty)
                {
                    // The key is resolved to the live plant by GUID. The result is null when no
                    // snapshot list contains the polygon or when the object found is not a
                    // BaseSolarPlant.
                    plant = this.document.FindBaseObjectByGuid(key) as BaseSolarPlant;
                }

                return plant;
            }

            return null;
        }

        /// <summary>
        /// Refreshes the cursor solid.
        /// </summary>
        private void RefreshCursorSolid()
        {
            // Liefert den cursorSolid oder baut den cursorSolid aus der CurrentPoly.
                // vorhandenen Solid löschen...
            if (this.cursorSolid != null)
            {
                // The previous solid is disposed before a new one is built, so the tool holds at
                // most one cursor solid.
                this.cursorSolid.Dispose();
                this.cursorSolid = null;
            }

            // With no selection or an invalid polygon no cursor solid exists, and CursorSolidPos
            // then gives the zero vector.
            if (currentPoly == null || !currentPoly.IsValid)
            {
                return;
            }

            var poly0 = new Poly3(currentPoly);
            
            // ein wenig nach unten, um z-Fighting zu vermeiden
            poly0.Translate(0, 0, -cursorSolidHeight);

            // Boxing between copies shifted 0.25 down and 0.25 up gives a slab 0.5 thick around
            // the hole, for example z 2.75 to 3.25 for a flat hole at z 3.
            var poly1 = new Poly3(currentPoly);
            poly1.Translate(0, 0, cursorSolidHeight);
            
            this.cursorSolid = new Solid();
            this.cursorSolid.PolyBox(poly0, poly1);
        }
        #endregion Methods 
	}
}
