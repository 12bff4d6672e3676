<%@ Page Language="C#" Inherits="FrontEnd_ProducttypeConfig" %>
