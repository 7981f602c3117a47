<%@ Application Codebehind="Global.asax.cs" Inherits="CommonPage.MvcApplication" Language="C#" %>
