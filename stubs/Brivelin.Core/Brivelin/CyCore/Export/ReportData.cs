// Stand-in for the program's missing core framework.
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo2D;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using System;
using Brivelin.CyMath;
using System.Collections.Generic;

namespace Brivelin.CyCore.Export
{
    /// <summary>The data of a report: a title, column headers and rows of values.</summary>
    public class ReportData : CyDialogData, ICyDialogPageProvider
    {
        public string Title { get; set; }

        /// <summary>The file that the report is exported to.</summary>
        public string FileName { get; set; }
        public List<string> Columns { get; } = new List<string>();
        public List<string[]> Rows { get; } = new List<string[]>();

        public override void CopyValuesTo(CyDialogData destination)
        {
            ReportData target = destination as ReportData;
            if (target != null)
            {
                target.Title = Title;
                target.FileName = FileName;
                target.TemplateFile = TemplateFile;
            }
        }

        /// <summary>A copy (reports of the parts override this with their own type).</summary>
        public override object Clone()
        {
            return new ReportData(this);
        }

        /// <summary>Adds the report's general page (the file it is written to), under the parent page or at the top; the parts' reports add their own.</summary>
        public virtual bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
                return false;
            var generalPage = new ReportDataPage();
            generalPage.SetDataReference(this);
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(generalPage);
            else
                args.PageContainer.PageNodes.Add(generalPage);
            return true;
        }

        public ReportData()
        {
        }

        public ReportData(ReportData source) : base(source)
        {
            Title = source.Title;
            FileName = source.FileName;
            TemplateFile = source.TemplateFile;
        }

        /// <summary>The template the report is laid out with.</summary>
        public string TemplateFile { get; set; }

        /// <summary>Sets the template the report is laid out with.</summary>
        protected void InitializeTemplateFile(string templateFile)
        {
            TemplateFile = templateFile;
        }

        /// <summary>Reads the report's defaults (its template) from the configuration; false where it has none for the report.</summary>
        public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            if (eventArgs.ConfigCategory == null)
                return false;
            TemplateFile = eventArgs.ConfigCategory.GetValue<string>("TemplateFile", TemplateFile);
            return true;
        }

        public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            eventArgs.ConfigCategory.SetValue("TemplateFile", TemplateFile);
            return true;
        }

        public ReportData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The surface's outline seen from the top (its openings left out); null for none.</summary>
        public static Poly2 GetRoofSurface2DWithoutDormer(CyRoofSurface roofSurface)
        {
            if (roofSurface == null)
                return null;
            Poly2 outline = new Poly2();
            foreach (Vector3 p in roofSurface.Points)
                outline.Points.Add(new Vector2(p.x, p.y));
            return outline;
        }
    }
}
