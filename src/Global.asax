<%@ Application Language="C#" CodeBehind="Global.asax.cs" %>
