/*
 * Lets staff serve or reject pending document loan requests shown in a grid, filtered by archive
 * and by requesting user. The archive, area and user drop-downs feed CargarData, which rebinds the
 * grid and empties the session-held list of checked rows. Checking a row runs Check_Clicked, which
 * validates the row's document code and adds a "cell2|code" key to that list. Button1_Click then
 * walks the grid's checked rows and, per row, updates the request, marks the document as lent and
 * inserts a loan inside one transaction, then emails the pickup user. A row command opens a
 * rejection panel, and Button3_Click sets the request to state 3 and emails the reason.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Transactions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Caltavan.Comun.BE;
using Caltavan.Comun.BL;
using Caltavan.SGCPD.BE;
using Caltavan.SGCPD.BL;

public partial class AtenderSolicitudes_Form : System.Web.UI.Page
{
    #region Variables
        protected DropDownList ddlArea;
        /// <summary>
        /// Holds one "cell2|documentCode" key per checked row; it is kept in session under "Items2"
        /// so it survives postbacks. It is created on the first non-postback load and emptied by
        /// every CargarData, Reset and Button2_Click.
        /// </summary>
        public List<string> ItemsSeleccionados
        {
            get
            {
                return Session["Items2"] as List<string>;
            }
            set
            {
                Session["Items2"] = value;
            }
        }
        /// <summary>
        /// Recreated by each Page_Load; only CargarData uses it, and every other method makes its
        /// own BL instances.
        /// </summary>
        SolicitudBL objSolicitudBL;
    #endregion

    #region Eventos
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control is filled.
            Util.ValidarUsuarioAcceso("AtenderSolicitudes.aspx");

            Master.SetMapPath("Prestamos >  Atender Solicitudes de Préstamo :");
            objSolicitudBL = new SolicitudBL();
            // Only the first load fills the combos and creates the selection list; postbacks keep
            // control contents through view state.
            if (!IsPostBack)
            {
                ItemsSeleccionados = new List<string>();
                CargarCombos();
            }
        }

        /// <summary>
        /// Order matters here: the archive combo must be bound and selected before CargarUsuario,
        /// because CargarUsuario ends in CargarData, which reads ddlArchivo.SelectedValue and
        /// ddUsuario.SelectedValue.
        /// </summary>
        private void CargarCombos()
        {
            ddlArchivo.DataSource = new MaeArchivoBL().ListarMaeArchivo();
            ddlArchivo.DataTextField = "Descripcion";
            ddlArchivo.DataValueField = "IdArchivo";
            ddlArchivo.DataBind();
            Util.AgregarSeleccione(ddlArchivo, "<Todos>", "0");
            ddlArchivo.SelectedIndex = -1;
            // Preselects the current user's archive when it is in the list. A non-administrator
            // (roles compared case-insensitively) then cannot change it. If the archive is
            // missing, nothing is locked.
            if (ddlArchivo.Items.FindByValue(Util.TraerUsuario().IdArchivo.ToString()) != null)
            {
                ddlArchivo.Items.FindByValue(Util.TraerUsuario().IdArchivo.ToString()).Selected = true;
                if (!Util.TraerUsuario().Rol.ToLower().Equals(Constantes.RolAdministrador().ToLower()))
                {
                    ddlArchivo.Enabled = false;
                }
            }

            ddlArea.DataSource = new AreasBL().ListarAreas();
            ddlArea.DataValueField = "IdArea";
            ddlArea.DataTextField = "Descripcion";
            ddlArea.DataBind();
            Util.AgregarSeleccione(ddlArea, "<Todos>", "0");
            CargarUsuario();
        }

        /// <summary>
        /// Fills two user lists: ddlUsuario2 gets every user and picks who collects the documents,
        /// and ddUsuario gets only users of the chosen area and filters the grid.
        /// </summary>
        private void CargarUsuario()
        {
            List<Usuarios> objLista = new UsuariosBL().ListarUsuarios();
            ddlUsuario2.DataSource = objLista;
            ddlUsuario2.DataTextField = "Nombre";
            ddlUsuario2.DataValueField = "IdUsuario";
            ddlUsuario2.DataBind();
            Util.AgregarSeleccione(ddlUsuario2, "<Seleccione>", "0");

            // An empty area value becomes "0" before conversion, and only users whose IdArea
            // equals the number are kept; for example, area "5" keeps users with IdArea 5.
            objLista = objLista.FindAll(objUsuarios => objUsuarios.IdArea.Equals(Convert.ToInt32(ddlArea.SelectedValue.Equals(string.Empty) ? "0" : ddlArea.SelectedValue)));
            ddUsuario.DataSource = objLista;
            ddUsuario.DataTextField = "Nombre";
            ddUsuario.DataValueField = "IdUsuario";
            ddUsuario.DataBind();
            Util.AgregarSeleccione(ddUsuario, "<Todos>", "0");
            // The grid is reloaded because the user filter it depends on may have just changed.
            CargarData();
        }

        protected void ddlArchivo_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void ddlArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An area change rebuilds both user lists and, through CargarUsuario, the grid as
            // well.
            CargarUsuario();
        }

        private void CargarData()
        {
            // The session list is emptied first, so it starts out matching the freshly bound rows
            // and no stale keys carry over.
            ItemsSeleccionados.Clear();
            DataSet objDataSet = objSolicitudBL.ListarSolicitudParaAtender(1, Convert.ToInt32(ddUsuario.SelectedValue), Convert.ToInt32(ddlArchivo.SelectedValue));
            gvw_Datos.DataSource = objDataSet;
            gvw_Datos.DataBind();
        }

        public void Check_Clicked(Object sender, EventArgs e)
        {
            CheckBox check = sender as CheckBox;
            GridViewRow gvr = (check.NamingContainer as GridViewRow);
            if (check != null)
            {
                // Builds the key for this row from cell 2 and the decoded, trimmed cell 6. A blank
                // cell rendered as "&nbsp;" decodes to a non-breaking space, which Trim removes,
                // so the code part becomes "" and the key ends in "|".
                string item = gvr.Cells[2].Text + "|" + Server.HtmlDecode(gvr.Cells[6].Text).Trim();
                if (check.Checked)
                {
                    // A row without a document code may only be served alone, so it is refused
                    // when anything is already selected.
                    if (Server.HtmlDecode(gvr.Cells[6].Text).Trim().Equals(string.Empty) && ItemsSeleccionados.Count > 0)
                    {
                        Mensaje.MessageBox("Los registros sin codigo de documento se atienden de manera individual", this);
                        check.Checked = false;
                        return;
                    }
                    // A code-less row accepted as the only selection leaves the document box
                    // empty, which makes the user type the code before Button1_Click will proceed.
                    if (Server.HtmlDecode(gvr.Cells[6].Text).Trim().Equals(string.Empty) && ItemsSeleccionados.Count == 0)
                    {
                        ItemsSeleccionados.Add(item);
                        txtNroDocumento.Text = Server.HtmlDecode(gvr.Cells[6].Text).Trim();
                        // Preselects the pickup user from hidden cell 14 when that id is in
                        // ddlUsuario2; otherwise the current choice stays.
                        if(ddlUsuario2.Items.FindByValue(gvr.Cells[14].Text) != null)
                        {
                            ddlUsuario2.SelectedIndex = -1;
                            ddlUsuario2.Items.FindByValue(gvr.Cells[14].Text).Selected = true;
                            ddlUsuario2.UpdateAfterCallBack = true;
                        }
                        return;
                    }
                    
                    // A row that has a code must match an archived document: IdArchivo 0 counts as
                    // "not found", and only Estado 1 counts as available.
                    DocumentosArchivo objDocumentosArchivo = new DocumentosArchivoBL().TraerDocumentosArchivoxNumero(Server.HtmlDecode(gvr.Cells[6].Text));
                    int idArchivo = objDocumentosArchivo.IdArchivo;
                    if (idArchivo.Equals(0))
                    {
                        Mensaje.MessageBox("Ese nro de documento no existe", this);
                        check.Checked = false;
                        return;
                    }
                    if (!objDocumentosArchivo.Estado.Equals(1))
                    {
                        Mensaje.MessageBox("El estado de ese nro de documento, se muestra como no disponible", this);
                        check.Checked = false;
                        return;
                    }
                    // After both checks pass, the key is stored and the box shows this row's code,
                    // so it always holds the last checked row's code.
                    ItemsSeleccionados.Add(item);
                    txtNroDocumento.Text = Server.HtmlDecode(gvr.Cells[6].Text).Trim();
                    if (ddlUsuario2.Items.FindByValue(gvr.Cells[14].Text) != null)
                    {
                        ddlUsuario2.SelectedIndex = -1;
                        ddlUsuario2.Items.FindByValue(gvr.Cells[14].Text).Selected = true;
                        ddlUsuario2.UpdateAfterCallBack = true;
                    }
                }
                else
                {
                    // Unchecking removes the exact same key and clears the document box, even if
                    // other rows are still checked.
                    ItemsSeleccionados.Remove(item);
                    txtNroDocumento.Text = string.Empty;
                }
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (ddlUsuario2.SelectedValue.Equals("0"))
            {
                Mensaje.MessageBox("Seleccione un usuario para recoger", this);
                return;
            }
            // With several rows selected, all must share the same cell-2 value and each must have
            // a code. For example, "10|A" and "10|B" pass, and "10|A" and "11|B" are refused.
            if (ItemsSeleccionados.Count > 1)
            {
                List<String> objSolicitantes = new List<string>();
                foreach (string item in ItemsSeleccionados)
                {
                    if (!objSolicitantes.Contains(item.Split('|')[0]))
                    {
                        objSolicitantes.Add(item.Split('|')[0]);
                    }
                    if (item.Split('|')[1].Trim().Equals(string.Empty))
                    {
                        Mensaje.MessageBox("Uno de los registros seleccionados no tiene código de documento", this);
                        return;
                    }
                }
                if(objSolicitantes.Count > 1)
                {
                    Mensaje.MessageBox("Los registros seleccionados deben pertenecer al mismo solicitante", this);
                    return;
                }
            }
            // The box must hold a code even for coded rows; it is only copied into rows whose own
            // code is blank.
            if (txtNroDocumento.Text.Trim().Equals(string.Empty))
            {
                Mensaje.MessageBox("Registre un código de documento", this);
                return;
            }
            int nroSol = 0;
            bool bEnvioCorreo = false;
            bool bError = false;
            bool bAtendido = false;
            // The loop reads the checkboxes in the bound grid rows (cell 13, control 1), not the
            // session list, so only checked rows on the current page are processed.
            for (int i = 0; i < gvw_Datos.Rows.Count; i++)
            {
                if (((CheckBox)gvw_Datos.Rows[i].Cells[13].Controls[1]).Checked)
                {
                    nroSol = Convert.ToInt32(gvw_Datos.Rows[i].Cells[0].Text);
                    try
                    {
                        Solicitud objSolicitud = new SolicitudBL().TraerSolicitud(nroSol);
                        // A row's own code wins, and only a blank-code row takes the typed code.
                        // For example, cell 6 "&nbsp;" and box "X12" give "X12".
                        objSolicitud.codigoDocumento = (Server.HtmlDecode(gvw_Datos.Rows[i].Cells[6].Text).Trim().Equals(string.Empty) ? txtNroDocumento.Text : Server.HtmlDecode(gvw_Datos.Rows[i].Cells[6].Text).Trim()).Trim();
                        DocumentosArchivo objDocumentosArchivo = new DocumentosArchivoBL().TraerDocumentosArchivoxNumero(objSolicitud.codigoDocumento);
                        objSolicitud.Estado = 2;
                        int idArchivo = objDocumentosArchivo.IdArchivo;
                        // A failed lookup stops the whole loop. Rows already served stay served,
                        // so the grid is reset only when at least one succeeded.
                        if (idArchivo.Equals(0))
                        {
                            Mensaje.MessageBox("Ese nro de documento no existe", this);
                            if (bAtendido)
                                Reset();
                            return;
                        }
                        if (!objDocumentosArchivo.Estado.Equals(1))
                        {
                            Mensaje.MessageBox("El estado de ese nro de documento, se muestra como no disponible", this);
                            if (bAtendido)
                                Reset();
                            return;
                        }
                        // The request update (Estado 2), the document update (Estado 2) and the
                        // loan insert commit together. An exception before Complete rolls them
                        // back, and the outer catch sets bError and moves on to the next row.
                        using (TransactionScope objTransaccion = new TransactionScope())
                        {
                            new SolicitudBL().ActualizarSolicitud(objSolicitud);
                            objDocumentosArchivo.Estado = 2;
                            new DocumentosArchivoBL().ActualizarDocumentosArchivo(objDocumentosArchivo);
                            Prestamo objPrestamo = new Prestamo();
                            objPrestamo.IdDocumento = objDocumentosArchivo.IdDocumento;
                            objPrestamo.IdSolicitud = nroSol;
                            objPrestamo.Fecha = DateTime.Now;
                            objPrestamo.IdUsuario = Convert.ToInt32(ddlUsuario2.SelectedValue);
                            objPrestamo.Estado = (int)Prestamo.EstadoPrestamo.Registrado;
                            objPrestamo.Observaciones = string.Empty;
                            new PrestamoBL().InsertarPrestamo(objPrestamo);
                            objTransaccion.Complete();
                        }
                        // Once committed, a mail failure only sets bEnvioCorreo and does not undo
                        // the loan.
                        bAtendido = true;
                        string pMensaje;
                        // When IdTramite is 0, the message names the request's Descripcion instead
                        // of the trámite number.
                        if (objSolicitud.IdTramite == 0)
                        {
                            pMensaje = "La solicitud del expediente [" + objSolicitud.Descripcion + "] ha sido Atendido.";
                        }
                        else
                        {
                            pMensaje = "La solicitud del registro [" + objSolicitud.IdTramite + "] ha sido Atendido.";
                        }
                        try
                        {
                            Util.SendMail(Convert.ToInt32(ddlUsuario2.SelectedValue), Constantes.AtenderSubject(), pMensaje);
                        }
                        catch (Exception ex)
                        {
                            bEnvioCorreo = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        bError = true;
                    }
                }
            }
            // On mail failure the warning is shown and the grid reset. The later checks may still
            // add the error or the success message.
            if (bEnvioCorreo)
            {
                Mensaje.MessageBox("Atención completada, pero no se pudo enviar el correo", this);
                Reset();
            }
            if (bError)
            {
                Mensaje.MessageBox("Error al cambiar de estado", this);
                return;
            }
            // nroSol stays 0 only when no checked row was found in the grid.
            if (nroSol.Equals(0))
            {
                Mensaje.MessageBox("Seleccione un registro", this);
                return;
            }
            Reset();
            if (!bEnvioCorreo)
                Mensaje.MessageBox(Constantes.TraerMensajeActualizacion(), this);
        }
        /// <summary>
        /// Clears the pickup user, the document box and the selection, then rebinds the grid.
        /// UpdateAfterCallBack makes the Anthem callback refresh those controls.
        /// </summary>
        private void Reset()
        {
            ddlUsuario2.SelectedIndex = -1;
            ddlUsuario2.UpdateAfterCallBack = true;
            txtNroDocumento.Text = string.Empty;
            txtNroDocumento.UpdateAfterCallBack = true;
            ItemsSeleccionados.Clear();
            CargarData();
        }

        /// <summary>
        /// Refreshes the grid with the current filters and drops any selection.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            ItemsSeleccionados.Clear();
            CargarData();
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            string vIdSolicitud = string.Empty;
            string vRuta = string.Empty;
            string idUsuario = string.Empty;
            string idTramite = string.Empty;
            string desTramiteDoc = string.Empty;
            try
            {
                // CommandArgument is taken as the row index. If reading the cells throws, the ids
                // fall back to "0", while idUsuario and the description stay empty.
                vIdSolicitud = gvw_Datos.Rows[Convert.ToInt32(e.CommandArgument)].Cells[0].Text;
                vRuta = gvw_Datos.Rows[Convert.ToInt32(e.CommandArgument)].Cells[5].Text;
                idUsuario = gvw_Datos.Rows[Convert.ToInt32(e.CommandArgument)].Cells[14].Text;
                idTramite = gvw_Datos.Rows[Convert.ToInt32(e.CommandArgument)].Cells[3].Text;
                desTramiteDoc = gvw_Datos.Rows[Convert.ToInt32(e.CommandArgument)].Cells[4].Text;
            }
            catch (Exception ex)
            {
                vIdSolicitud = "0";
                vRuta = "0";
                idTramite = "0";
            }
            switch (e.CommandName)
            {
                case "Select":
                    // "Select" opens the documents window for the trámite in cell 3. "Delete"
                    // opens the rejection panel. "Edit" opens the attachments of hidden cell 5 in
                    // read-only mode.
                    Anthem.Manager.RegisterStartupScript(GetType(), "pop", string.Format("javascript:openDocumentos('{0}');", idTramite), true);
                    break;
                case "Delete":
                    lblNroSol.Text = vIdSolicitud;
                    // Packs the row context as "solicitud|usuario|tramite|descripcion" into the
                    // hidden field; Button3_Click reads these four fields back by position.
                    values.Value = vIdSolicitud + "|" + idUsuario + "|" + idTramite + "|" + Server.HtmlDecode(desTramiteDoc);
                    pnlDenegar.Visible = true;
                    pnlDenegar.UpdateAfterCallBack = true;
                    break;
                case "Edit":
                    ClientScript.RegisterStartupScript(GetType(), "pop", string.Format("javascript:openAdjuntos('{0}','readOnly');", vRuta), true);
                    break;
            }
        }
        public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
        {
            // Cells 5 and 14 are hidden only with CSS, so they are still rendered and their Text
            // stays readable on the server, where RowCommand and Check_Clicked use it.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[5].Style.Add(HtmlTextWriterStyle.Display, "none");
                e.Row.Cells[14].Style.Add(HtmlTextWriterStyle.Display, "none");
            }
        }
        public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            gvw_Datos.PageIndex = e.NewPageIndex;
            // Changing page reloads the data, which also empties the selection list.
            CargarData();
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string codigo = e.RowIndex.ToString();
        }

        protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
        {
            string codigo = e.NewEditIndex.ToString();
        }

        protected void GridView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string codigo = e.ToString();
        }
        /// <summary>
        /// Closes the rejection panel without changing the request.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            pnlDenegar.Visible = false;
            pnlDenegar.UpdateAfterCallBack = true;
        }

        /// <summary>
        /// Rejects the request stored in the hidden field. It builds the message from the typed
        /// reason, sets Estado 3 with MotivoRechazo, emails the requesting user and redirects to
        /// AtenderSolicitudes.aspx.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            string vIdSolicitud = string.Empty;
            string pMensaje = string.Empty;
            string idUsuario = string.Empty;
            bool correoEnviado = false;
            try
            {
                pMensaje = txtMessage.Text;
                string idTramite = values.Value.Split('|')[2];
                string desTramiteDoc = values.Value.Split('|')[3];
                idUsuario = values.Value.Split('|')[1];
                
                vIdSolicitud = values.Value.Split('|')[0];
                // A trámite id of "0" means the message names the description rather than the
                // number. For example, "0|…|Exp. 5" gives "…del expediente [Exp. 5]…".
                if (idTramite == "0")
                {
                    pMensaje = "La solicitud del expediente [" + desTramiteDoc + "] ha sido rechazado. \r" + pMensaje;
                }
                else
                {
                    pMensaje = "La solicitud del registro [" + idTramite + "] ha sido rechazado. \r" + pMensaje;
                }
            }
            catch (Exception ex)
            {
                correoEnviado = false;
            }
            try
            {
                Solicitud objSolicitud = new SolicitudBL().TraerSolicitud(Convert.ToInt32(vIdSolicitud));
                objSolicitud.Estado = 3;
                objSolicitud.MotivoRechazo = pMensaje;
                new SolicitudBL().ActualizarSolicitud(objSolicitud);
                try
                {
                    Util.SendMail(Convert.ToInt32(idUsuario), Constantes.DenegarMensaje(), pMensaje);
                    correoEnviado = true;
                }
                catch (Exception ex)
                {
                    correoEnviado = false;
                }
                // The status update has already happened here, so the redirect message only varies
                // in whether the email was sent.
                if(!correoEnviado)
                    Mensaje.MessageBoxRedirect(Constantes.TraerMensajeActualizacion() + ", pero el e-mail no puso ser enviado.", this, "AtenderSolicitudes.aspx");
                else
                    Mensaje.MessageBoxRedirect(Constantes.TraerMensajeActualizacion(), this, "AtenderSolicitudes.aspx");
            }
            catch (Exception ex)
            {
                Mensaje.MessageBox("Error al cambiar de estado", this);
            }
            // The panel, reason box and number label are cleared after success and after failure
            // alike.
            txtMessage.Text = string.Empty;
            txtMessage.UpdateAfterCallBack = true;
            lblNroSol.Text = string.Empty;
            lblNroSol.UpdateAfterCallBack = true;
            pnlDenegar.Visible = false;
            pnlDenegar.UpdateAfterCallBack = true;
        }

        /// <summary>
        /// Opens the report viewer for the current requesting-user filter and archive, passing both
        /// selected values in the query string.
        /// </summary>
        protected void Button5_Click(object sender, EventArgs e)
        {
            string idUsuario = ddUsuario.SelectedValue.ToString();
            string idArchivo = ddlArchivo.SelectedValue.ToString();
            string url = "ReporteSolicitudesAtenderVisor.aspx?IdUsuario=" + idUsuario + "&IdArchivo=" + idArchivo;
            Page.RegisterStartupScript("_confirm_", "<script>javascript:abrirVisor('" + url + "');</script>");
        }
        protected void gvw_Datos_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    #endregion
}
