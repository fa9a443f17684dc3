public partial class AtenderSolicitudes_Form
{
    protected global::System.Web.UI.WebControls.DropDownList ddlArchivo;
    protected global::System.Web.UI.WebControls.DropDownList ddUsuario;
    protected global::System.Web.UI.WebControls.GridView gvw_Datos;
    protected global::Anthem.TextBox txtNroDocumento;
    protected global::Anthem.DropDownList ddlUsuario2;
    protected global::Anthem.Panel pnlDenegar;
    protected global::Anthem.Label lblNroSol;
    protected global::Anthem.TextBox txtMessage;
    protected global::System.Web.UI.WebControls.HiddenField values;

    public new global::MasterPages_Logon Master
    {
        get { return ((global::MasterPages_Logon)(base.Master)); }
    }
}
