using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyUtil.Progress;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.DataFormat;
using Brivelin.CyGUI.Base;

using Brivelin.PlugIns.SolarPlants.Flat.Interfaces;

namespace Brivelin.PlugIns.SolarPlants.Flat.Flex
{
    [Serializable]
    public class SolarModulRowProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {


        #region Methods


        public SolarModulRowProperties()
            : base(typeof(SolarModulRowElement), 0)
        {
            // New rows start with 0.2 as spacing to the next row, unlike ReadDefaults, which falls
            // back to 0 when no default is stored.
            distanceToNext = 0.2;
        }

        /// <summary>
		/// Gibt einen leeren Bauteil mit den Eigenschaften 
        /// des spezifizierten Bauteils zurück.
		/// </summary>
        /// <param name="source">Das Quelle-Bauteil.</param>
        public SolarModulRowProperties(SolarModulRowProperties source)
			: base(source)
		{
			//übertragen der Werte
			source.CopyValuesTo(this, true);
		}

		/// <summary>
		/// Initialisiert eine Instanz des spez. Elementtyps 
        /// mit den spez. Initialisierungswerten.
		/// </summary>
		/// <param name="elemenType">Der Elementtyp.</param>
        /// <param name="subType">Der Subtyp (in den spez. Klassen definiert)</param>
        public SolarModulRowProperties(Type elemenType, int subType)
			: 
            base(elemenType, subType)
		{
            distanceToNext = 0.2;
		}

        #region Serialisierung

        /// <summary>
		/// Initialisiert eine Instanz aus serialisierten Daten.
		/// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">Der Kontext der Serialisierung.</param>
        protected SolarModulRowProperties(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
#pragma warning disable 0612
            // The key names read here must match those written in GetObjectData exactly; renaming
            // one breaks loading of saved drawings.
            this.distanceToNext = info.GetDouble("distanceToNext");
#pragma warning restore 0612
            this.rowIndex = info.GetInt32("rowIndex");
            // Contour is serialized, and CopyValuesTo copies it only for a full copy made through
            // the copy constructor or Clone.
            this.contour = (Poly3Ex)info.GetValue("Contour", typeof(Poly3Ex));
			this.useCommonRowDistance = info.GetBoolean("useCommonRowDistance");
		}

		#endregion

		/// <summary>
        /// Gibt eine neue Instanz dieser Klasse zurück. 
        /// Die Werte werden vom spez. Objekt übernommen.
		/// </summary>
        /// <returns>Die Instanz.</returns>
		public override object Clone()
		{
			return new SolarModulRowProperties(this);
		}

		/// <summary>
        /// Füllt einen SerializationInfo Eintrag mit den Daten der 
        /// serialisierbaren Objektdaten.
		/// </summary>
		/// <param name="info">SerializationInfo Objekt.</param>
		/// <param name="context">Der Kontext der Serialisierung.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            base.GetObjectData(info, context);
#pragma warning disable 0612
            info.AddValue("distanceToNext", this.distanceToNext);
#pragma warning restore 0612
            info.AddValue("rowIndex", this.rowIndex);
            info.AddValue("Contour", this.contour);
			info.AddValue("useCommonRowDistance", this.useCommonRowDistance);
		}

		/// <summary>
		/// Überträgt Werte der Eigenschaften in die spez.
		/// Zieleigenschaften.
		/// </summary>
        /// <param name="destination">Das Zielobjekt.</param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if(null == destination )
				throw new BaseArgumentNullException("destination");

			if (destination == this)
				return;

			SolarModulRowProperties dest = destination as SolarModulRowProperties;
			if(null == dest)
				throw new BaseArgumentException("Parameter has not type 'SolarModulRowProperties'.", "destination");

            base.CopyValuesTo(dest);

