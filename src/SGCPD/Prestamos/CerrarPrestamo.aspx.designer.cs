/// <summary>
/// CerrarPrestamo_Form class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class CerrarPrestamo_Form {
    
    /// <summary>
    /// Label2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label2;
    
    /// <summary>
    /// ddlGerencia control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.DropDownList ddlGerencia;
    
    /// <summary>
    /// Label3 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label3;
    
    /// <summary>
    /// ddlArea control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.DropDownList ddlArea;
    
    /// <summary>
    /// Label8 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label8;
    
    /// <summary>
    /// ddlUsuario control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.DropDownList ddlUsuario;
    
    /// <summary>
    /// Label10 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label10;
    
    /// <summary>
    /// ddlArchivo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.DropDownList ddlArchivo;
    
    /// <summary>
    /// Label1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label1;
    
    /// <summary>
    /// txtCodigoDocumento control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.TextBox txtCodigoDocumento;
    
    /// <summary>
    /// lblEstado control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblEstado;
    
    /// <summary>
    /// ddlEstado control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.DropDownList ddlEstado;
    
    /// <summary>
    /// btnBuscar control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.Button btnBuscar;
    
    /// <summary>
    /// gvw_Datos control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::ControlesWeb.ExGridView gvw_Datos;
    
    /// <summary>
    /// divListadoCuotas control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.Panel divListadoCuotas;
    
    /// <summary>
    /// txtMessage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.TextBox txtMessage;
    
    /// <summary>
    /// btnComentario control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.Button btnComentario;
    
    /// <summary>
    /// btnConfirmar control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.Button btnConfirmar;
    
    /// <summary>
    /// btnAnular control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.Button btnAnular;
    
    /// <summary>
    /// btnCerrar control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::Anthem.Button btnCerrar;
    
    /// <summary>
    /// Label9 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label9;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Instancia de Aplicación.
    /// </summary>
    /// <remarks>
    /// Propiedad generada automáticamente.
    /// </remarks>
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// Master property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    public new global::MasterPages_Logon Master {
        get {
            return ((global::MasterPages_Logon)(base.Master));
        }
    }
}
