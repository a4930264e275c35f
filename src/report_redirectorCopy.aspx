<%@ Page Language="C#" AutoEventWireup="true" CodeFile="report_redirectorCopy.aspx.cs" Inherits="_Default" %>
