/*
 * Moves loans from one user to another. CargarData lists loans in state Registrado or
 * AsignadoReporte that belong to the user in ddlUsuario and the archive in ddlArchivo and contain
 * the keyword. Check_Clicked records each ticked row as a "loan|item" string in the session list
 * ItemsSeleccionados. Button1_Click turns each selected entry into an Asignacion for the user in
 * ddlUsuario2 and sends a mail for it, then reloads the grid and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;
using Caltavan.Comun.BL;
using Caltavan.Comun.BE;
public partial class ReasignarPrestamo_Form : System.Web.UI.Page
{
    /// <summary>
    /// The list lives in Session so that selections survive paging, which rebinds the grid and its
    /// checkboxes; "Items" is one key per session, so two open tabs of this page share one list.
    /// </summary>
    public List<string> ItemsSeleccionados
    {
        get
        {
            return Session["Items"] as List<string>;
        }
        set
        {
            Session["Items"] = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Master.SetMapPath("Prestamos > Re-Asignar Prestamos a Usuario");
        if (!IsPostBack)
        {
            // A fresh list is created on the first load, and the other handlers assume it is not
            // null.
            ItemsSeleccionados = new List<string>();
            CargarCombos();
            Usuarios User = (Usuarios)HttpContext.Current.Session["User"];
            // The logged-in user is preselected when present in the list, and a solicitante cannot
            // pick another source user.
            if (ddlUsuario.Items.FindByValue(User.IdUsuario.ToString()) != null)
            {
                ddlUsuario.Items.FindByValue(User.IdUsuario.ToString()).Selected = true;
            }
            if (User.Rol.ToLower().Equals("solicitante"))
            {
                ddlUsuario.Enabled = false;
            }
            CargarData();

        }
    }
    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
    }
    public void Check_Clicked(Object sender, EventArgs e)
    {
        CheckBox objCheckBox = sender as CheckBox;
        GridViewRow gvr = objCheckBox.NamingContainer as GridViewRow;
        if (objCheckBox != null)
        {
            // The key joins the loan id from column 0 with the hidden column 7, for example
            // "15|0"; Button1_Click splits it back in the same order.
            string item = gvr.Cells[0].Text + "|" + gvr.Cells[7].Text;
            if (objCheckBox.Checked == true)
            {
                // Rechecking a row adds no duplicate, and unchecking a row removes its entry.
                if (!ItemsSeleccionados.Contains(item))
                {
                    ItemsSeleccionados.Add(item);
                }
            }
            else
            {
                ItemsSeleccionados.Remove(item);
            }
        }
    }
    private void CargarCombos()
    {
        List<Usuarios> usuarios = new UsuariosBL().ListarUsuarios();
        ddlUsuario2.DataSource = usuarios;
        ddlUsuario2.DataTextField = "Nombre";
        ddlUsuario2.DataValueField = "IdUsuario";
        ddlUsuario2.DataBind();

        ddlUsuario.DataSource = usuarios;
        ddlUsuario.DataTextField = "Nombre";
        ddlUsuario.DataValueField = "IdUsuario";
        ddlUsuario.DataBind();

        ddlArchivo.DataSource = new MaeArchivoBL().ListarMaeArchivo();
        ddlArchivo.DataTextField = "Descripcion";
        ddlArchivo.DataValueField = "IdArchivo";
        ddlArchivo.DataBind();
    }
    private void CargarData()
    {
        List<Prestamo> prestamos = new PrestamoBL().ListarPrestamo();
        prestamos = prestamos.FindAll(
                    delegate(Prestamo obj)
                    {
                        // Each filter narrows the previous result. An empty keyword keeps every
                        // loan, because any string contains the empty string, and the dropdown
                        // values are converted once per loan.
                        return obj.Estado.Equals((int)Prestamo.EstadoPrestamo.Registrado) || obj.Estado.Equals((int)Prestamo.EstadoPrestamo.AsignadoReporte);
                    }
            );
        prestamos = prestamos.FindAll(
                    delegate(Prestamo obj)
                    {
                        return obj.IdUsuario.Equals(Convert.ToInt32(ddlUsuario.SelectedValue));
                    }
            );
        prestamos = prestamos.FindAll(
                    delegate(Prestamo obj)
                    {
                        return obj.IDArchivo.Equals(Convert.ToInt32(ddlArchivo.SelectedValue));
                    }
            );
        prestamos = prestamos.FindAll(
                    delegate(Prestamo obj)
                    {
                        return obj.Documento.ToUpper().Contains(txtPalabra.Text.ToUpper());
                    }
            );
        gvw_Datos.DataSource = prestamos;
        gvw_Datos.DataBind();

    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        ItemsSeleccionados.Clear();
        CargarData();
    }

    public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        ///aqui oculto los campos que no necesito
        if (e.Row.RowType == DataControlRowType.DataRow ||
            e.Row.RowType == DataControlRowType.Header)
        {
            // Column 7 is hidden with display:none but still rendered, so Check_Clicked can read
            // its text.
            e.Row.Cells[7].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }
    private void resetarControles()
    {
        ddlUsuario.SelectedIndex = -1;
        ddlUsuario2.SelectedIndex = -1;
        ddlArchivo.SelectedIndex = -1;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The checks run in order: a selection must exist, the source and target users must
        // differ, and the comment must not be blank.
        if (ItemsSeleccionados.Count.Equals(0))
        {
            Mensaje.MessageBox("Seleccione un registro", this);
            return;
        }
        if (ddlUsuario.SelectedValue.Equals(ddlUsuario2.SelectedValue))
        {
            Mensaje.MessageBox("El usuario a reasignar no puede ser el mismo que el asignado", this);
            return;
        }
        if( txtComentario.Text.Trim().Equals(string.Empty))
        {
            Mensaje.MessageBox("Ingrese un comentario", this);
            return;
        }

        bool error = false;
        bool error2 = false;
        int Item;
        Asignacion objAsignacion;
        PrestamoBL objPrestamoBL;
        Prestamo objPrestamo;

        foreach (string Id_IdItem in ItemsSeleccionados)
        {
            // For example, "15|0" gives IdPrestamo 15 and Item 0.
            Item = Convert.ToInt32(Id_IdItem.Split('|')[1]);
            objAsignacion = new Asignacion();
            objAsignacion.Estado = "1";
            objAsignacion.Fecha = DateTime.Now;
            objAsignacion.IdPrestamo = Convert.ToInt32(Id_IdItem.Split('|')[0]);
            objAsignacion.IdUsuario = Convert.ToInt32(ddlUsuario2.SelectedValue);
            objAsignacion.Comentario = txtComentario.Text;
            objPrestamoBL=new PrestamoBL();
            objPrestamo = objPrestamoBL.TraerPrestamo(objAsignacion.IdPrestamo);
            // The previous owner is read from the stored loan before the assignment is saved.
            objAsignacion.IdUsuarioOrigen = objPrestamo.IdUsuario;
            objPrestamo.Estado = 2;

            try
            {
                new AsignacionBL().InsertarAsignacion(objAsignacion);
                // The loan is saved with Estado 2 only when the item part is 0; otherwise only the
                // assignment is inserted.
                if (Item.Equals(0))
                {
                    objPrestamoBL.ActualizarPrestamo(objPrestamo);
                }
            }
            catch (Exception ex)
            {
                error = true;
                // A failed insert skips the mail for that entry, but the loop goes on with the
                // rest.
                continue;
            }
            try
            {
                // The mail goes to the target user once per selected entry, so three entries send
                // three mails.
                Util.SendMail(Convert.ToInt32(ddlUsuario2.SelectedValue),
                  Constantes.AsignarSubject(),
                  Constantes.AsignarMensaje());
            }
            catch
            {
                error2 = true;
            }
        }
        // These messages can appear together: a mail error can show alongside either the insert
        // error or the success message, and the success message shows whenever no insert failed.
        if (error)
        {
            Mensaje.MessageBox("Error al crear reasignacion, consulte al administrador", this);
        }
        if(error2)
        {
            Mensaje.MessageBoxRedirect("Hubo un error enviando el mail", this, "ReasignarPrestamo.aspx");
        }
        if (!error)
        {
            Mensaje.MessageBox("Reasignacion realizada con exito", this);
        }
        // The grid is reloaded and the selection cleared in every case, including after errors.
        CargarData();
        ItemsSeleccionados.Clear();
    }


}
