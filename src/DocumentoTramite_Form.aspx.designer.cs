public partial class DocumentoTramite_Form
{
    protected global::System.Web.UI.WebControls.TextBox txt_Codigo;
    protected global::Anthem.Panel pnl_Grid;
    protected global::Anthem.GridView gvw_Datos;
    protected global::Anthem.Panel pnl_EditGrid;
    protected global::System.Web.UI.WebControls.HiddenField hdnId;
    protected global::System.Web.UI.HtmlControls.HtmlInputFile file2;
    protected global::Anthem.Button btn_Eliminar;
}
