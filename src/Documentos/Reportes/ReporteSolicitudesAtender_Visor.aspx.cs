/*
 * Renders a ReportViewer local report on the first load, filled by
 * SolicitudBL.ListarSolicitudParaAtender with type 1 and the IdUsuario and IdArchivo query-string
 * values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;

public partial class Prestamos_Reportes_ReporteSolicitudesAtenderVisor : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{

		if (!IsPostBack)
		{
			int tipo=1;
			int idUsuario = Convert.ToInt32(Page.Request.QueryString["IdUsuario"].ToString());
			int idArchivo = Convert.ToInt32(Page.Request.QueryString["IdArchivo"].ToString());
			DataSet ds = new SolicitudBL().ListarSolicitudParaAtender(tipo, idUsuario, idArchivo);
			// This name must match the dataset name defined in the report, or the report finds no
			// data.
			Microsoft.Reporting.WebForms.ReportDataSource reportDataSource = new Microsoft.Reporting.WebForms.ReportDataSource(
			   "dsConsultaSol_SGCPDp_ListarSolicitudParaAtender", ds.Tables[0]);
			this.ReportViewer1.LocalReport.DataSources.Clear();
			this.ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
			if (ds.Tables.Count.Equals(0) || ds.Tables[0].Rows.Count == 0)
			{
				// An empty result writes a notice, but the report is still refreshed.
				Response.Write("Sorry, no recordes under this report!");
			}
			this.ReportViewer1.LocalReport.Refresh();
		}
	}
}
