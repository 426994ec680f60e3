<%@ WebHandler Language="C#" Class="WebApi_Ashx.WelredexHandler" %>
