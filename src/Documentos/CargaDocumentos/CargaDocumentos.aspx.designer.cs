public partial class Prestamos_CargaDocumentos
{
    protected global::System.Web.UI.WebControls.FileUpload fupExcel;
    protected global::System.Web.UI.WebControls.TextBox txtExcel;
    protected global::System.Web.UI.WebControls.Button btnCargar;
    protected global::System.Web.UI.WebControls.TextBox txtFolder;
    protected global::System.Web.UI.WebControls.TextBox txtRuta;
    protected global::System.Web.UI.WebControls.Button btnMigrar;
    protected global::System.Web.UI.WebControls.Button btnCompletar;
}
