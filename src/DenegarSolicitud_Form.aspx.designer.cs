public partial class DenegarSolicitud_Form
{
    protected global::System.Web.UI.WebControls.DropDownList ddlUsuario;
    protected global::System.Web.UI.WebControls.TextBox txtMessage;

    public new global::MasterPages_Logon Master
    {
        get { return ((global::MasterPages_Logon)(base.Master)); }
    }
}
