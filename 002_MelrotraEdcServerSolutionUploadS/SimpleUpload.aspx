<%@ Page Language="C#" MasterPageFile="~/SolutionUploadMasterPage.Master" AutoEventWireup="true" Inherits="Melrotra.EdcServer.SolutionUploadService.SimpleUpload" %>
<%@ Register Src="~/MaximumFileSizeInfoControl.ascx" TagPrefix="uc" TagName="MaximumFileSizeInfoControl" %>
<%@ Register Src="~/UploadSolutionFileAsyncControl.ascx" TagPrefix="uc" TagName="UploadSolutionFileAsyncControl" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:MaximumFileSizeInfoControl ID="MaximumFileSizeInfoControl" runat="server" />
    <uc:UploadSolutionFileAsyncControl ID="UploadSolutionFileAsyncControl" runat="server" />
</asp:Content>
