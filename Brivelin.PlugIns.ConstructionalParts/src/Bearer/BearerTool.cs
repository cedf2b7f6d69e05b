using System;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.ConstructionalParts.Wall;

using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.ConstructionalParts.Bearer
{
    /// <summary>
    /// Wall tool for bearers (under beams and upstand beams). It takes the bearer's templates and
    /// draws with the bearer cursor; bearers take one flag less than walls (no parallel input).
    /// </summary>
    public class BearerTool : WallTool
    {
        /// <summary>
        /// Constructor for BearerTool
        /// </summary>
        public BearerTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode,
                          CursorType cursorType, WallType wallType, bool numericRefinish)
            : base(doc, foil, undoText, cursor, exclusiveMode, cursorType, wallType, numericRefinish, false)
        {
        }

        /// <summary>
        /// The story the bearer is drawn in.
        /// </summary>
        public BStory Story
        {
            get { return AECManager.GetStoryFromFoil(this.document, this.foil); }
        }

        /// <summary>
        /// Takes the bearer's templates (registered for BaseBearer) and the bearer cursor.
        /// </summary>
        /// <param name="wallType">Type of the bearer.</param>
        protected override void CreatePropertiesAndCursor(WallType wallType)
        {
            BasePropertiesCollList templates = Application.BaseProps.FindBasePropertiesList(typeof(BaseBearer), (int)wallType);
            if (templates.Count == 0)
            {
                templates.Add(new BaseWallProperties(typeof(BaseBearer), (int)wallType, false));
                templates.Add(new BaseLayoutProperties(typeof(BaseBearer), (int)wallType, false));
            }
            this.wallProps = templates.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties;
            this.layoutProps = templates.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;
            if (this.wallProps == null)
            {
                this.wallProps = new BaseWallProperties(typeof(BaseBearer), (int)wallType, true);
                this.wallProps.ReadDefaults(new CyDialogDefaultsEventArgs(this.wallProps, false));
            }
            if (this.layoutProps == null)
            {
                this.layoutProps = new BaseLayoutProperties(typeof(BaseBearer), (int)wallType, true);
                this.layoutProps.ReadDefaults(new CyDialogDefaultsEventArgs(this.layoutProps, false));
            }
            this.additionalWallProperties = new System.Collections.Generic.List<BaseProperties>();

            cursor = new BearerCursor(this);
        }

        /// <summary>
        /// A bearer at the story's top: an under beam hangs below it by its height, an upstand beam stands on it.
        /// </summary>
        protected override BaseWall CreateWall(BStory story, CyMath.Vector3 p1, CyMath.Vector3 p2, BasePropertiesCollList inputList)
        {
            double top = story.Level + story.Height;
            double bottom = this.wallProps.WallType == WallType.BearerUnderBeam ? top - this.wallProps.Height : top;
            return new BaseBearer(this.document, story, p1, p2, bottom, bottom + this.wallProps.Height, inputList);
        }

        /// <summary>
        /// Bearers draw with the bearer cursor, with or without guide line.
        /// </summary>
        protected override void CreateCursor(bool guideLine)
        {
            cursor = new BearerCursor(this);
        }
    }
}
