/*
 * Holds the properties of a plan view: the object name kept in the base class and a Scale value.
 * Instances are copied through the copy constructor, Clone or CopyValuesTo, and are saved and
 * loaded through serialization under the key "Scale". They also add a dialog page bound to this
 * instance and read or write the name and scale as defaults in a configuration category.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Measurement;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
    [Serializable()]
    public class ViewPlanProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region Members

        /// <summary>
        /// A new instance starts at 50, while ReadDefaults uses 100 when no stored scale exists.
        /// </summary>
        private double m_Scale = 50;

        #endregion

        #region Lifecycle

        public ViewPlanProperties() : base(typeof(BViewPlan))
        {
        }

        public ViewPlanProperties(ViewPlanProperties source)
            : base(source)
        {
            this.m_Scale = source.m_Scale;
        }

        protected ViewPlanProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the value saved under "Scale" by GetObjectData. The key must match.
            m_Scale = (double)info.GetValue("Scale", typeof(double));
        }

        #endregion

        #region Properties

        public double Scale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }

        #endregion

        #region Methods

        #region Overrides

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Scale", m_Scale);
        }

        /// <summary>
        /// Copying onto itself does nothing, and a destination of another type throws. Only the
        /// name and scale are copied.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
                throw new BaseArgumentNullException("destination");

            if (destination == this)
                return;

            ViewPlanProperties destinationprop = destination as ViewPlanProperties;
            if (!(destination is ViewPlanProperties))
                throw new BaseArgumentException("Parameter has not type 'ViewPlanProperties'.", "destination");

            destinationprop.objectName = this.objectName;
            destinationprop.m_Scale = this.m_Scale;
        }

        #endregion

        #region ICyDialogPageProvider members

        /// <summary>
        /// Returns false for null args. The page edits this instance directly and is attached under
        /// the parent node when one is given, otherwise at the container's top level.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
                return false;

            ViewPlanPropertiesPage Page = new ViewPlanPropertiesPage();
            Page.SetDataReference(this);
            Page.ListImage = ResourceHelper.LoadBitmap("imgViewProperties32");
            Page.TreeImage = ResourceHelper.LoadBitmap("imgViewProperties16");

            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(Page);
            else
                args.PageContainer.PageNodes.Add(Page);

            return true;
        }

        #endregion // ICyDialogPageProvider members

        #region ICyDialogDefaultsProvider members

        /// <summary>
        /// A missing category returns false and leaves the values unchanged. A missing option
        /// resets the name to empty and the scale to 100.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;

            if (category == null)
                return false;

            CyConfigOption option = category.Options["Name"];
            if (option != null && option.Value != null)
                this.objectName = (string)option.Value;
            else
                this.objectName = String.Empty;

            option = category.Options["Scale"];
            if (option != null && option.Value != null)
                this.m_Scale = (double)option.Value;
            else
                this.m_Scale = 100;

            return true;
        }

        /// <summary>
        /// Each value is written only when the lookup returns an option. The result reports whether
        /// the configuration persisted the changes.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;

            if (category == null)
                return false;

            CyConfigOption option = category.Options["Name", true];
            if (option != null)
                option.Value = this.objectName;

            option = category.Options["Scale", true];
            if (option != null)
                option.Value = this.m_Scale;

            return category.Configuration.PersistChanges();
        }

        #endregion // ICyDialogDefaultsProvider members

        /// <summary>
        /// Builds the copy through the copy constructor, so the base values and Scale are carried
        /// over.
        /// </summary>
        public override object Clone()
        {
            return new ViewPlanProperties(this);
        }

        #endregion // Methods
    }
}
