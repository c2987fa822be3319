<%@ Control Language="C#" AutoEventWireup="true" Inherits="Melrotra.EdcServer.SolutionUploadService.UploadSolutionFileControl" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Src="~/DiagnosticsInfoControl.ascx" TagPrefix="uc" TagName="DiagnosticsInfoControl" %>
<asp:Panel ID="plFileUpload" runat="server">
    <p>Upload the solution as a zip file; its content replaces the solution folder.</p>
    <ajaxToolkit:AjaxFileUpload ID="ajaxFileUpload" runat="server" AllowedFileTypes="zip" OnUploadComplete="AjaxFileUpload_OnUploadComplete" />
    <asp:Image ID="imgWait" runat="server" AlternateText="uploading..." style="display:none" />
</asp:Panel>
<asp:UpdatePanel ID="updatePanelAttachments" runat="server" OnLoad="UpdatePanelAttachments_Load">
    <ContentTemplate>
        <asp:Panel ID="plUploadCompleted" runat="server" Visible="false">
            <asp:Panel ID="plExecutionLog" runat="server" Visible="false">
                <p>Processing steps:<br /><asp:Label ID="lblPerformedProcessingSteps" runat="server" /></p>
            </asp:Panel>
            <div id="divError" runat="server" style="display:none">Error: <asp:Label ID="lblError" runat="server" /></div>
            <div id="divSucessful" runat="server" style="display:none"><asp:Label ID="lblUploadSuccessful" runat="server" /></div>
        </asp:Panel>
        <uc:DiagnosticsInfoControl ID="DiagnosticsInfoControl1" runat="server" />
    </ContentTemplate>
</asp:UpdatePanel>
