using System;
using System.Collections.Generic;
using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;
using System.Web.UI;
using System.Web.UI.WebControls;
using Caltavan.Comun.BL;
using Caltavan.Comun.BE;

public partial class ConsultaDocumentos_Form : System.Web.UI.Page
{
    /// <summary>
    /// Created in Page_Load on every request, postbacks included, because page fields do not
    /// survive between requests.
    /// </summary>
    private DocumentosArchivoBL objDocumentosArchivoBL;
    protected void Page_Load(object sender, EventArgs e)
    {
        Util.ValidarUsuarioAcceso("ConsultaDocumentos.aspx");
        Master.SetMapPath("Documentos" + " > " + "Mantenimiento de Documentos");
        objDocumentosArchivoBL = new DocumentosArchivoBL();
        if (!IsPostBack)
        {
            CargarCombos();
            Usuarios objUsuarios = Util.TraerUsuario();
            // Users with any other role see an empty grid until they search.
            if (objUsuarios.Rol.ToLower().Equals("archivo"))
                CargarData();
        }

    }

    public void gvw_Datos_SelectedIndexChanged(Object sender, EventArgs e)
    {
        // SelectedValue is the grid's data key and is sent as Id; the hidden cell 10 supplies
        // IdTemp, and From=consultadocumentos is added as a fixed query value.
        string idDocumentoArchivo = gvw_Datos.SelectedValue.ToString();
        string idDocumentoArchivoTemp = gvw_Datos.SelectedRow.Cells[10].Text;
        Response.Redirect("RegistrarDocumentos.aspx?Id=" + idDocumentoArchivo + "&IdTemp="+ idDocumentoArchivoTemp + "&From=consultadocumentos");
    }
  
    private void CargarCombos()
    {
        ddlGerencia.DataSource = new GerenciaBL().ListarGerencia();
        ddlGerencia.DataTextField = "Descripcion";
        ddlGerencia.DataValueField = "IdGerencia";
        ddlGerencia.DataBind();
        // The value "0" is what CargarData treats as no filter for this list.
        Util.AgregarSeleccione(ddlGerencia, "<Todos>", "0");

        CargarTipoDocumento();

        // CargarArea reads ddlGerencia.SelectedValue, so the gerencia list must already be bound
        // when it runs.
        CargarArchivo();
        CargarTipoProceso();
        CargarEstado();
        CargarArea();
    }

    private void CargarEstado()
    {
        List<Parametros> ListParam = new ParametrosBL().ListarParametrosxTipo(TipoParametro.ESTADO.ToString());

        ddlEstado.DataSource = ListParam;
        ddlEstado.DataTextField = "Descripcion";
        ddlEstado.DataValueField = "Valor";
        ddlEstado.DataBind();
        Util.AgregarSeleccione(ddlEstado, "<Todos>", "0");
    }

    private void CargarTipoProceso()
    {
        List<TipoProceso> ListTipoProceso = new TipoProcesoBL().ListarTipoProceso();

        ddlTipoProceso.DataSource = ListTipoProceso;
        ddlTipoProceso.DataTextField = "Descripcion";
        ddlTipoProceso.DataValueField = "IdTIpoProceso";
        ddlTipoProceso.DataBind();
        Util.AgregarSeleccione(ddlTipoProceso, "<Todos>", "0");
    }

    private void CargarArchivo()
    {
        List<MaeArchivo> ListArchivo = new MaeArchivoBL().ListarMaeArchivo();

        ddlArchivo.DataSource = ListArchivo;
        ddlArchivo.DataTextField = "Descripcion";
        ddlArchivo.DataValueField = "IdArchivo";
        ddlArchivo.DataBind();
        Util.AgregarSeleccione(ddlArchivo, "<Todos>", "0");
    }

