<%@ Page Language="C#" AutoEventWireup="true" Inherits="Melrotra.EdcServer._Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Melrotra EDC Server</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Melrotra EDC Server</h1>
        <p>Version: <asp:Label ID="lblVersion" runat="server" /></p>
        <p>Log file: <asp:Label ID="absoluteLogFilePathLabel" runat="server" /></p>
        <p>REST services: <code>json/melrotraOrders.svc</code>, <code>json/melrotraWizard.svc</code>,
            <code>xml/melrotraOrders.svc</code>, <code>xml/melrotraWizard.svc</code></p>
    </form>
</body>
</html>
