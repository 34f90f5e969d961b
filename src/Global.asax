<%@ Application Inherits="DrariRex.WCF.WebApiApplication" Language="C#" %>
