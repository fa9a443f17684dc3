public partial class ExpedientesGLC_Form
{
    protected global::System.Web.UI.WebControls.DropDownList ddlUsuarios;
    protected global::System.Web.UI.WebControls.DropDownList ddlGerencia;
    protected global::System.Web.UI.WebControls.DropDownList ddlTipoDocumento;
    protected global::System.Web.UI.WebControls.DropDownList ddlCartera;
    protected global::System.Web.UI.WebControls.DropDownList ddlLetra;
    protected global::System.Web.UI.WebControls.TextBox txtDeudor;
    protected global::System.Web.UI.WebControls.GridView gvw_Datos;

    public new global::MasterPages_Logon Master
    {
        get { return ((global::MasterPages_Logon)(base.Master)); }
    }
}
