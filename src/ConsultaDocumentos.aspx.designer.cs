public partial class ConsultaDocumentos_Form
{
    protected global::Anthem.DropDownList ddlTipoDocumento;
    protected global::System.Web.UI.WebControls.DropDownList ddlGerencia;
    protected global::Anthem.DropDownList ddlArea;
    protected global::System.Web.UI.WebControls.DropDownList ddlEstado;
    protected global::System.Web.UI.WebControls.DropDownList ddlArchivo;
    protected global::System.Web.UI.WebControls.DropDownList ddlTipoProceso;
    protected global::System.Web.UI.WebControls.TextBox txtdescripcion;
    protected global::System.Web.UI.WebControls.TextBox txtcoddocumento;
    protected global::System.Web.UI.WebControls.GridView gvw_Datos;

    public new global::MasterPages_Logon Master
    {
        get { return ((global::MasterPages_Logon)(base.Master)); }
    }
}
