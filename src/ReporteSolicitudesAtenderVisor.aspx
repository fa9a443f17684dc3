<%@ Page Language="C#" CodeBehind="Documentos/Reportes/ReporteSolicitudesAtender_Visor.aspx.cs" Inherits="Prestamos_Reportes_ReporteSolicitudesAtenderVisor" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Solicitudes por atender</title></head>
<body>
    <form id="form1" runat="server">
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" />
    </form>
</body>
</html>
