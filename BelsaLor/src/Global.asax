<%@ Application Inherits="BelsaLor.Global" Language="C#" %>
