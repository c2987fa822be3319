<%@ Page Language="C#" MasterPageFile="~/SolutionUploadMasterPage.Master" AutoEventWireup="true" Inherits="Melrotra.EdcServer.SolutionUploadService.Default" %>
<%@ Register Src="~/MaximumFileSizeInfoControl.ascx" TagPrefix="uc" TagName="MaximumFileSizeInfoControl" %>
<%@ Register Src="~/UploadSolutionFileControl.ascx" TagPrefix="uc" TagName="UploadSolutionFileControl" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:MaximumFileSizeInfoControl ID="MaximumFileSizeInfoControl" runat="server" />
    <uc:UploadSolutionFileControl ID="UploadSolutionFileControl1" runat="server" />
</asp:Content>
