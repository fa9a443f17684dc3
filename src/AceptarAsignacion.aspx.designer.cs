public partial class AceptarAsignacion_Form
{
    protected global::System.Web.UI.WebControls.DropDownList ddlUsuario;
    protected global::System.Web.UI.WebControls.TextBox txtPalabra;
    protected global::System.Web.UI.WebControls.GridView gvw_Datos;

    public new global::MasterPages_Logon Master
    {
        get { return ((global::MasterPages_Logon)(base.Master)); }
    }
}