			this.CopyValuesTo(dest, false);

		}

		/// <summary>
		/// Überträgt die Werte dieser Reihe in die spez. Zieleigenschaften.
		/// </summary>
		/// <param name="destination">Das Zielobjekt.</param>
		/// <param name="full">Vollständige Übertragung.</param>
		private void CopyValuesTo(SolarModulRowProperties destination, bool full)
		{
			destination.distanceToNext = this.distanceToNext;
			destination.rowIndex = this.rowIndex;
			destination.useCommonRowDistance = this.useCommonRowDistance;
			if (full)
				destination.contour = this.contour == null ? null : new Poly3Ex(this.contour);
			// The dictionary is shared by reference, not copied, so source and destination see the
			// same entries afterwards.
			destination.dialogDistanceList = this.dialogDistanceList;
		}

		/// <summary>
		/// Geometrische Definition der Gruppe.
		/// </summary>
        public Poly3Ex Contour
		{
			get { return contour; }
            set { contour = value; }
        }
        private Poly3Ex contour;

        /// <summary>
        /// Abstand zur nächste Reihe
        /// </summary>
        public double DistanceToNext
        {
            get { return distanceToNext; }
            set { distanceToNext = value; }
        }
        private double distanceToNext;

		/// <summary>
		/// When true, GridFlex.RebuildGrid takes this row's DistanceToNext as the common spacing
		/// for every row and overwrites each row's own value.
		/// </summary>
		protected bool useCommonRowDistance = false;
        internal bool UseCommonRowDistance
        {
			get { return this.useCommonRowDistance; }
			set { this.useCommonRowDistance = value; }
        }

        internal Dictionary<string, double> DialogDistanceList
        {
            get { return this.dialogDistanceList; }
            set { this.dialogDistanceList = value; }
        }
        private Dictionary<string, double> dialogDistanceList = new Dictionary<string, double>();

        /// <summary>
        /// Static, so every subscriber hears about changes in any row, and a handler keeps its
        /// subscriber alive until it unsubscribes.
        /// </summary>
        internal static event EventHandler RowDistanceChanged;

        /// <summary>
        /// Reihennummer
        /// </summary>
        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }
        /// <summary>
        /// -1 means the row has no slot in the grid; RebuildGrid only uses indexes from 0 up to one
        /// below the row count.
        /// </summary>
        private int rowIndex = -1;

        #endregion // Methods

        #region ICyDialogPageProvider implementation

        /// <summary>
        /// Diese Funktion soll die für die Eigenschaftsdialoge notwendigen
        /// DialogPages zu erstellen und der neuen CyDialogs Klasse zuführen.
        /// </summary>
        /// <param name="args">Der EventArgs.</param>
        /// <returns>Liefert true wenn alles OK ist, ansonsten false.</returns>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (null == args)
                return false;

            SolarModulRowPropertiesPage page = new SolarModulRowPropertiesPage();

            page.SetDataReference(this);
            page.ListImage = Resources.Images.imgSolarRow32;
            page.TreeImage = Resources.Images.imgSolarRow16;
            page.Text = Resources.Strings.strSolarRowElementSingular;

            // Pages go under the parent node when there is one, otherwise at the top level of the
            // container.
            if (null != args.ParentPageNode)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        #endregion

        #region ICyDialogDefaultsProvider implementation


        /// <summary>
        /// Diese wird aufgerufen wenn die Defaultwerte eingelesen werden sollen.
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns>Liefert true zurück wenn die Defaultwert eingelesen wurden.</returns>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cat = eventArgs.ConfigCategory;

            if (null == cat)
                return false;

            // A missing key gives 0 spacing and row index -1, which is not the 0.2 that the
            // constructors set.
            this.distanceToNext = cat.GetValue("distanceToNext", (double)0);
            this.rowIndex = cat.GetValue("rowIndex", (int)-1);
            this.useCommonRowDistance = cat.GetValue("useCommonRowDistance", false);

            return true;
        }

        /// <summary>
        /// Diese wird aufgerufen wenn die Defaultwerte zurückgeschrieben werden sollen.
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns>Liefert das Ergebnis des Speicherns der Konfiguration zurück.</returns>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cat = eventArgs.ConfigCategory;

            if (null == cat)
                return false;

            cat.SetValue("distanceToNext", this.distanceToNext);
            cat.SetValue("rowIndex", this.rowIndex);
            cat.SetValue("useCommonRowDistance", this.useCommonRowDistance);

            // The values are only kept if the configuration is persisted; the result of that is
            // passed back to the caller.
            return cat.Configuration.PersistChanges();
        }


        public static void FireRowDistanceChanged(Object sender, System.EventArgs e)
        {
            // Any exception thrown by a handler is swallowed, and the handlers after it in the
            // list are not called.
            try
            {
                if (RowDistanceChanged != null)
                {
                    RowDistanceChanged(sender, e);
                }
            }
            catch { };
        }

        #endregion

    }
}
