public partial class SolicitudPrestamo_Form
{
    protected global::System.Web.UI.WebControls.TextBox txtDescripcion;
    protected global::System.Web.UI.WebControls.TextBox txtIdTramite;
    protected global::System.Web.UI.WebControls.DropDownList ddlUsuarios;
    protected global::System.Web.UI.WebControls.DropDownList ddlGerencia;
    protected global::System.Web.UI.WebControls.DropDownList ddlArchivo;

    public new global::MasterPages_Logon Master
    {
        get { return ((global::MasterPages_Logon)(base.Master)); }
    }
}
