/*
 * Lets the user pick three plan points, two opposite rectangle corners and then a third point that
 * picks the side the slope runs toward, and builds a terrain slope from them. TransferPoint
 * refuses picks that would give no size or no side, and once the base picker reports Finished it
 * derives the rectangle and direction and shows the slope's dialog. On OK it inserts either the
 * slope itself or a set of height points into the terrain's foil. The Properties getter exposes
 * the same properties object the slope is built from.
 */
using System;
using System.Linq;
using System.Text;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using System.Windows.Forms;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.Plugins.Terrain
{
  public class TerrainFormSlopeToolRect : ToolNPoints
  {
    /// <summary>
    /// Shared by the tool and each slope it creates; Rect and Direction are overwritten on every
    /// finished pick.
    /// </summary>
    private TerrainFormSlopeProperties slopeProperties = null;
    
    public TerrainFormSlopeToolRect(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
      : base(doc, foil, undoText, cursor, exclusiveMode, 3)
    {
      if (cursor == null)
      {
        this.cursor = new TerrainFormSlopeCursor(this);
      }
      
      this.adjustAtObjectFlags = SnapOnObjectFlags.DrawingsBouandary;

      // Reuses stored base properties for TerrainFormSlope when found, otherwise starts from fresh
      // properties with their defaults read.
      slopeProperties = (TerrainFormSlopeProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormSlope), 0);
      if (slopeProperties == null)
      {
        slopeProperties = new TerrainFormSlopeProperties();
        slopeProperties.ReadDefaults(new CyDialogDefaultsEventArgs(slopeProperties, false));
      }
    }

    protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
    {
      // Flattens each pick to z = 0 so the NearEqual checks and rectangle math work in plan only.
      point.z = 0;

      if (Points.Count == 1)
      {
        // A second point on the first would give a zero-size rectangle, so picking continues
        // without accepting it.
        if (point.NearEqual(Points[0]))
        {
          return Result.ContinuePicking;
        }
      }
      else if (Points.Count == 2)
      {
        double left = Math.Min(Points[0].x, Points[1].x);
        double bottom = Math.Min(Points[0].y, Points[1].y);
        double width = Math.Abs(Points[1].x - Points[0].x);
        double height = Math.Abs(Points[1].y - Points[0].y);
        Vector3 ptCenter = new Vector3();
        ptCenter.x = left + (width / 2);
        ptCenter.y = bottom + (height / 2);
        // A third point at the rectangle centre favours no edge, so it is refused.
        if (point.NearEqual(ptCenter))
        {
          return Result.ContinuePicking;
        }
      }

      Result res = base.TransferPoint(point);

      if (res == Result.Finished)
      {
        double left = Math.Min(Points[0].x, Points[1].x);
        double bottom = Math.Min(Points[0].y, Points[1].y);
        double width = Math.Abs(Points[1].x - Points[0].x);
        double height = Math.Abs(Points[1].y - Points[0].y);
        slopeProperties.Rect = new Rect2(left, bottom, width, height);
        Vector3 ptCenter = new Vector3(left + width / 2, bottom + height / 2, 0);
        Vector3 ptDir = new Vector3(); ;
        // Example: corners (0,0) and (10,4) give centre (5,2); a third point (9,3) has |dx| = 4 >
        // |dy| = 1, so ptDir is (10,2) on the right edge, and Direction = (-5,0) normalized to
        // (-1,0), pointing from that edge toward the centre. Ties take the vertical branch.
        if (Math.Abs(ptCenter.x - Points[2].x) > Math.Abs(ptCenter.y - Points[2].y))
        {
          ptDir.x = (Points[2].x > ptCenter.x) ? left + width : left;
          ptDir.y = ptCenter.y;
        }
        else
        {
          ptDir.x = ptCenter.x;
          ptDir.y = (Points[2].y > ptCenter.y) ? bottom + height : bottom;
        }
        slopeProperties.Direction = new Vector2(ptCenter - ptDir);
        slopeProperties.Direction.Normalize();
        slopeProperties.EditInDialog = true;
        TerrainFormSlope ts = new TerrainFormSlope(document, slopeProperties);
        if (((BaseObject)ts).ShowDialog() == DialogResult.OK)
        {
          ts.Props.EditInDialog = false;

          // In ObjectAndHeightPoints mode the slope is not inserted itself; each of its height
          // points becomes a separate TerrainFormHeightPoint.
          if (ts.CombineMode != BTerrain.TerrainOp.ObjectAndHeightPoints)
          {
            BEnvironment env = AECManager.GetEnvironment(document);
            document.Insert(ts, ((BaseObject)env.Terrain.TerrainObject).Foil, ResourceHelper.GetString("strInsertSlope"));
          }
          else
          {
            BaseObjectCollList collHeightPoints = new BaseObjectCollList();
            foreach (Vertex3 pt in ts.HeightPoints)
            {
              TerrainFormHeightPointProperties tfhpp = new TerrainFormHeightPointProperties(pt.Position);
              tfhpp.ReadDefaults(new CyDialogDefaultsEventArgs(tfhpp, false));
              TerrainFormHeightPoint tfhp = new TerrainFormHeightPoint(document, tfhpp);
              collHeightPoints.Add(tfhp);
            }
            if (collHeightPoints.Count > 0)
            {
              BEnvironment env = AECManager.GetEnvironment(document);
              // Repaint and snapping stay off during the batch insert and are re-enabled only if
              // this call turned them off; the terrain update lock wraps the insertion.
              bool vmeDisabled = document.DisableAllViewMans(ViewManEnableToggleFlags.Repaint | ViewManEnableToggleFlags.Snap);
              try
              {
                env.Terrain.TerrainObject.LockUpdate();
                document.Insert(collHeightPoints, ((BaseObject)env.Terrain.TerrainObject).Foil, ResourceHelper.GetString("strInsertSlope"));
                env.Terrain.TerrainObject.UnlockUpdate();
              }
              finally
              {
                if (vmeDisabled)
                {
                  document.EnableAllViewMans(true);
                }
              }
            }
          }
        }
      }
      return res;
    }
    
    public override BasePropertiesCollList Properties
    {
      get
      {
        // A new list on each call, holding the one shared properties instance.
        BasePropertiesCollList bp = new BasePropertiesCollList();
        bp.Add(slopeProperties);
        return bp;
      }
    }
    
  }
}
