/*
 * A rectangle tool that takes two corner points, opens a hollow-shaping dialog for the rectangle
 * they span, and inserts the result into the terrain's foil. The constructor prepares one hollow
 * property object. TransferPoint fills it with the rectangle once both points are in, then inserts
 * either the shaper or one height point per shaper height point, depending on the combine mode.
 * Properties hands that same object to the host.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Attributes;
using System.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore.Data;
using Brivelin.CyCore.Rendering;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyMath;
namespace Brivelin.Plugins.Terrain
{	
	public class TerrainFormHollowToolRect : ToolRectangle
	{				
		private TerrainFormHollowProperties hollowProperties;				
		public TerrainFormHollowToolRect(Document doc,BFoil foil,string undoText,Brivelin.CyCore.Cursors.Cursor cursor,Tool.ExclusiveMode exclusiveMode)
			: base(doc,foil,undoText,cursor,exclusiveMode,2,RectType.COUNT_2) 
		{			
			if(cursor==null) CreateDefaultCursor(true);			
			
			// Reuses properties registered for TerrainFormHollow at index 0, so the dialog starts
			// from those shared settings. When none are found, a new set is filled from defaults.
			hollowProperties = (TerrainFormHollowProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormHollow),0);
			if(hollowProperties==null)
			{
				hollowProperties = new TerrainFormHollowProperties();
				hollowProperties.ReadDefaults(new CyDialogDefaultsEventArgs(hollowProperties,false));
			}

		}
		protected override Tool.Result TransferPoint(CyMath.Vector3 point)
		{		
			Tool.Result tr = base.TransferPoint (point);		
			if(tr==Tool.Result.COMPLETE)
			{				
				// Normalises the corners so the origin is the minimum corner and the size is never
				// negative; e.g. points (5,2) and (1,6) give origin (1,2), width 4, height 4.
				double p1X = Math.Min(Points[0].x,Points[1].x);
				double p1Y = Math.Min(Points[0].y,Points[1].y);
				double width = Math.Abs(Points[1].x-Points[0].x);
				double height = Math.Abs(Points[1].y-Points[0].y);

				hollowProperties.Rect = new CyMath.Geo2D.Rect2(p1X,p1Y,width,height);
				hollowProperties.EditInDialog = true;
				TerrainFormHollow tfh = new TerrainFormHollow(document,hollowProperties);
				
				if(tfh.ShowDialog()==DialogResult.OK)
				{					
					tfh.Props.EditInDialog = false;
					// For any combine mode other than HOLLOW, the shaper itself is inserted as one
					// object.
					if(((BaseTerrainShaper)tfh).CombineMode!=BTerrain.TerrainOp.HOLLOW)
					{
						BEnvironment env = AECManager.GetEnvironment(document);
						document.Insert(tfh,env.Terrain.TerrainObject.Foil,ResourceHelper.GetString("strInsertHollow"));
					}
					else
					{
						// In HOLLOW mode the shaper is not inserted. Each of its height points
						// becomes a separate height-point object with default properties, and
						// nothing is inserted when there are none.
						BaseObjectCollList thps = new BaseObjectCollList();
						foreach(Vertex3 v in ((BaseTerrainShaper)tfh).HeightPoints)
						{								
							TerrainFormHeightPointProperties tfhp = new TerrainFormHeightPointProperties(v.Position);
							tfhp.ReadDefaults(new CyDialogDefaultsEventArgs(tfhp,false));
							TerrainFormHeightPoint tfhps = new TerrainFormHeightPoint(document,tfhp);
							thps.Add(tfhps);
						}

						if(thps.Count>0)
						{
							
							BEnvironment env = AECManager.GetEnvironment(document);								
							// The view managers are re-enabled in finally only if this call
							// disabled them.
							bool disabled = document.DisableAllViewMans(ViewManEnableToggleFlags.All3dViewMans|ViewManEnableToggleFlags.PlanViewMans);
							try
							{	
								// Terrain updates are locked while all height points are inserted
								// in one call.
								env.Terrain.TerrainObject.LockUpdate();
								document.Insert(thps,env.Terrain.TerrainObject.Foil,ResourceHelper.GetString("strInsertHollow"));
								env.Terrain.TerrainObject.UnlockUpdate();
							}
							finally
							{
								if(disabled) 
								{
									document.EnableAllViewMans(true);
								}
							}
						}						
					}										
				}			
			}
			return tr;
		}
		public override BasePropertiesCollList Properties
		{
			get
			{								
				// A new list is built on every get, holding only the shared hollowProperties
				// object.
				BasePropertiesCollList bpcl = new BasePropertiesCollList();
				bpcl.Add(hollowProperties);
				return bpcl;
			}
		}
	}
}
