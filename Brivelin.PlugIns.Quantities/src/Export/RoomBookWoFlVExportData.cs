// vim: set noet ts=4 sw=4 ai fo=croql ru:
using System;
using System.Text;

using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.IO.Xml;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Dialogs;
using Brivelin.CyGUI.PropertyGrid.Editors;
using System.Windows.Forms;

namespace Brivelin.PlugIns.Quantities.Export
{
    /// <summary>
    /// Room book export data for the WoFlV report. The default constructor selects the template
    /// file named by a resource string.
    /// </summary>
    [Serializable()]
    public class RoomBookWoFlVExportData : RoomBookExportData
    {
        public RoomBookWoFlVExportData()
            : base()
        {
            this.InitializeTemplateFile(ResourceHelper.GetString("strWoFlVTemplateFile"));
        }

        public RoomBookWoFlVExportData(RoomBookWoFlVExportData source)
            : base(source)
        {
        }

        protected RoomBookWoFlVExportData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override object Clone()
        {
            return new RoomBookWoFlVExportData(this);
        }

        /// <summary>
        /// Returns false for null args. When showDialog is false it returns true without adding a
        /// page. Otherwise it adds a RoomBookDataPage bound to this object, under the given parent
        /// page node if there is one, else at the top level of the container.
        /// </summary>
        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }
            if (!this.showDialog)
            {
                return true;
            }
            RoomBookDataPage roomBookDataPage = new RoomBookDataPage();
            roomBookDataPage.Text = ResourceHelper.GetString("strRoomBookWoFlV");
            roomBookDataPage.ListImage = ResourceHelper.LoadBitmap("imgWoFlVExport32");
            roomBookDataPage.TreeImage = null;
            roomBookDataPage.SetDataReference(this);
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(roomBookDataPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(roomBookDataPage);
            }
            return true;
        }
    }
}
