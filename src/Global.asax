<%@ Application Codebehind="Global.asax.cs" Inherits="belmedor.api.Belmedor.WebApiApplication" Language="C#" %>
