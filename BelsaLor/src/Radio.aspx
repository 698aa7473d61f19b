<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Radio.aspx.cs" Inherits="BelsaLor.Radio" %>
<%@ Register TagPrefix="uc" Namespace="BelsaLor.UserControls" Assembly="BelsaLor" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Resources:globalres, business_radio_cps %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <ul id="menu">
            <li><img id="radio_type_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, radio_type %>" /></li>
            <li><img id="set_comport_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, set_comport %>" />
                <asp:DropDownList ID="comportdropdownlist" runat="server" /><img id="refresh_comport" runat="server" alt="" /></li>
            <li id="menu_register" runat="server"><ul id="menu_register_ul" runat="server"></ul></li>
            <li><img id="read_radio_list_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, read_radio %>" /><ul id="read_radio_ul" runat="server"></ul></li>
            <li><img id="profiles_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, my_profile %>" /><ul id="myprofilesul" runat="server"></ul></li>
            <li><img id="radio_information_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, radio_information %>" /></li>
            <li><img id="general_setting_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, general_settings %>" /></li>
            <li><img id="audio_settings_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, audio_settings %>" /></li>
            <li><img id="menu_settings_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, menu_settings %>" /></li>
            <li><img id="rf_frequency_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, rf_frequency %>" /></li>
            <li><img id="channels_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, channels %>" /></li>
            <li><img id="scan_list_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, scan_list %>" /></li>
            <li><img id="customized_pl_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, customized_pl %>" /></li>
            <li><img id="customized_dpl_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, customized_dpl %>" /></li>
            <li><img id="help_img" runat="server" alt="" /><asp:Literal runat="server" Text="<%$ Resources:globalres, help_pane %>" /><iframe id="help_url" runat="server"></iframe></li>
        </ul>
        <div id="modalRegister">
            <asp:Literal runat="server" Text="<%$ Resources:globalres, serial_number %>" /> <asp:Label ID="register_serial_number" runat="server" />
            <asp:Label ID="Label1" runat="server" />
        </div>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <uc:FileBrowser ID="OpenFileBrowser" runat="server" OnSelectedFileChanged="OpenFileBrowser_SelectedFileChanged" OnSelectedFolderChanged="OpenFileBrowser_SelectedFolderChanged" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <asp:TextBox ID="OpenFilePath" runat="server" /><asp:TextBox ID="OpenFileName" runat="server" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
            <uc:SaveFileBrowser ID="SaveFileBrowser" runat="server" OnSelectedFileChanged="SaveFileBrowser_SelectedFileChanged" OnSelectedFolderChanged="SaveFileBrowser_SelectedFolderChanged" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
            <asp:TextBox ID="SaveFilePath" runat="server" /><asp:TextBox ID="SaveFileName" runat="server" />
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
