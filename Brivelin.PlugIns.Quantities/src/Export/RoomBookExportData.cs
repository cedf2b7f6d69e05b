// vim: set noet ts=4 sw=4 ai fo=croql ru:
using System;

using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.IO.Xml;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;

namespace Brivelin.PlugIns.Quantities.Export
{
    /// <summary>
    /// Abstract, serializable export settings for a room book. It holds the GUIDs of the selected
    /// rooms and a flag that decides whether the room selection page is offered. Subclasses supply
    /// cloning and page creation.
    /// </summary>
    [Serializable()]
    public abstract class RoomBookExportData : ReportData
	{
        /// <summary>
        /// Edited in place by RoomBookDataPage while the user checks and unchecks rooms.
        /// </summary>
        protected GuidCollList roomGuids;
        protected bool showDialog;

        protected RoomBookExportData()
        {
            this.roomGuids = new GuidCollList();
        }

        /// <summary>
        /// Copies the base state first, then the own fields. The copy gets its own GuidCollList
        /// instance built from the source's list instead of sharing it.
        /// </summary>
        protected RoomBookExportData(RoomBookExportData source)
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'RoomBookExportData' object using a null reference.");
            }
            source.CopyFieldsTo(this);
        }

        /// <summary>
        /// Only RoomGuids is read back, matching GetObjectData, so showDialog is false on a
        /// deserialized object.
        /// </summary>
        protected RoomBookExportData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.roomGuids = (GuidCollList)info.GetValue("RoomGuids", typeof(Brivelin.CyCore.Collections.GuidCollList));
        }

        /// <summary>
        /// Copying onto itself does nothing. A destination that is not a RoomBookExportData throws
        /// rather than getting a partial copy.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }
            if (destination == this)
            {
                return;
            }
            RoomBookExportData data = destination as RoomBookExportData;
            if (data == null)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'RoomBookExportData'.");
            }
            base.CopyValuesTo(data);
            CopyFieldsTo(data);
        }

        /// <summary>
        /// Without a configuration category the base is not consulted and false is returned;
        /// WriteDefaults behaves the same way.
        /// </summary>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            if (eventArgs.ConfigCategory == null)
            {
                return false;
            }
            return base.ReadDefaults(eventArgs);
        }

        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            if (eventArgs.ConfigCategory == null)
            {
                return false;
            }
            return base.WriteDefaults(eventArgs);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("RoomGuids", this.roomGuids);
        }

        internal GuidCollList RoomGuids
        {
            get
            {
                return this.roomGuids;
            }
            set
            {
                this.roomGuids = value;
            }
        }

        internal bool ShowDialog
        {
            get
            {
                return this.showDialog;
            }
            set
            {
                this.showDialog = value;
            }
        }

        /// <summary>
        /// If the source list is null, the target keeps whatever list it already had.
        /// </summary>
        private void CopyFieldsTo(RoomBookExportData target)
        {
            target.showDialog = this.showDialog;
            if (this.roomGuids != null)
            {
                target.roomGuids = new GuidCollList(this.roomGuids);
            }
        }
    }
}
