public partial class DocumentoSTD_Form
{
    protected global::Anthem.Panel pnl_Grid;
    protected global::Anthem.GridView gvw_Datos;
    protected global::Anthem.Panel pnl_EditGrid;
    protected global::System.Web.UI.WebControls.TextBox txt_Codigo;
}
