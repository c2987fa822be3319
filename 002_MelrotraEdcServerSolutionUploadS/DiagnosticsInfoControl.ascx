<%@ Control Language="C#" AutoEventWireup="true" Inherits="Melrotra.EdcServer.SolutionUploadService.DiagnosticsInfoControl" %>
<p>Log file: <asp:Label ID="absoluteLogFilePathLabel" runat="server" /></p>
