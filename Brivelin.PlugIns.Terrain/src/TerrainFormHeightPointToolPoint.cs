/*
 * Places one terrain height point at a clicked position and inserts it with a text label showing
 * its height. The properties object is found once in the constructor, or built from defaults if
 * none is found, and this tool reuses it for every placement. Each finishing click writes its x
 * and y into that object and opens the point's dialog; on OK the point goes onto the terrain foil
 * and its label is rebuilt.
 */
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Application = Brivelin.CyCore.Application;
using BFoil = Brivelin.CyCore.BFoil;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.Plugins.Terrain
{
    public class TerrainFormHeightPointToolPoint : ToolOnePoint
    {
        private readonly TerrainFormHeightPointProperties props;

        public TerrainFormHeightPointToolPoint(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // This one object serves every placement of the tool; only x and y are rewritten per
            // click.
            props = (TerrainFormHeightPointProperties)Application.BaseProps.FindBaseProperties(typeof(TerrainFormHeightPoint), 0);
            if (props == null)
            {
                props = new TerrainFormHeightPointProperties(new Vector3());
                props.ReadDefaults(new CyDialogDefaultsEventArgs(props, false));
            }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            var res = base.TransferPoint(point);
            
            if (res == Result.OK_FinishNow)
            {
                // Only x and y come from the click; z keeps whatever value the properties already
                // hold.
                props.Point.x = point.x;
                props.Point.y = point.y;
                var fhp = new TerrainFormHeightPoint(document, props);
                // The label's text settings start from the defaults for the height-point text type
                // and are copied onto the new point before its dialog opens.
                var textProps = new TextProperties(typeof(BHeightPointText), 0);
                textProps.ReadDefaults(new CyDialogDefaultsEventArgs(textProps, false));
                textProps.CopyValuesTo(fhp.Props.TextProps);
                if (fhp.ShowDialog() == DialogResult.OK)
                {
                    var unit = GlobalConfig.Units[1]; // Length
                    var properties = fhp.Props;
                    // Without a length unit the height falls back to two decimals in metres, for
                    // example z = 12.5 gives "12.50 m".
                    textProps.Text = unit != null ? unit.FormatValue(properties.Point.z, true) : string.Format("{0:F2} m", properties.Point.z);
                    var heightPointText = new BHeightPointText(Document, fhp, currentViewMap.View, textProps);

                    var aecEnvironment = AECManager.GetEnvironment(document);

                    document.Insert(fhp, aecEnvironment.Terrain.TerrainObject.Foil, Brivelin.CyAEC.ResourceHelper.GetString("strTerrainHeightTextSingular"));

                    // The point's text settings are copied to the label after insertion, and the
                    // label is taken out of the view manager, rebuilt, then put back in.
                    fhp.Props.TextProps.CopyValuesTo(heightPointText.TextProps);

                    document.ViewManRemove(heightPointText, false);
                    heightPointText.RebuildText();
                    document.ViewManInsert(heightPointText, false);
                }
                // x and y are cleared whether the dialog was accepted or cancelled, and OK
                // replaces OK_FinishNow for the caller.
                props.Point.x = 0.0;
                props.Point.y = 0.0;
                return Result.OK;
            }
            return res;
        }


        public override BasePropertiesCollList Properties
        {
            get
            {
                // A new list is built on each call, holding only the properties object.
                var properties = new BasePropertiesCollList();
                properties.Add(props);
                return properties;
            }
        }
    }
}
