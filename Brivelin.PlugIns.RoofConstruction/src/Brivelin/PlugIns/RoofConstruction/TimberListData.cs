/*
 * Carries the input of the timber list report: the roof shapes to break down and four lists of
 * loose beams (purlins, tie pieces, rafters and angle/valley beams), along with the template file
 * set by the default constructor. Copying goes through either the copy constructor used by Clone
 * or CopyValuesTo, and both assign the same collection references. A clone and its source
 * therefore share the lists and see each other's changes. AddDialogPages plugs a single export
 * settings page, bound to this object, into the dialog tree.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Interop;
using Infragistics.Win.UltraWinGrid;
using System.Runtime.CompilerServices;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyGUI.DataCheckers;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;

namespace Brivelin.PlugIns.RoofConstruction
{
    [Serializable()]
    public class TimberListData : ReportData
    {

        private BaseObjectCollList roofCollection = new BaseObjectCollList();

        private List<BeamPurlin> beamPurlins=new List<BeamPurlin>();
        private List<BeamTiePiece> beamTiePieces = new List<BeamTiePiece>();
        private List<BeamRafter> beamRafters = new List<BeamRafter>();
        private List<BeamAngleValley> beamAngleValleys = new List<BeamAngleValley>();

        public TimberListData()
            : base()
        {
            // The template file name is read from the resource strings, so each new instance
            // starts with the report template set.
            this.InitializeTemplateFile(ResourceHelper.GetString("strTimberListTemplateFile"));
        }
        
        public TimberListData(TimberListData source)
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'TimberListData' object using a null reference.");
            }

            // Assigns the references rather than copying the lists, so later Add or Remove calls
            // on either object affect both.
            this.roofCollection = source.roofCollection;

            this.beamPurlins = source.beamPurlins;
            this.beamTiePieces = source.beamTiePieces;
            this.beamRafters = source.beamRafters;
            this.beamAngleValleys = source.beamAngleValleys;
            
        }

        /// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">The SerializationInfo, that holds the deserialization information.</param>
		/// <param name="context">The StreamingContext, that holds the deserialization context.</param>
		protected TimberListData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying onto itself does nothing; returning here also keeps the base copy from
            // running onto itself.
            if (destination == this)
            {
                return;
            }

            // The as-cast gives null for a wrong type, but the type check right below throws
            // before dest is used.
            TimberListData dest = destination as TimberListData;
            if (!(destination is TimberListData))
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'TimberListData'.");
            }

            base.CopyValuesTo(destination);

            // As in the copy constructor, only the references move across.
            dest.roofCollection = this.roofCollection;

            dest.beamPurlins = this.beamPurlins;
            dest.beamTiePieces = this.beamTiePieces;
            dest.beamRafters = this.beamRafters;
            dest.beamAngleValleys = this.beamAngleValleys;
        }

        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // add settings page
            ReportDataPage pageStructParts = new ReportDataPage();
            pageStructParts.ListImage = ResourceHelper.LoadBitmap("imgExport32");
            pageStructParts.TreeImage = ResourceHelper.LoadBitmap("imgExport16");
            pageStructParts.SetDataReference(this);

            // The page goes under the given parent node when there is one, otherwise at the top
            // level of the page container; with null args nothing is added and false is returned.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(pageStructParts);
            }
            else
            {
                args.PageContainer.PageNodes.Add(pageStructParts);
            }

            return true;
        }

        public override object Clone()
        {
            // Goes through the copy constructor, so the clone shares the roof collection and beam
            // lists with this object.
            return new TimberListData(this);
        }

        #region Properties
        public BaseObjectCollList RoofCollection
        {
            get { return roofCollection; }
            set { this.roofCollection = value; }
        }

        public List<BeamPurlin> BeamPurlins
        {
            get { return beamPurlins; }
            set { this.beamPurlins = value; }
        }

        public List<BeamTiePiece> BeamTiePieces
        {
            get { return beamTiePieces; }
            set { this.beamTiePieces = value; }
        }

        public List<BeamRafter> BeamRafters
        {
            get { return beamRafters; }
            set { this.beamRafters = value; }
        }

        public List<BeamAngleValley> BeamAngleValleys
        {
            get { return beamAngleValleys; }
            set { this.beamAngleValleys = value; }
        }


        #endregion
    }
}
