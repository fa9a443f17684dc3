public partial class Prestamos_Reportes_ReporteSolicitudesAtenderVisor
{
    protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
}
