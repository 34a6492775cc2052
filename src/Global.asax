<%@ Application Codebehind="Global.asax.cs" Inherits="hotel_managment_system.MvcApplication" Language="C#" %>
