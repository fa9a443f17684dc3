// Stand-in for Microsoft Report Viewer (Microsoft.ReportViewer.WebForms), a renderer that can't be had
// here: LocalReport keeps the report's data sources and, once refreshed, the viewer renders each one
// as a plain HTML table (a header row of column names, then a row per data row).
using System.Collections.ObjectModel;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable value) { Name = name; Value = value; }
        public string Name { get; set; }
        /// <summary>
        /// This stub types Value as DataTable, unlike the library's ReportDataSource, whose Value
        /// is an object that accepts other sources too.
        /// </summary>
        public DataTable Value { get; set; }
    }

    /// <summary>
    /// This stub has no report definition such as ReportPath, whereas the library's LocalReport
    /// lays its data out by one.
    /// </summary>
    public class LocalReport
    {
        private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
        public Collection<ReportDataSource> DataSources { get { return dataSources; } }
        internal bool Refreshed { get; private set; }
        public void Refresh() { Refreshed = true; }
    }

    public class ReportViewer : WebControl
    {
        private readonly LocalReport localReport = new LocalReport();
        public LocalReport LocalReport { get { return localReport; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!localReport.Refreshed) return;
            foreach (ReportDataSource source in localReport.DataSources)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                writer.AddAttribute(HtmlTextWriterAttribute.Title, source.Name);
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (DataColumn column in source.Value.Columns)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                    writer.WriteEncodedText(column.ColumnName);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
                foreach (DataRow row in source.Value.Rows)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    foreach (object value in row.ItemArray)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.WriteEncodedText(value.ToString());
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }
    }
}