    private void CargarArea()
    {
        List<Areas> ListArea = new AreasBL().ListarAreas();
        ListArea = ListArea.FindAll(delegate(Areas objArea)
        {
            return objArea.IdGerencia.Equals(Convert.ToInt32(ddlGerencia.SelectedValue.Equals(string.Empty) ? "0" : ddlGerencia.SelectedValue));
        });

        ddlArea.DataSource = ListArea;
        ddlArea.DataTextField = "Descripcion";
        ddlArea.DataValueField = "IdArea";
        ddlArea.DataBind();
        Util.AgregarSeleccione(ddlArea, "<Todos>", "0");
    }

    private void CargarTipoDocumento()
    {
        List<TipoDocumento> ListTipoDocumento = new TipoDocumentoBL().ListarTipoDocumento();

        ddlTipoDocumento.DataSource = ListTipoDocumento;
        ddlTipoDocumento.DataTextField = "Descripcion";
        ddlTipoDocumento.DataValueField = "IdTipoDocumento";
        ddlTipoDocumento.DataBind();
        Util.AgregarSeleccione(ddlTipoDocumento, "<Todos>", "0");
    }
    public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        // Column 10 is hidden with CSS but keeps its text, which gvw_Datos_SelectedIndexChanged
        // reads as IdTemp.
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            e.Row.Cells[10].Style.Add(HtmlTextWriterStyle.Display, "none");
    }

    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
    }

    private void CargarData()
    {
        // Filters apply one after another as AND conditions; e.g. document type 3 with estado 1
        // keeps only documents matching both.
        List<DocumentosArchivo> ListDoc = objDocumentosArchivoBL.ListarDocumentosArchivo();

        if (!ddlTipoDocumento.SelectedValue.Equals("0"))
        {
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.IdTIpoDocumento.Equals(Convert.ToInt32(ddlTipoDocumento.SelectedValue)); });
        }

        if (!ddlGerencia.SelectedValue.Equals("0"))
        {
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.IdGerencia.Equals(Convert.ToInt32(ddlGerencia.SelectedValue)); });
        }

        if (!ddlArea.SelectedValue.Equals("0"))
        {
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.IdEmpresa.Equals(Convert.ToInt32(ddlArea.SelectedValue)); });
        }

        if (!ddlEstado.SelectedValue.Equals("0"))
        {
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.Estado.Equals(Convert.ToInt32(ddlEstado.SelectedValue)); });
        }

        if (!ddlArchivo.SelectedValue.Equals("0"))
        {
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.IdArchivo.Equals(Convert.ToInt32(ddlArchivo.SelectedValue)); });
        }

        if (!ddlTipoProceso.SelectedValue.Equals("0"))
        {
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.IdTipoProceso.Equals(Convert.ToInt32(ddlTipoProceso.SelectedValue)); });
        }

        if (!txtdescripcion.Text.Equals(""))
        {
            // The description filter is a case-insensitive substring match, while the document
            // code filter below needs case-insensitive equality; neither input is trimmed, so
            // spaces count.
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.Descripcion.ToUpper().Contains(txtdescripcion.Text.ToUpper()); });
        }

        if (!txtcoddocumento.Text.Equals(""))
        {
            ListDoc = ListDoc.FindAll(delegate(DocumentosArchivo obj) { return obj.CodigoDocumento.ToUpper().Equals(txtcoddocumento.Text.ToUpper()); });
        }

        gvw_Datos.DataSource = ListDoc;
        gvw_Datos.DataBind();
    }
    protected void ddlGerencia_SelectedIndexChanged(object sender, EventArgs e)
    {
        CargarArea();
        CargarTipoDocumento();
        // Both lists are flagged with UpdateAfterCallBack after being rebuilt.
        ddlArea.UpdateAfterCallBack = true;
        ddlTipoDocumento.UpdateAfterCallBack = true;
    }
    protected void btnNuevo_Click(object sender, EventArgs e)
    {
        Response.Redirect("RegistrarDocumentos.aspx");
    }
    protected void btnBuscar_Click2(object sender, EventArgs e)
    {
        CargarData();
    }
}
