<%@ Control Language="C#" AutoEventWireup="true" Inherits="Melrotra.EdcServer.SolutionUploadService.MaximumFileSizeInfoControl" %>
<p>Maximum size of a solution file: <asp:Label ID="lblMaxFileUploadSize" runat="server" /></p>
