public partial class RegistrarDocumentos_Form
{
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.HiddenField txt_Codigo;
    protected global::System.Web.UI.WebControls.HiddenField hdnIdTemporal;
    protected global::System.Web.UI.WebControls.DropDownList ddlGerencia;
    protected global::Anthem.DropDownList ddlArea;
    protected global::Anthem.Label lblcartera;
    protected global::Anthem.DropDownList ddlCartera;
    protected global::Anthem.DropDownList ddlTipoDocumento;
    protected global::System.Web.UI.WebControls.DropDownList ddlTipoProceso;
    protected global::System.Web.UI.WebControls.DropDownList ddlArchivo;
    protected global::System.Web.UI.WebControls.TextBox txtIdTramite;
    protected global::System.Web.UI.WebControls.TextBox txtAnho;
    protected global::System.Web.UI.WebControls.TextBox txtNumero;
    protected global::System.Web.UI.WebControls.TextBox txtCodigoDocumento;
    protected global::System.Web.UI.WebControls.TextBox txtDescripcion;
    protected global::System.Web.UI.WebControls.TextBox txtUbicacion;
    protected global::Anthem.TextBox txt_Fecha;
    protected global::System.Web.UI.WebControls.Calendar Calendar1;
    protected global::System.Web.UI.WebControls.DropDownList ddlEstadoDocumento;
    protected global::System.Web.UI.WebControls.Image imgAdjuntos;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;

    public new global::MasterPages_Logon Master
    {
        get { return ((global::MasterPages_Logon)(base.Master)); }
    }
}
