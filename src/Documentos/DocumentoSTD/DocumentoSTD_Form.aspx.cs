/*
 * Shows in a grid the records that TramiteBL.ListarDescargas returns for the IdTransaccion
 * query-string value, and Anthem callbacks redraw the panels after changes. Page_Load creates the
 * TramiteBL on every request before any handler uses it, and it loads data only on a first request
 * that carries IdTransaccion. modoForm, kept in ViewState, decides through CambiarVista whether
 * the edit panel or the grid panel is visible.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;
using Anthem;

public partial class DocumentoSTD_Form : System.Web.UI.Page
{
    TramiteBL objtramiteBL;

    /// <summary>
    /// The mode is stored in ViewState and read back by parsing its string form; when nothing is
    /// stored, it is Default.
    /// </summary>
    public Modo modoForm
    {
        get
        {
            if (ViewState["_modoForm_"] == null)
                return Modo.Default;
            return (Modo)Enum.Parse(typeof(Modo), ViewState["_modoForm_"].ToString());
        }
        set { ViewState["_modoForm_"] = value; }
    }
    public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        gvw_Datos.PageIndexChanging += new GridViewPageEventHandler(gvw_Datos_PageIndexChanging);
        if (e.Row.RowType == DataControlRowType.DataRow ||
            e.Row.RowType == DataControlRowType.Header)
        {
            // The first two columns are hidden with display:none, so they are still rendered but
            // not seen.
            e.Row.Cells[0].Style.Add(HtmlTextWriterStyle.Display, "none");
            e.Row.Cells[1].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }
    public void gvw_Datos_PageIndexChanged(Object sender, EventArgs e)
    {
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // Closes the browser window through a startup script registered with Anthem.
        Anthem.Manager.RegisterStartupScript(GetType(), "_close_", "window.close();", true);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        objtramiteBL = new TramiteBL();
        if (!IsPostBack && Page.Request.QueryString["IdTransaccion"] != null)
        {

            CargarData();

        }
    }
    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
    }
    private void CargarData()
    {
        // IdTransaccion is read again on every call, so a request without it throws here.
        string IdArchivo = Page.Request.QueryString["IdTransaccion"].ToString();
        gvw_Datos.DataSource = objtramiteBL.ListarDescargas(IdArchivo);
        gvw_Datos.DataBind();

    }
    protected void btn_Nuevo_Click(object sender, EventArgs e)
    {
        CargarData();
    }
    private void CambiarVista()
    {
        switch (modoForm)
        {
            // Load and Update show the edit panel and Default shows the grid; each case marks both
            // panels for redraw after the callback.
            case Modo.Load: pnl_EditGrid.Visible = true; pnl_Grid.Visible = false; ActualizarDespuesDeCallBack(); break;
            case Modo.Update: pnl_EditGrid.Visible = true; pnl_Grid.Visible = false; ActualizarDespuesDeCallBack(); break;
            case Modo.Default: pnl_EditGrid.Visible = false; pnl_Grid.Visible = true; ActualizarDespuesDeCallBack(); break;
            default: return;
        }
    }
    private void ActualizarDespuesDeCallBack()
    {
        pnl_EditGrid.UpdateAfterCallBack = true;
        pnl_Grid.UpdateAfterCallBack = true;
    }
    protected void TextBox6_TextChanged(object sender, EventArgs e)
    {

    }
    private DocumentoAdjunto_Temp LeerEntidad()
    {
        return null;
    }

    private void LimpiarContDocumentoAdjunto_Temp()
    {
    }
    protected void btn_cancelar_Click(object sender, EventArgs e)
    {
        modoForm = Modo.Default;
        CambiarVista();
    }
    private void ActualizarData()
    {
        // Returns to the first page before rebinding and marks the grid for redraw.
        gvw_Datos.PageIndex = 0;
        CargarData();
        gvw_Datos.UpdateAfterCallBack = true;
    }
    protected void btn_Editar_Click(object sender, EventArgs e)
    {
        ActualizarData();
    }
    protected void btn_Eliminar_Click(object sender, EventArgs e)
    {
        try
        {
            // Serves only as a check: a non-numeric code throws, and the catch shows the error
            // message instead.
            Convert.ToInt32(txt_Codigo.Text);

            Mensaje.MessageBox(Constantes.TraerMensajeEliminacion(), this);
            modoForm = Modo.Default;
            CambiarVista();
            ActualizarData();
        }
        catch (Exception ex)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }
    }
}
