<%@ Application Language="C#" Inherits="WebApi_Ashx.Global" %>
