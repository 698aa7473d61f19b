<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DetailHandout.aspx.cs" Inherits="BelsaLor.DetailHandout" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Resources:globalres, detailed_report %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, regional_code %>" /></td><td><asp:Label ID="region_code" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, serial_number %>" /></td><td><asp:Label ID="serial_number" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, firmware_version %>" /></td><td><asp:Label ID="firmware_version" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, codeplug_version %>" /></td><td><asp:Label ID="codeplug_version" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, frequency_range %>" /></td><td><asp:Label ID="frequency_range" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, maximum_channel %>" /></td><td><asp:Label ID="maximum_channel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, enable_restore_factory_default %>" /></td><td><asp:Label ID="enable_restore_factory_default" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, codeplug_reset_delay %>" /></td><td><asp:Label ID="codeplug_reset_delay" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, battery_save %>" /></td><td><asp:Label ID="battery_save" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, transmit_timeout_timer %>" /></td><td><asp:Label ID="transmit_timeout_timer" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_reverse_burst %>" /></td><td><asp:Label ID="pl_reverse_burst" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, led_pattern %>" /></td><td><asp:Label ID="led_pattern" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, auto_power_off %>" /></td><td><asp:Label ID="auto_power_off" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, accessory_microphone_gain %>" /></td><td><asp:Label ID="accessory_microphone_gain" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, microphone_gain %>" /></td><td><asp:Label ID="internal_microphone_gain" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, accessory_vox %>" /></td><td><asp:Label ID="accessory_vox_level" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, vox_level %>" /></td><td><asp:Label ID="internal_vox_level" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, language %>" /></td><td><asp:Label ID="language" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, call_tone %>" /></td><td><asp:Label ID="call_tone" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, roger_beep_tone %>" /></td><td><asp:Label ID="roger_beep_tone" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, keypad_beep %>" /></td><td><asp:Label ID="keypad_beep" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, talk_permit_tone %>" /></td><td><asp:Label ID="talk_permit_tone" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, accessory_sidetone %>" /></td><td><asp:Label ID="accessory_sidetone" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, voice_prompt_volume_levels %>" /></td><td><asp:Label ID="voice_prompt_volume_level" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, power_up_audio %>" /></td><td><asp:Label ID="power_up_audio" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, power_down_audio %>" /></td><td><asp:Label ID="power_down_audio" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_1 %>" /></td><td><asp:Label ID="menu_item_1" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_2 %>" /></td><td><asp:Label ID="menu_item_2" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_3 %>" /></td><td><asp:Label ID="menu_item_3" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, menu_item_4 %>" /></td><td><asp:Label ID="menu_item_4" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, escalate_call %>" /></td><td><asp:Label ID="escalate_call_channel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, escalate_call_timer %>" /></td><td><asp:Label ID="escalate_call_timer" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, escalate_call_tone %>" /></td><td><asp:Label ID="escalate_call_tone" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_124 %>" /></td><td><asp:Label ID="pl_code_124" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_125 %>" /></td><td><asp:Label ID="pl_code_125" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_126 %>" /></td><td><asp:Label ID="pl_code_126" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_127 %>" /></td><td><asp:Label ID="pl_code_127" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_128 %>" /></td><td><asp:Label ID="pl_code_128" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_129 %>" /></td><td><asp:Label ID="pl_code_129" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_214 %>" /></td><td><asp:Label ID="pl_code_214" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_215 %>" /></td><td><asp:Label ID="pl_code_215" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_216 %>" /></td><td><asp:Label ID="pl_code_216" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_217 %>" /></td><td><asp:Label ID="pl_code_217" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_218 %>" /></td><td><asp:Label ID="pl_code_218" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Resources:globalres, pl_code_219 %>" /></td><td><asp:Label ID="pl_code_219" runat="server" /></td></tr>
        </table>
        <asp:Table ID="RfTable" runat="server" />
        <asp:Table ID="ChannelsTable" runat="server" />
        <asp:Table ID="AvailableScanChannelTable" runat="server" />
        <asp:Table ID="ScanListTable" runat="server" />
    </form>
</body>
</html>
