<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Handout.aspx.cs" Inherits="BelsaLor.Handout" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Resources:globalres, customer_handout %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="serial_number" runat="server" /><br />
        <asp:Label ID="radio_model" runat="server" /><br />
        <asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_1 %>" />: <asp:Label ID="menu_item_1" runat="server" /><br />
        <asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_2 %>" />: <asp:Label ID="menu_item_2" runat="server" /><br />
        <asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_3 %>" />: <asp:Label ID="menu_item_3" runat="server" /><br />
        <asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_4 %>" />: <asp:Label ID="menu_item_4" runat="server" /><br />
        <asp:Table ID="ChannelsTable" runat="server" />
        <asp:Literal runat="server" Text="<%$ Resources:globalres, dealer %>" />: <asp:Label ID="dealer" runat="server" /><br />
        <asp:Literal runat="server" Text="<%$ Resources:globalres, notes %>" />: <asp:Label ID="note" runat="server" /><br />
        <asp:Literal runat="server" Text="<%$ Resources:globalres, contact_information %>" />: <asp:Label ID="contact" runat="server" />
    </form>
</body>
</html>
