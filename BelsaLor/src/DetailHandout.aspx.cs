/*
 * Builds a read-only, printable summary of a radio's programmed settings from values already held
 * in static fields of Global, turning stored integer codes into localized text from the globalres
 * resources. Page_Load fills the lookup arrays and writes the general settings into markup labels.
 * It then swaps the custom PL and DPL placeholders in the code table for the configured values,
 * and builds the RF table, the channel tables and the two scan grids in that order. The lookup
 * arrays are instance fields that Page_Load fills and GenerateChannelsTable reads, so they must be
 * filled before any table is generated. Each table is found by ID with FindControlRecursive and
 * filled with newly created rows, cells and labels on every load.
 */
using System;
using System.Data.SQLite;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BelsaLor.Applications.basepage;

namespace BelsaLor
{
    /// <summary>
    /// Page class for the summary. Every value it shows is read from Global and the globalres
    /// resources during Page_Load. Its own fields only hold label references and lookup arrays for
    /// the current request.
    /// </summary>
    public class DetailHandout : BasePage
    {
        /// <summary>
        /// Server-side form from the markup; none of the code here reads or changes it.
        /// </summary>
        protected HtmlForm form1;
        /// <summary>
        /// Labels for the general settings. Web Forms binds each protected field to the markup
        /// control with the same ID. If a field is renamed without changing the markup ID, the
        /// field stays null and Page_Load throws when it sets Text.
        /// </summary>
        protected Label region_code, serial_number, firmware_version, codeplug_version, frequency_range, maximum_channel, enable_restore_factory_default,
            codeplug_reset_delay, battery_save, transmit_timeout_timer, pl_reverse_burst, led_pattern, auto_power_off, accessory_microphone_gain,
            internal_microphone_gain, accessory_vox_level, internal_vox_level, language, call_tone, roger_beep_tone, keypad_beep, talk_permit_tone,
            accessory_sidetone, voice_prompt_volume_level, power_up_audio, power_down_audio, menu_item_1, menu_item_2, menu_item_3, menu_item_4,
            escalate_call_channel, escalate_call_timer, escalate_call_tone;
        /// <summary>
        /// Tables from the markup. The generator methods do not use these fields: they find the
        /// tables again by ID through FindControlRecursive. The string IDs passed there must
        /// therefore match the markup as well.
        /// </summary>
        protected Table RfTable, ChannelsTable, AvailableScanChannelTable, ScanListTable;
        /// <summary>
        /// Labels that show the six custom PL tone values and the six custom DPL codes on their
        /// own. The same values also appear inside list_ch_pldpl_code entries 124 to 129 and 214 to
        /// 219.
        /// </summary>
        protected Label pl_code_124, pl_code_125, pl_code_126, pl_code_127, pl_code_128, pl_code_129, pl_code_214, pl_code_215, pl_code_216, pl_code_217, pl_code_218, pl_code_219;
        /// <summary>
        /// Lookup arrays indexed by codes stored per channel in Global: list_pre_defined_vp has 17
        /// entries (codes 0 to 16), list_busy_lock has 3 (0 to 2) and list_led_color has 8 (0 to
        /// 7). Every entry starts as null and is usable only after Page_Load fills it. A stored
        /// code at or past an array's length throws IndexOutOfRangeException when the channel table
        /// reads it.
        /// </summary>
        string[] list_pre_defined_vp = new string[17]; string[] list_busy_lock = new string[3]; string[] list_led_color = new string[8];
        /// <summary>
        /// Scramble names for codes 0 to 3, filled in Page_Load and read by the channel table
        /// through g_scramble.
        /// </summary>
        string[] list_scramble_code = new string[4];
        /// <summary>
        /// Display text for every receive and transmit PL/DPL code, where the array index is the
        /// code itself. Entry 0 is the no-code text, 1 to 38 and 122 are tone frequencies, 39 to
        /// 121 and 123 are DPL codes, and 130 to 213 are inverted DPL codes. Entries 124 to 129 and
        /// 214 to 219 are placeholders that Page_Load overwrites with configured custom values.
        /// There are 220 entries, so valid codes run from 0 to 219; for example code 12 displays
        /// "12 - 100.0 Hz".
        /// </summary>
        string[] list_ch_pldpl_code = new string[] { Resources.globalres.no_code,"1 - 67.0 Hz","2 - 71.9 Hz","3 - 74.4 Hz","4 - 77.0 Hz","5 - 79.7 Hz","6 - 82.5 Hz",
            "7 - 85.4 Hz","8 - 88.5 Hz","9 - 91.5 Hz","10 - 94.8 Hz","11 - 97.4 Hz","12 - 100.0 Hz","13 - 103.5 Hz","14 - 107.2 Hz","15 - 110.9 Hz","16 - 114.8 Hz",
            "17 - 118.8 Hz","18 - 123.0 Hz","19 - 127.3 Hz","20 - 131.8 Hz","21 - 136.5 Hz","22 - 141.3 Hz","23 - 146.2 Hz","24 - 151.4 Hz","25 - 156.7 Hz","26 - 162.2 Hz",
            "27 - 167.9 Hz","28 - 173.8 Hz","29 - 179.9 Hz","30 - 186.2 Hz","31 - 192.8 Hz","32 - 203.5 Hz","33 - 210.7 Hz","34 - 218.1 Hz","35 - 225.7 Hz","36 - 233.6 Hz","37 - 241.8 Hz",
            "38 - 250.3 Hz","39 - DPL 023","40 - DPL 025","41 - DPL 026","42 - DPL 031","43 - DPL 032","44 - DPL 043","45 - DPL 047","46 - DPL 051","47 - DPL 054","48 - DPL 065",
            "49 - DPL 071","50 - DPL 072","51 - DPL 073","52 - DPL 074","53 - DPL 114","54 - DPL 115","55 - DPL 116","56 - DPL 125","57 - DPL 131","58 - DPL 132","59 - DPL 134",
            "60 - DPL 143","61 - DPL 152","62 - DPL 155","63 - DPL 156","64 - DPL 162","65 - DPL 165","66 - DPL 172","67 - DPL 174","68 - DPL 205","69 - DPL 223","70 - DPL 226",
            "71 - DPL 243","72 - DPL 244","73 - DPL 245","74 - DPL 251","75 - DPL 261","76 - DPL 263","77 - DPL 265","78 - DPL 271","79 - DPL 306","80 - DPL 311","81 - DPL 315",
            "82 - DPL 331","83 - DPL 343","84 - DPL 346","85 - DPL 351","86 - DPL 364","87 - DPL 365","88 - DPL 371","89 - DPL 411","90 - DPL 412","91 - DPL 413","92 - DPL 423",
            "93 - DPL 431","94 - DPL 432","95 - DPL 445","96 - DPL 464","97 - DPL 465","98 - DPL 466","99 - DPL 503","100 - DPL 506","101 - DPL 516","102 - DPL 532","103 - DPL 546",
            "104 - DPL 565","105 - DPL 606","106 - DPL 612","107 - DPL 624","108 - DPL 627","109 - DPL 631","110 - DPL 632","111 - DPL 654","112 - DPL 662","113 - DPL 664",
            "114 - DPL 703","115 - DPL 712","116 - DPL 723","117 - DPL 731","118 - DPL 732","119 - DPL 734","120 - DPL 743","121 - DPL 754","122 - 69.30 Hz","123 - DPL 645", "124 - CustomePL",
            "125 - CustomePL","126 - CustomePL","127 - CustomePL","128 - CustomePL","129 - CustomePL","130 - Inverted DPL 39","131 - Inverted DPL 40","132 - Inverted DPL 41",
            "133 - Inverted DPL 42","134 - Inverted DPL 43","135 - Inverted DPL 44","136 - Inverted DPL 45","137 - Inverted DPL 46","138 - Inverted DPL 47","139 - Inverted DPL 48",
            "140 - Inverted DPL 49","141 - Inverted DPL 50","142 - Inverted DPL 51","143 - Inverted DPL 52","144 - Inverted DPL 53","145 - Inverted DPL 54","146 - Inverted DPL 55",
            "147 - Inverted DPL 56","148 - Inverted DPL 57","149 - Inverted DPL 58","150 - Inverted DPL 59","151 - Inverted DPL 60","152 - Inverted DPL 61","153 - Inverted DPL 62",
            "154 - Inverted DPL 63","155 - Inverted DPL 64","156 - Inverted DPL 65","157 - Inverted DPL 66","158 - Inverted DPL 67","159 - Inverted DPL 68","160 - Inverted DPL 69",
            "161 - Inverted DPL 70","162 - Inverted DPL 71","163 - Inverted DPL 72","164 - Inverted DPL 73","165 - Inverted DPL 74","166 - Inverted DPL 75","167 - Inverted DPL 76",
            "168 - Inverted DPL 77","169 - Inverted DPL 78","170 - Inverted DPL 79","171 - Inverted DPL 80","172 - Inverted DPL 81","173 - Inverted DPL 82","174 - Inverted DPL 83",
            "175 - Inverted DPL 84","176 - Inverted DPL 85","177 - Inverted DPL 86","178 - Inverted DPL 87","179 - Inverted DPL 88","180 - Inverted DPL 89","181 - Inverted DPL 90",
            "182 - Inverted DPL 91","183 - Inverted DPL 92","184 - Inverted DPL 93","185 - Inverted DPL 94","186 - Inverted DPL 95","187 - Inverted DPL 96","188 - Inverted DPL 97",
            "189 - Inverted DPL 98","190 - Inverted DPL 99","191 - Inverted DPL 100","192 - Inverted DPL 101","193 - Inverted DPL 102","194 - Inverted DPL 103","195 - Inverted DPL 104",
            "196 - Inverted DPL 105","197 - Inverted DPL 106","198 - Inverted DPL 107","199 - Inverted DPL 108","200 - Inverted DPL 109","201 - Inverted DPL 110","202 - Inverted DPL 111",
            "203 - Inverted DPL 112","204 - Inverted DPL 113","205 - Inverted DPL 114","206 - Inverted DPL 115","207 - Inverted DPL 116","208 - Inverted DPL 117","209 - Inverted DPL 118",
            "210 - Inverted DPL 119","211 - Inverted DPL 120","212 - Inverted DPL 121","213 - Inverted DPL 122", "214 - CustomDPL","215 - CustomDPL","216 - CustomDPL","217 - CustomDPL",
            "218 - CustomDPL","219 - CustomDPL" };

        /// <summary>
        /// Runs on every request, with no postback check, and produces everything the page shows.
        /// The order of steps matters: lookup arrays first, then the general-setting labels, then
        /// the custom PL/DPL entries and menu items, and finally the four table generators. The
        /// channel table reads the arrays and custom entries prepared here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // init label
            list_pre_defined_vp[0] = Resources.globalres.off; list_pre_defined_vp[1] = Resources.globalres.admin;
            // Each entry's position is the stored code for that voice prompt, starting with the
            // off text at index 0. For example, a channel whose g_pre_defined_vp value is 5 shows
            // the emergency text in the channel table. Reordering these assignments changes the
            // text shown for every stored code.
            list_pre_defined_vp[2] = Resources.globalres.back_room; list_pre_defined_vp[3] = Resources.globalres.cashiers;
            list_pre_defined_vp[4] = Resources.globalres.customer_service; list_pre_defined_vp[5] = Resources.globalres.emergency;
            list_pre_defined_vp[6] = Resources.globalres.janitorial; list_pre_defined_vp[7] = Resources.globalres.maintenance_one;
            list_pre_defined_vp[8] = Resources.globalres.maintenance_two; list_pre_defined_vp[9] = Resources.globalres.medical;
            list_pre_defined_vp[10] = Resources.globalres.picking; list_pre_defined_vp[11] = Resources.globalres.receiving;
            list_pre_defined_vp[12] = Resources.globalres.security_one; list_pre_defined_vp[13] = Resources.globalres.security_two;
            list_pre_defined_vp[14] = Resources.globalres.shop_room; list_pre_defined_vp[15] = Resources.globalres.supervisor;
            // Index 16 is the last slot of the 17-element array. A further prompt would need a
            // longer array as well as a new assignment; otherwise the channel table throws when it
            // meets the new code.
            list_pre_defined_vp[16] = Resources.globalres.warehouse;
            // Busy-channel lockout names for codes 0 to 2: off, carrier squelch and code. The
            // channel table reads them through g_busy_channel_lockout.
            list_busy_lock[0] = Resources.globalres.off; list_busy_lock[1] = Resources.globalres.carrier_squelch;
            list_busy_lock[2] = Resources.globalres.code;
            // LED colour names for codes 0 to 7, read through g_led_color. The order of these
            // eight assignments decides which colour each stored code shows, so code 3 shows blue
            // and code 7 shows orange.
            list_led_color[0] = Resources.globalres.red; list_led_color[1] = Resources.globalres.green;
            list_led_color[2] = Resources.globalres.yellow; list_led_color[3] = Resources.globalres.blue;
            list_led_color[4] = Resources.globalres.purple; list_led_color[5] = Resources.globalres.aqua;
            list_led_color[6] = Resources.globalres.white; list_led_color[7] = Resources.globalres.orange;
            // Scramble names for codes 0 to 3, read through g_scramble. Code 0 shows the same off
            // text as the other lists, and codes 1 to 3 use the three numbered scramble resources.
            list_scramble_code[0] = Resources.globalres.off; list_scramble_code[1] = Resources.globalres.scramble_code_1;
            list_scramble_code[2] = Resources.globalres.scramble_code_2; list_scramble_code[3] = Resources.globalres.scramble_code_3;
            // Index 0 was already set by the field initializer when the page object was created.
            // Assigning it again here reads the resource during this load, so it follows the UI
            // culture in effect at this point, like the other entries filled in this method.
            list_ch_pldpl_code[0] = Resources.globalres.no_code;
            // init global value
            region_code.Text = Global.g_regional_code;
            // Device identity values are copied as stored, with no formatting; region_code above
            // is filled the same way from Global.g_regional_code.
            serial_number.Text = Global.g_serial_number;
            firmware_version.Text = Global.g_firmware_version;
            codeplug_version.Text = Global.g_codeplug_version;
            frequency_range.Text = Global.g_frequency_range;
            maximum_channel.Text = Global.g_maximum_channel;
            // These string settings must be non-null, because ToUpper is called on them directly.
            // Upper-casing uses the current culture. The label shows the stored text in capitals,
            // so a stored "on" appears as "ON".
            enable_restore_factory_default.Text = Global.g_enable_restore_factory_default.ToUpper();
            // Numeric setting shown with its default ToString format and no unit added.
            codeplug_reset_delay.Text = Global.g_codeplug_reset_delay.ToString();
            battery_save.Text = Global.g_battery_save_value.ToUpper();
            // selected_value is reused for each coded setting below. Each chain maps only the
            // listed codes. A code outside them leaves that label's Text as the markup set it,
            // because no branch assigns it.
            int selected_value = Global.g_transmit_timeout_timer_value;
            // Transmit timeout codes: 0 shows the off text, and 1, 2 and 3 show 30, 60 and 180.
            // For example, a stored 2 gives "60", while a stored 4 matches nothing and the label
            // keeps its markup text.
            if (selected_value == 0)
            {
                transmit_timeout_timer.Text = Resources.globalres.off;
            }
            else if (selected_value == 1)
            {
                transmit_timeout_timer.Text = "30";
            }
            else if (selected_value == 2)
            {
                transmit_timeout_timer.Text = "60";
            }
            else if (selected_value == 3)
            {
                transmit_timeout_timer.Text = "180";
            }
            // PL reverse burst has only two outcomes. Code 0 shows 180, and every other value
            // shows 240 because this chain ends in a plain else. Out-of-range values such as 7
            // also show 240.
            selected_value = Global.g_pl_reverse_burst_type_value;
            if (selected_value == 0)
            {
                pl_reverse_burst.Text = "180";
            }
            else
            {
                pl_reverse_burst.Text = "240";
            }
            // LED pattern codes 0 to 3 map to the disable, fade, heartbeat and none-at-standby
            // texts. Unlike the timeouts, code 0 uses the disable resource rather than the off
            // resource.
            selected_value = Global.g_led_pattern_value;
            if (selected_value == 0)
            {
                led_pattern.Text = Resources.globalres.disable;
            }
            else if (selected_value == 1)
            {
                led_pattern.Text = Resources.globalres.fade;
            }
            else if (selected_value == 2)
            {
                led_pattern.Text = Resources.globalres.heartbeat;
            }
            else if (selected_value == 3)
            {
                led_pattern.Text = Resources.globalres.none_at_standby;
            }
            // Auto power off uses the same code-to-number mapping as the transmit timeout: 0 is
            // off, then 1, 2 and 3 show 30, 60 and 180.
            selected_value = Global.g_auto_power_off_value;
            if (selected_value == 0)
            {
                auto_power_off.Text = Resources.globalres.off;
            }
            else if (selected_value == 1)
            {
                auto_power_off.Text = "30";
            }
            else if (selected_value == 2)
            {
                auto_power_off.Text = "60";
            }
            else if (selected_value == 3)
            {
                auto_power_off.Text = "180";
            }
            // Accessory microphone gain has no off state: codes 0, 1 and 2 are low, medium and
            // high. A stored 3 leaves the label unchanged.
            selected_value = Global.g_accessory_microphone_gain_value;
            if (selected_value == 0)
            {
                accessory_microphone_gain.Text = Resources.globalres.low;
            }
            else if (selected_value == 1)
            {
                accessory_microphone_gain.Text = Resources.globalres.medium;
            }
            else if (selected_value == 2)
            {
                accessory_microphone_gain.Text = Resources.globalres.high;
            }
            // Internal microphone gain uses the same three codes as the accessory gain above, so a
            // stored 1 shows medium on both.
            selected_value = Global.g_internal_microphone_gain_value;
            if (selected_value == 0)
            {
                internal_microphone_gain.Text = Resources.globalres.low;
            }
            else if (selected_value == 1)
            {
                internal_microphone_gain.Text = Resources.globalres.medium;
            }
            else if (selected_value == 2)
            {
                internal_microphone_gain.Text = Resources.globalres.high;
            }
            // VOX levels are shifted by one compared with the microphone gains. Here 0 is off, so
            // 1, 2 and 3 are low, medium and high. A stored 1 therefore shows low here but medium
            // for a microphone gain.
            selected_value = Global.g_accessory_vox_level_value;
            if (selected_value == 0)
            {
                accessory_vox_level.Text = Resources.globalres.off;
            }
            else if (selected_value == 1)
            {
                accessory_vox_level.Text = Resources.globalres.low;
            }
            else if (selected_value == 2)
            {
                accessory_vox_level.Text = Resources.globalres.medium;
            }
            else if (selected_value == 3)
            {
                accessory_vox_level.Text = Resources.globalres.high;
            }
            // The internal VOX label is fed from g_vox_level_value and uses the same four codes as
            // the accessory VOX level: 0 off, 1 low, 2 medium, 3 high.
            selected_value = Global.g_vox_level_value;
            if (selected_value == 0)
            {
                internal_vox_level.Text = Resources.globalres.off;
            }
            else if (selected_value == 1)
            {
                internal_vox_level.Text = Resources.globalres.low;
            }
            else if (selected_value == 2)
            {
                internal_vox_level.Text = Resources.globalres.medium;
            }
            else if (selected_value == 3)
            {
                internal_vox_level.Text = Resources.globalres.high;
            }
            // Eleven language codes, 0 to 10, each mapped to one resource string in this fixed
            // order. A code of 11 or more leaves the label unchanged.
            selected_value = Global.g_language_value;
            if (selected_value == 0)
            {
                language.Text = Resources.globalres.english;
            }
            else if (selected_value == 1)
            {
                language.Text = Resources.globalres.french;
            }
            else if (selected_value == 2)
            {
                language.Text = Resources.globalres.german;
            }
            else if (selected_value == 3)
            {
                language.Text = Resources.globalres.italian;
            }
            else if (selected_value == 4)
            {
                language.Text = Resources.globalres.spanish;
            }
            else if (selected_value == 5)
            {
                language.Text = Resources.globalres.portuguese;
            }
            else if (selected_value == 6)
            {
                language.Text = Resources.globalres.dutch;
            }
            else if (selected_value == 7)
            {
                language.Text = Resources.globalres.turkish;
            }
            else if (selected_value == 8)
            {
                language.Text = Resources.globalres.polish;
            }
            else if (selected_value == 9)
            {
                language.Text = Resources.globalres.russian;
            }
            else if (selected_value == 10)
            {
                language.Text = Resources.globalres.ukrain;
            }
            // Call tone 0 is off, and 1 to 6 select call_tone_1 to call_tone_6, so the resource
            // number equals the code. The escalate call tone in GenerateChannelsTable has no off
            // code and is shifted by one against this.
            selected_value = Global.g_call_tone_value;
            if (selected_value == 0)
            {
                call_tone.Text = Resources.globalres.off;
            }
            else if (selected_value == 1)
            {
                call_tone.Text = Resources.globalres.call_tone_1;
            }
            else if (selected_value == 2)
            {
                call_tone.Text = Resources.globalres.call_tone_2;
            }
            else if (selected_value == 3)
            {
                call_tone.Text = Resources.globalres.call_tone_3;
            }
            else if (selected_value == 4)
            {
                call_tone.Text = Resources.globalres.call_tone_4;
            }
            else if (selected_value == 5)
            {
                call_tone.Text = Resources.globalres.call_tone_5;
            }
            else if (selected_value == 6)
            {
                call_tone.Text = Resources.globalres.call_tone_6;
            }
            // Tone and sidetone settings are stored as strings and shown upper-cased. They have
            // the same non-null requirement as the other ToUpper calls above.
            roger_beep_tone.Text = Global.g_roger_beep_tone_value.ToUpper();
            keypad_beep.Text = Global.g_keypad_tone_value.ToUpper();
            talk_permit_tone.Text = Global.g_talk_permit_tone_value.ToUpper();
            accessory_sidetone.Text = Global.g_accessory_sidetone_value.ToUpper();
            // The voice prompt volume label shows g_channel_announcement_offset_value as a plain
            // number.
            voice_prompt_volume_level.Text = Global.g_channel_announcement_offset_value.ToString();
            // Power-up audio codes 0 to 3: tone with channel, tone with battery and channel, tone
            // only, and silent. This chain compares the Global value directly instead of going
            // through selected_value.
            if (Global.g_power_up_audio_value == 0)
            {
                power_up_audio.Text = Resources.globalres.tone_channel;
            }
            else if (Global.g_power_up_audio_value == 1)
            {
                power_up_audio.Text = Resources.globalres.tone_battery_channel;
            }
            else if (Global.g_power_up_audio_value == 2)
            {
                power_up_audio.Text = Resources.globalres.tone_only;
            }
            else if (Global.g_power_up_audio_value == 3)
            {
                power_up_audio.Text = Resources.globalres.silent;
            }
            // Power-down audio has two codes, numbered differently from power-up. Here 0 is tone
            // only and 1 is silent, whereas tone only is code 2 for power-up. A shared mapping
            // would show the wrong text for one of the two settings.
            if (Global.g_power_down_audio_value == 0)
            {
                power_down_audio.Text = Resources.globalres.tone_only;
            }
            else if (Global.g_power_down_audio_value == 1)
            {
                power_down_audio.Text = Resources.globalres.silent;
            }
            // Replaces placeholder entries 124 to 129 with the localized custom-PL text and the
            // configured frequency, so channels using these codes show the real value. For
            // example, a g_pl_code_124_value of 100.0 makes entry 124 read "124 - ", then the
            // customized_pl text, then " (100.0 Hz)". This must run before GenerateChannelsTable,
            // which reads these entries.
            list_ch_pldpl_code[124] = "124 - " + Resources.globalres.customized_pl + " (" + Global.g_pl_code_124_value + " Hz)";
            list_ch_pldpl_code[125] = "125 - " + Resources.globalres.customized_pl + " (" + Global.g_pl_code_125_value + " Hz)";
            list_ch_pldpl_code[126] = "126 - " + Resources.globalres.customized_pl + " (" + Global.g_pl_code_126_value + " Hz)";
            list_ch_pldpl_code[127] = "127 - " + Resources.globalres.customized_pl + " (" + Global.g_pl_code_127_value + " Hz)";
            list_ch_pldpl_code[128] = "128 - " + Resources.globalres.customized_pl + " (" + Global.g_pl_code_128_value + " Hz)";
            list_ch_pldpl_code[129] = "129 - " + Resources.globalres.customized_pl + " (" + Global.g_pl_code_129_value + " Hz)";
            // The standalone custom-PL labels show only the configured value plus " Hz", without
            // the code number or the customized_pl text.
            pl_code_124.Text = Global.g_pl_code_124_value + " Hz";
            pl_code_125.Text = Global.g_pl_code_125_value + " Hz";
            pl_code_126.Text = Global.g_pl_code_126_value + " Hz";
            pl_code_127.Text = Global.g_pl_code_127_value + " Hz";
            pl_code_128.Text = Global.g_pl_code_128_value + " Hz";
            pl_code_129.Text = Global.g_pl_code_129_value + " Hz";
            // A custom DPL value of exactly two characters gets a leading zero so the code shows
            // three digits. For example, "23" becomes "023" in both entry 214 of the code table
            // and the pl_code_214 label. Any other length is shown as stored. Length is read
            // directly, so the value must be non-null.
            if (Global.g_pl_code_214_value.Length == 2)
            {
                string s_214 = "0" + Global.g_pl_code_214_value;
                list_ch_pldpl_code[214] = "214 - " + Resources.globalres.customized_dpl + " (" + s_214 + ")";
                pl_code_214.Text = s_214;
            }
            else
            {
                list_ch_pldpl_code[214] = "214 - " + Resources.globalres.customized_dpl + " (" + Global.g_pl_code_214_value + ")";
                pl_code_214.Text = Global.g_pl_code_214_value;
            }
            // Custom DPL code 215 uses the same two-character padding and writes the same text to
            // entry 215 of the code table and to the pl_code_215 label.
            if (Global.g_pl_code_215_value.Length == 2)
            {
                string s_215 = "0" + Global.g_pl_code_215_value;
                list_ch_pldpl_code[215] = "215 - " + Resources.globalres.customized_dpl + " (" + s_215 + ")";
                pl_code_215.Text = s_215;
            }
            else
            {
                list_ch_pldpl_code[215] = "215 - " + Resources.globalres.customized_dpl + " (" + Global.g_pl_code_215_value + ")";
                pl_code_215.Text = Global.g_pl_code_215_value;
            }
            // Code 216 follows the same rule. A value such as "65" is shown as "065", and a
            // three-character value appears unchanged in both places.
            if (Global.g_pl_code_216_value.Length == 2)
            {
                string s_216 = "0" + Global.g_pl_code_216_value;
                list_ch_pldpl_code[216] = "216 - " + Resources.globalres.customized_dpl + " (" + s_216 + ")";
                pl_code_216.Text = s_216;
            }
            else
            {
                list_ch_pldpl_code[216] = "216 - " + Resources.globalres.customized_dpl + " (" + Global.g_pl_code_216_value + ")";
                pl_code_216.Text = Global.g_pl_code_216_value;
            }
            // Code 217: the padded or unchanged text goes to both the table entry and the label,
            // so the channel table and the standalone label show the same string.
            if (Global.g_pl_code_217_value.Length == 2)
            {
                string s_217 = "0" + Global.g_pl_code_217_value;
                list_ch_pldpl_code[217] = "217 - " + Resources.globalres.customized_dpl + " (" + s_217 + ")";
                pl_code_217.Text = s_217;
            }
            else
            {
                list_ch_pldpl_code[217] = "217 - " + Resources.globalres.customized_dpl + " (" + Global.g_pl_code_217_value + ")";
                pl_code_217.Text = Global.g_pl_code_217_value;
            }
            // Code 218 uses the same padding; a one-character value is not padded and appears as
            // stored.
            if (Global.g_pl_code_218_value.Length == 2)
            {
                string s_218 = "0" + Global.g_pl_code_218_value;
                list_ch_pldpl_code[218] = "218 - " + Resources.globalres.customized_dpl + " (" + s_218 + ")";
                pl_code_218.Text = s_218;
            }
            else
            {
                list_ch_pldpl_code[218] = "218 - " + Resources.globalres.customized_dpl + " (" + Global.g_pl_code_218_value + ")";
                pl_code_218.Text = Global.g_pl_code_218_value;
            }
            // Code 219 is the last index of list_ch_pldpl_code. Once this block completes, all
            // twelve custom entries (124 to 129 and 214 to 219) hold configured text instead of
            // placeholders.
            if (Global.g_pl_code_219_value.Length == 2)
            {
                string s_219 = "0" + Global.g_pl_code_219_value;
                list_ch_pldpl_code[219] = "219 - " + Resources.globalres.customized_dpl + " (" + s_219 + ")";
                pl_code_219.Text = s_219;
            }
            else
            {
                list_ch_pldpl_code[219] = "219 - " + Resources.globalres.customized_dpl + " (" + Global.g_pl_code_219_value + ")";
                pl_code_219.Text = Global.g_pl_code_219_value;
            }
            // Each of the four menu item labels gets its text from Select_Menu_Item_Name, which
            // turns a stored code into a function name. After these four calls the table
            // generators run in a fixed order: RF, channels, scan-available, scan list. Each adds
            // rows to a different table, and only the channel table depends on the lookup arrays
            // filled above.
            menu_item_1.Text = Select_Menu_Item_Name(Global.g_menu_item_1_value);
            menu_item_2.Text = Select_Menu_Item_Name(Global.g_menu_item_2_value);
            menu_item_3.Text = Select_Menu_Item_Name(Global.g_menu_item_3_value);
            menu_item_4.Text = Select_Menu_Item_Name(Global.g_menu_item_4_value);
            // Generate RF Table
            GenerateRfTable();
            // Generate Channels
            GenerateChannelsTable();
            // Generate Available Scan
            GenerateAvailableScan();
            // Generate Scan Channel
            GenerateScanList();
        }
        /// <summary>
        /// Maps a menu item code to its localized name: 0 channel, 1 monitor, 2 scan, 3 call tone,
        /// 4 the resource named empty. Any other code returns an empty string rather than throwing,
        /// so an unknown code leaves that menu label blank.
        /// </summary>
        public string Select_Menu_Item_Name(int val)
        {
            string temp;
            if (val == 0)
            {
                temp = Resources.globalres.channel;
            }
            else if (val == 1)
            {
                temp = Resources.globalres.monitor;
            }
            else if (val == 2)
            {
                temp = Resources.globalres.scan;
            }
            else if (val == 3)
            {
                temp = Resources.globalres.call_tone;
            }
            else if (val == 4)
            {
                temp = Resources.globalres.empty;
            }
            else
            {
                temp = "";
            }
            return temp;
        }
        /// <summary>
        /// Builds the RF frequency table: one header row plus one row per used frequency, with
        /// columns for index, frequency, bandwidth, power level and compander. A frequency counts
        /// as used when its string differs from "0.000000". The table covers the first 90 entries
        /// of g_rf_frequency, so that array must hold at least 90 elements.
        /// </summary>
        private void GenerateRfTable()
        {
            // The table must exist in the markup with this ID. If the search returns null, the
            // cast yields null and adding rows at the end throws NullReferenceException.
            Table m_table = FindControlRecursive(this.Page, "RfTable") as Table;
            // Rows after the header show the used entries among the first 90 in order, each under
            // its own 1-based index k, the number channel rows refer to; unused entries are
            // skipped. For example, with entries 0 and 2 used, rows show indexes 1 and 3.
            for (int k = 0; k <= 90; k++)
            {
                // This is an exact string comparison, so a zero written in any other format, such
                // as "0.0", counts as a used frequency and adds a row.
                if (k > 0 && Global.g_rf_frequency[k - 1] == "0.000000")
                {
                    continue;
                }
                TableRow m_row = new TableRow();
                m_row.ID = "Row_" + k;
                if (k == 0)
                {
                    // Header row: five labels in the detail header class, one per column, in the
                    // same order as the data columns built below.
                    for (int l = 0; l < 5; l++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        m_textbox.ID = "TextBoxRow_" + k + "Col_" + l;
                        if (l == 0)
                        {
                            m_label.CssClass = "detail_table_head_custom_font";
                            m_label.Text = Resources.globalres.index;
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 1)
                        {
                            m_label.CssClass = "detail_table_head_custom_font";
                            m_label.Text = Resources.globalres.frequency_mhz;
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 2)
                        {
                            m_label.CssClass = "detail_table_head_custom_font";
                            m_label.Text = Resources.globalres.bandwidth;
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 3)
                        {
                            m_label.CssClass = "detail_table_head_custom_font";
                            m_label.Text = Resources.globalres.power_level;
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 4)
                        {
                            m_label.CssClass = "detail_table_head_custom_font";
                            m_label.Text = Resources.globalres.compander;
                            m_cell.Controls.Add(m_label);
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else
                {
                    // Data rows: k is the 1-based index shown to the reader, and every
                    // per-frequency array is read at k-1. Row 1 therefore shows element 0 of
                    // g_rf_frequency, g_selectable_bandwidth, g_selectable_power_level and
                    // g_companding_enable.
                    for (int l = 0; l < 5; l++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        DropDownList m_dropdownList = new DropDownList();
                        CheckBox m_check = new CheckBox();
                        HyperLink m_link = new HyperLink();
                        if (l == 0)
                        {
                            // Label IDs follow the pattern TextBoxRow_ plus row plus Col_ plus
                            // column. For example, the frequency label of row 2 gets
                            // TextBoxRow_2Col_1.
                            m_label.ID = "TextBoxRow_" + k + "Col_" + l;
                            m_label.CssClass = "table_head_custom_font";
                            m_label.Text = k.ToString();
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 1)
                        {
                            // The frequency string is shown exactly as stored, with no parsing or
                            // rounding.
                            m_label.ID = "TextBoxRow_" + k + "Col_" + l;
                            m_label.CssClass = "table_head_custom_font";
                            m_label.Text = Global.g_rf_frequency[k-1];
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 2)
                        {
                            // Selectable bandwidth codes: 0 and 1 show the 12.5-only and 25-only
                            // texts, 2 and 3 the user_12_5 and user_25 texts, 4 the 20-only text
                            // and 5 user_20. Any other code still adds the label to the cell, but
                            // with no text.
                            if (Global.g_selectable_bandwidth[k-1] == 0)
                            {
                                m_label.Text = Resources.globalres.b_12_5_only;
                            }
                            else if (Global.g_selectable_bandwidth[k-1] == 1)
                            {
                                m_label.Text = Resources.globalres.b_25_only;
                            }
                            else if (Global.g_selectable_bandwidth[k-1] == 2)
                            {
                                m_label.Text = Resources.globalres.user_12_5;
                            }
                            else if (Global.g_selectable_bandwidth[k-1] == 3)
                            {
                                m_label.Text = Resources.globalres.user_25;
                            }
                            else if (Global.g_selectable_bandwidth[k-1] == 4)
                            {
                                m_label.Text = Resources.globalres.b_20_only;
                            }
                            else if (Global.g_selectable_bandwidth[k-1] == 5)
                            {
                                m_label.Text = Resources.globalres.user_20;
                            }
                            m_label.ID = "TextBoxRow_" + k + "Col_" + l;
                            m_label.CssClass = "table_head_custom_font";
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 3)
                        {
                            // Power level codes 0 to 3 map to low only, high only, user low and
                            // user high. An unknown code produces an empty cell instead of an
                            // error.
                            if (Global.g_selectable_power_level[k-1] == 0)
                            {
                                m_label.Text = Resources.globalres.low_power_only;
                            }
                            else if (Global.g_selectable_power_level[k-1] == 1)
                            {
                                m_label.Text = Resources.globalres.high_power_only;
                            }
                            else if (Global.g_selectable_power_level[k-1] == 2)
                            {
                                m_label.Text = Resources.globalres.user_low;
                            }
                            else if (Global.g_selectable_power_level[k-1] == 3)
                            {
                                m_label.Text = Resources.globalres.user_high;
                            }
                            m_label.ID = "TextBoxRow_" + k + "Col_" + l;
                            m_label.CssClass = "table_head_custom_font";
                            m_cell.Controls.Add(m_label);
                        }
                        else if (l == 4)
                        {
                            // Compander flag: 1 shows on and 0 shows off. Any other value renders
                            // an empty label, because neither branch sets Text.
                            if (Global.g_companding_enable[k-1] == 1)
                            {
                                m_label.Text = Resources.globalres.on;
                            }
                            else if (Global.g_companding_enable[k-1] == 0)
                            {
                                m_label.Text = Resources.globalres.off;
                            }
                            m_label.ID = "TextBoxRow_" + k + "Col_" + l;
                            m_label.CssClass = "table_head_custom_font";
                            m_cell.Controls.Add(m_label);
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                // Each row, header included, is appended once its five cells are built, so the
                // table ends up with the header and one row per used frequency.
                m_table.Rows.Add(m_row);
            }
        }
        /// <summary>
        /// Lists, four per row, the names of channels that are switched on, not disabled and not in
        /// the scan list. Slots are visited from 0 to 15, so names appear in slot order.
        /// g_channel_on_off, g_disable_channel, g_scan_ch_on and g_channel_name must each hold at
        /// least 16 entries.
        /// </summary>
        private void GenerateAvailableScan()
        {
            int rowcount;
            int i = 0, j = 0;
            // Holds at most 16 names, since each slot adds at most one. Unused positions stay
            // null, and i ends as the number of names collected.
            string[] listChName = new string[16];
            for (int k = 0; k < 16; k++)
            {
                // check channel on
                if (Global.g_channel_on_off[k] == true)
                {
                    // A channel counts only if it is switched on and its disable flag is false;
                    // the scan flag then decides which of the two grids lists it.
                    if (Global.g_disable_channel[k] == false)
                    {
                        if (Global.g_scan_ch_on[k] == false)
                        {
                            listChName[i] = Global.g_channel_name[k];
                            ++i;
                        }
                    }
                }
            }
            // rowcount is i divided by four and rounded up, with a minimum of 1. Counts 0 to 4
            // give one row, 5 to 8 two, 9 to 12 three, and 13 to 16 four; for example, i = 6 gives
            // two rows.
            if (i < 5)
            {
                rowcount = 1;
            }
            else if (i > 4 && i < 9)
            {
                rowcount = 2;
            }
            else if (i > 8 && i < 13)
            {
                rowcount = 3;
            }
            else
            {
                rowcount = 4;
            }
            // Looked up by ID like the RF table. The AvailableScanChannelTable control must be in
            // the markup, or the first Rows.Add below throws.
            Table m_table = FindControlRecursive(this.Page, "AvailableScanChannelTable") as Table;
            // With no names, i is 0 and rowcount is 1. This branch therefore adds one row with a
            // single cell holding the literal text None, which does not come from the resources.
            if (i == 0)
            {
                TableRow m_row = new TableRow();
                for (int k = 0; k < rowcount; k++)
                {
                    m_row.CssClass = "table-channel-backgroud";
                    TableCell m_cell = new TableCell();
                    TextBox m_textbox = new TextBox();
                    Label m_label = new Label();
                    if (k == 0)
                    {
                        m_label.CssClass = "table_head_custom_font";
                        m_label.Text = "None";
                        m_cell.Controls.Add(m_label);
                    }
                    m_row.Cells.Add(m_cell);
                }
                m_table.Rows.Add(m_row);
            }
            else
            {
                // Each row takes four consecutive names starting at offset j, which grows by 4 per
                // row. If i is not a multiple of four, the last row reaches null slots of
                // listChName and those cells render with no text. For example, with i = 6 the
                // second row shows names 4 and 5 and two blank cells.
                for (int k = 0; k < rowcount; k++)
                {
                    TableRow m_row = new TableRow();
                    for (int l = 0; l < 4; l++)
                    {
                        TableCell m_cell = new TableCell();
                        Label m_label = new Label();
                        m_cell.CssClass = "detail_scan_cell_size";
                        m_label.CssClass = "table_head_custom_font";
                        // l + j stays below 16, because rowcount is at most 4 and j at most 12
                        // when read.
                        m_label.Text = listChName[l + j];
                        m_cell.Controls.Add(m_label);
                        m_row.Cells.Add(m_cell);
                    }
                    j += 4;
                    m_table.Rows.Add(m_row);
                }
            }
        }
        /// <summary>
        /// Same layout and row count as GenerateAvailableScan, but it keeps channels whose scan
        /// flag is set. Together the two grids divide every switched-on, non-disabled channel
        /// between in-scan and not-in-scan.
        /// </summary>
        private void GenerateScanList()
        {
            int rowcount;
            int i = 0, j = 0;
            string[] listChName = new string[16];
            for (int k = 0; k < 16; k++)
            {
                // check channel on
                if (Global.g_channel_on_off[k] == true)
                {
                    if (Global.g_disable_channel[k] == false)
                    {
                        // This test is the only filtering difference from the available list: it
                        // keeps channels with g_scan_ch_on set.
                        if (Global.g_scan_ch_on[k] == true)
                        {
                            listChName[i] = Global.g_channel_name[k];
                            ++i;
                        }
                    }
                }
            }
            // Same rounding as the available list. For instance, 9 names give three rows, the last
            // holding one name and three blank cells.
            if (i < 5)
            {
                rowcount = 1;
            }
            else if (i > 4 && i < 9)
            {
                rowcount = 2;
            }
            else if (i > 8 && i < 13)
            {
                rowcount = 3;
            }
            else
            {
                rowcount = 4;
            }
            // Found by ID in the same way; the ScanListTable control must exist in the markup.
            Table m_table = FindControlRecursive(this.Page, "ScanListTable") as Table;
            // Empty case: one row with one None cell. Here the label uses the font-blue class
            // instead of the header font class used by the available list.
            if (i == 0)
            {
                TableRow m_row = new TableRow();
                for (int k = 0; k < rowcount; k++)
                {
                    m_row.CssClass = "table-channel-backgroud";
                    TableCell m_cell = new TableCell();
                    TextBox m_textbox = new TextBox();
                    Label m_label = new Label();
                    if (k == 0)
                    {
                        m_label.CssClass = "font-blue";
                        m_label.Text = "None";
                        m_cell.Controls.Add(m_label);
                    }
                    m_row.Cells.Add(m_cell);
                }
                m_table.Rows.Add(m_row);
            }
            else
            {
                // Rows are filled four names at a time from listChName, with offset j taking the
                // values 0, 4, 8 and 12 across at most four rows.
                for (int k = 0; k < rowcount; k++)
                {
                    TableRow m_row = new TableRow();
                    for (int l = 0; l < 4; l++)
                    {
                        TableCell m_cell = new TableCell();
                        Label m_label = new Label();
                        m_cell.CssClass = "detail_scan_cell_size";
                        m_label.CssClass = "table_head_custom_font";
                        // With j at 4 and l at 3, this reads listChName[7], the eighth collected
                        // name.
                        m_label.Text = listChName[l + j];
                        m_cell.Controls.Add(m_label);
                        m_row.Cells.Add(m_cell);
                    }
                    j += 4;
                    m_table.Rows.Add(m_row);
                }
            }
        }
        /// <summary>
        /// Fills the escalate call labels, then builds the per-channel table in blocks of four
        /// channel slots. Each block has 19 rows: a header with channel numbers, one row per
        /// setting, then receive and transmit sections. The first block (slots 0 to 3) is always
        /// built. Each later block (slots 4 to 7, 8 to 11, 12 to 15) is built only when at least
        /// one of its four slots is switched on. Cells for a switched-off slot are added empty.
        /// </summary>
        private void GenerateChannelsTable()
        {
            // i counts switched-on slots while rxChannelIndexList is built. j is reused as a
            // frequency-table index, as a count of switched-off slots and as a displayed channel
            // number. k is the number of rows per block.
            int i = 0, j = 0, k = 0;
            // Slot index of each column position whose g_channel_on_off entry is true; every
            // column shows its own slot. Positions of switched-off slots keep their default of 0.
            UInt16[] rxChannelIndexList = new UInt16[16];
            // Add escalate call
            if (Global.g_escalate_call_channel == 0)
            {
                // Escalate channel 0 means escalation is off, so the timer and tone codes are not
                // read and both labels show N/A.
                escalate_call_channel.Text = Resources.globalres.off;
                escalate_call_timer.Text = "N/A";
                escalate_call_tone.Text = "N/A";
            }
            else
            {
                // A non-zero escalate channel is shown as the stored number itself. The timer and
                // tone codes are translated only in this branch.
                escalate_call_channel.Text = Global.g_escalate_call_channel.ToString();
                // Escalate timer codes 0 to 3 show 5, 10, 20 and 30. Any other code leaves the
                // timer label with its markup text.
                if (Global.g_escalate_call_timer == 0)
                {
                    escalate_call_timer.Text = "5";
                }
                else if (Global.g_escalate_call_timer == 1)
                {
                    escalate_call_timer.Text = "10";
                }
                else if (Global.g_escalate_call_timer == 2)
                {
                    escalate_call_timer.Text = "20";
                }
                else if (Global.g_escalate_call_timer == 3)
                {
                    escalate_call_timer.Text = "30";
                }
                // The escalate tone has no off code: code 0 shows call_tone_1 and code 5 shows
                // call_tone_6. That is one lower than the call tone setting in Page_Load, where 0
                // means off.
                if (Global.g_escalate_call_tone == 0)
                {
                    escalate_call_tone.Text = Resources.globalres.call_tone_1;
                }
                else if (Global.g_escalate_call_tone == 1)
                {
                    escalate_call_tone.Text = Resources.globalres.call_tone_2;
                }
                else if (Global.g_escalate_call_tone == 2)
                {
                    escalate_call_tone.Text = Resources.globalres.call_tone_3;
                }
                else if (Global.g_escalate_call_tone == 3)
                {
                    escalate_call_tone.Text = Resources.globalres.call_tone_4;
                }
                else if (Global.g_escalate_call_tone == 4)
                {
                    escalate_call_tone.Text = Resources.globalres.call_tone_5;
                }
                else if (Global.g_escalate_call_tone == 5)
                {
                    escalate_call_tone.Text = Resources.globalres.call_tone_6;
                }
            }
            // Found by ID like the other tables; the ChannelsTable control must be present, or
            // adding rows throws.
            Table m_table = FindControlRecursive(this.Page, "ChannelsTable") as Table;
            // Each switched-on slot x is read at position x, so a column keeps its own channel
            // when an earlier slot is switched off.
            for (int x = 0; x < 16; x++)
            {
                if (Global.g_channel_on_off[x] == true)
                {
                    rxChannelIndexList[x] = (ushort)x;
                    ++i;
                }
            }
            // Every block builds rows 0 to 18. Rows that apply to one model only are still created
            // and appended for other models, but with no cells.
            k = 19;

            // First block, slots 0 to 3. In each row, cell n = 0 holds the row title and cells 1
            // to 4 belong to slot n - 1. A slot's value appears only when its g_channel_on_off
            // entry is true; otherwise its cell is added empty.
            for (int l = 0; l < k; l++)
            {
                TableRow m_row = new TableRow();
                m_row.ID = "Row_" + l;
                // for display Channel num and name
                if (l == 0)
                {
                    // Header row: the title cell, then #1 to #4 for the slots that are switched
                    // on. In this block n itself is the 1-based channel number.
                    m_row.CssClass = "table-channel-backgroud";
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font font-blue";
                            m_label.Text = Resources.globalres.channel + "#";
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            // A switched-off slot still gets a cell, only without a label, so the
                            // later columns keep their positions.
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                m_label.CssClass = "table_head_custom_font font-blue";
                                m_label.Text = "#" + n;
                                m_cell.Controls.Add(m_label);
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 1)
                {
                    // Name row. Per-channel values are read through rxChannelIndexList at the
                    // column's slot position, n - 1, which holds slot n - 1 itself.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.name;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                // A disabled channel shows N/A instead of its name. The same
                                // disabled check guards every value row of the block except row 5,
                                // which shows the disable flag itself.
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = Global.g_channel_name[rxChannelIndexList[n - 1]];
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 2)
                {
                    // Row 2: whether the channel uses a user-customized voice prompt, shown as on
                    // for a stored 1 and as off for any other value.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.enable_user_customized_vp;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    if (Global.g_enable_user_customized_vp[rxChannelIndexList[n - 1]] == 1)
                                    {
                                        m_label.Text = Resources.globalres.on;
                                    }
                                    else
                                    {
                                        m_label.Text = Resources.globalres.off;
                                    }
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 3)
                {
                    // Row 3: the customized prompt text, shown only when the flag read in row 2 is
                    // 1; otherwise the cell shows N/A.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.user_customized_vp;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    if (Global.g_enable_user_customized_vp[rxChannelIndexList[n - 1]] == 1)
                                    {
                                        m_label.Text = Global.g_user_customized_vp_text[rxChannelIndexList[n - 1]];
                                    }
                                    else
                                    {
                                        m_label.Text = "N/A";
                                    }
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 4)
                {
                    // Row 4 is the counterpart of row 3. When a customized prompt is enabled, the
                    // predefined prompt shows N/A; otherwise its code is looked up in
                    // list_pre_defined_vp.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.pre_defined_vp;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {  
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    if (Global.g_enable_user_customized_vp[rxChannelIndexList[n - 1]] == 1)
                                    {
                                        m_label.Text = "N/A";
                                    }
                                    else
                                    {
                                        // The stored predefined prompt code must be 0 to 16. For
                                        // example, 9 shows the medical text, while 17 or more
                                        // throws IndexOutOfRangeException.
                                        m_label.Text = list_pre_defined_vp[Global.g_pre_defined_vp[rxChannelIndexList[n - 1]]];
                                    }
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 5)
                {
                    // Row 5 shows the disable flag itself: on for a disabled channel, off
                    // otherwise. Unlike the other value rows, it has no N/A case for disabled
                    // channels.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.disable_channel;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                m_label.CssClass = "table_head_custom_font";
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == true)
                                {
                                    m_label.Text = Resources.globalres.on;
                                }
                                else
                                {
                                    m_label.Text = Resources.globalres.off;
                                }
                                m_cell.Controls.Add(m_label);
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 6)
                {
                    // Row 6: busy-channel lockout, with the code looked up in list_busy_lock.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.busy_lock;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    // The lockout code must be 0, 1 or 2 to index list_busy_lock;
                                    // code 1 shows the carrier squelch text.
                                    m_label.Text = list_busy_lock[Global.g_busy_channel_lockout[rxChannelIndexList[n - 1]]];
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 7)
                {
                    // Row 7: LED colour, with the code looked up in list_led_color.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.led_color;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    // The colour code must be 0 to 7; for example, 5 shows the
                                    // aqua text.
                                    m_label.Text = list_led_color[Global.g_led_color[rxChannelIndexList[n - 1]]];
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 8)
                {
                    // Row 8: scramble setting, with the code looked up in list_scramble_code.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.scramble;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    // Scramble code 0 shows the off text, and codes 1 to 3 show
                                    // the numbered scramble names; 4 or more throws.
                                    m_label.Text = list_scramble_code[Global.g_scramble[rxChannelIndexList[n - 1]]];
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 9)
                {
                    // Rows 9 and 10 get cells only when the model name equals this exact string,
                    // compared case-sensitively. For any other model the row is appended with no
                    // cells.
                    if (Global.g_model_name == "CLR PLUS")
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.repeater;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n - 1] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // In row 9 the repeater flag is read through
                                        // rxChannelIndexList, the same way as the other setting
                                        // rows.
                                        if (Global.g_repeater_enable[rxChannelIndexList[n - 1]] == true)
                                        {
                                            m_label.Text = Resources.globalres.on;
                                        }
                                        else
                                        {
                                            m_label.Text = Resources.globalres.off;
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                }
                else if (l == 10)
                {
                    // Row 10: dynamic talkaround flag, with the same model check and disabled
                    // handling as the repeater row above.
                    if (Global.g_model_name == "CLR PLUS")
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.dynamic_talkaround_scan;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n - 1] == true)
                                {
                                    
                                    if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        if (Global.g_dynamic_talkaround[rxChannelIndexList[n - 1]] == true)
                                        {
                                            m_label.Text = Resources.globalres.on;
                                        }
                                        else
                                        {
                                            m_label.Text = Resources.globalres.off;
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                }
                else if (l == 11)
                {
                    // Row 11 is a section heading: only the title cell gets text, and the other
                    // four cells stay empty. The heading reads receive/transmit for one model name
                    // and receive for all others.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "detail_table_ch_head_custom_font";
                            if (Global.g_model_name == "CLR446")
                            {
                                m_label.Text = Resources.globalres.receive_transmit;
                            }
                            else
                            {
                                m_label.Text = Resources.globalres.receive;
                            }
                            m_cell.Controls.Add(m_label);
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 12)
                {
                    // Row 12: receive frequency. g_used_rx_channel_index holds a 1-based position
                    // in the RF table, and the text is that number, a dash, and the frequency at
                    // the number minus 1.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.frequency_mhz;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    j = Global.g_used_rx_channel_index[rxChannelIndexList[n - 1]];
                                    // For example, a stored index of 3 shows "3 - " followed by
                                    // g_rf_frequency[2]. The stored index must be at least 1,
                                    // since 0 would read index -1 and throw.
                                    m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 13)
                {
                    // Row 13: receive bandwidth codes 1, 2 and 3 show 12.5, 25 and 20. This coding
                    // differs from g_selectable_bandwidth in the RF table. Code 0 or any other
                    // value leaves the label without text.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.bandwidth_khz;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n - 1]] == 1)
                                    {
                                        m_label.Text = "12.5";
                                    }
                                    else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n - 1]] == 2)
                                    {
                                        m_label.Text = "25";
                                    }
                                    else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n - 1]] == 3)
                                    {
                                        m_label.Text = "20";
                                    }
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 14)
                {
                    // Row 14: receive PL/DPL code, shown through list_ch_pldpl_code.
                    for (int n = 0; n < 5; n++)
                    {
                        TableCell m_cell = new TableCell();
                        TextBox m_textbox = new TextBox();
                        Label m_label = new Label();
                        if (n == 0)
                        {
                            m_label.CssClass = "table_head_custom_font detail-title";
                            m_label.Text = Resources.globalres.pl_dpl_code;
                            m_cell.Controls.Add(m_label);
                        }
                        else
                        {
                            if (Global.g_channel_on_off[n - 1] == true)
                            {
                                if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    // The code must be 0 to 219. Custom codes such as 125 or 216
                                    // already show the configured value, because Page_Load wrote
                                    // those entries before this method ran.
                                    m_label.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[rxChannelIndexList[n - 1]]];
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    m_label.Text = "N/A";
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                        }
                        m_row.Cells.Add(m_cell);
                    }
                }
                else if (l == 15)
                {
                    // Rows 15 to 18 form the transmit section. Like rows 9 and 10, they get cells
                    // only for the matching model name. Row 15 is the heading, with text in the
                    // title cell only.
                    if (Global.g_model_name == "CLR PLUS")
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "detail_table_ch_head_custom_font";
                                m_label.Text = Resources.globalres.transmit;
                                m_cell.Controls.Add(m_label);
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                }
                else if (l == 16)
                {
                    // Row 16: transmit frequency, formatted like the receive frequency but taken
                    // from g_used_tx_channel_index. It is shown only when the repeater flag is
                    // set; otherwise the cell shows N/A.
                    if (Global.g_model_name == "CLR PLUS")
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.frequency_mhz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n - 1] == true)
                                {
                                    
                                    if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // This repeater check reads g_repeater_enable at slot
                                        // position n - 1 directly, whereas row 9 reads it through
                                        // rxChannelIndexList.
                                        if (Global.g_repeater_enable[n - 1] == true)
                                        {
                                            j = Global.g_used_tx_channel_index[rxChannelIndexList[n - 1]];
                                            m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                        }
                                        else
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                }
                else if (l == 17)
                {
                    // Row 17: transmit bandwidth, with the same 1, 2, 3 coding as the receive
                    // bandwidth, shown only when the repeater flag is set.
                    if (Global.g_model_name == "CLR PLUS")
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.bandwidth_khz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n - 1] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // With the repeater flag off, the cell shows N/A. With it
                                        // on, an unknown bandwidth code leaves the cell blank.
                                        if (Global.g_repeater_enable[n - 1] == true)
                                        {
                                            if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n - 1]] == 1)
                                            {
                                                m_label.Text = "12.5";
                                            }
                                            else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n - 1]] == 2)
                                            {
                                                m_label.Text = "25";
                                            }
                                            else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n - 1]] == 3)
                                            {
                                                m_label.Text = "20";
                                            }
                                        }
                                        else
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                }
                else if (l == 18)
                {
                    // Row 18: transmit PL/DPL code, looked up in the same table as the receive
                    // code and subject to the same repeater check.
                    if (Global.g_model_name == "CLR PLUS")
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.pl_dpl_code;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n - 1] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n - 1]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // The transmit code comes from g_tx_sub_tone_set and must
                                        // also be 0 to 219.
                                        if (Global.g_repeater_enable[n - 1] == true)
                                        {
                                            m_label.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[rxChannelIndexList[n - 1]]];
                                        }
                                        else
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                }
                // Every row of the block is appended, including model-gated rows left without
                // cells.
                m_table.Rows.Add(m_row);
            }

            // Second block, slots 4 to 7. j counts how many of them are switched off. The block is
            // skipped only when all four are off, that is when j reaches 4.
            j = 0;
            for (int m = 0; m < 4; m++)
            {
                if (Global.g_channel_on_off[m + 4] == false)
                {
                    j = j + 1;
                }
            }
            // This block repeats the 19-row layout of the first block with a slot offset of 4:
            // cell n shows slot n + 3.
            if (j != 4)
            {
                for (int l = 0; l < k; l++)
                {
                    TableRow m_row = new TableRow();
                    m_row.ID = "Row_" + l;
                    // for display Channel num and name
                    if (l == 0)
                    {
                        m_row.CssClass = "table-channel-backgroud";
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font font-blue";
                                m_label.Text = Resources.globalres.channel + "#";
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                // Cell n belongs to slot n + 3 and is labelled only if that slot
                                // is switched on.
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    m_label.CssClass = "table_head_custom_font font-blue";
                                    // The header number n + 4 is the 1-based channel number of
                                    // slot n + 3, so n = 1 shows #5. Reusing j here does not
                                    // affect the block test above, which has already been
                                    // evaluated.
                                    j = n + 4;
                                    m_label.Text = "#" + j.ToString();
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 1)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.name;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    
                                    // Setting values for this block come from positions 4 to 7 of
                                    // rxChannelIndexList; for n = 2 that is rxChannelIndexList[5].
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = Global.g_channel_name[rxChannelIndexList[n + 3]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 2)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.enable_user_customized_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Customized-prompt flag for slots 4 to 7, coded as in the
                                        // first block: 1 is on, anything else off.
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 3]] == 1)
                                        {
                                            m_label.Text = Resources.globalres.on;
                                        }
                                        else
                                        {
                                            m_label.Text = Resources.globalres.off;
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 3)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.user_customized_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // The customized prompt text appears only when the flag is
                                        // 1; otherwise, and for disabled channels, the cell shows
                                        // N/A.
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 3]] == 1)
                                        {
                                            m_label.Text = Global.g_user_customized_vp_text[rxChannelIndexList[n + 3]];
                                        }
                                        else
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 4)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.pre_defined_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Predefined prompt for slots 4 to 7. It shows N/A when
                                        // the custom prompt is enabled, and otherwise needs a code
                                        // from 0 to 16.
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 3]] == 1)
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        else
                                        {
                                            m_label.Text = list_pre_defined_vp[Global.g_pre_defined_vp[rxChannelIndexList[n + 3]]];
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 5)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.disable_channel;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    // Disable flag for slots 4 to 7. As in the first block, it
                                    // shows on or off even for a disabled channel.
                                    if (Global.g_disable_channel [rxChannelIndexList [n + 3]] == true)
                                    {
                                        m_label.Text = Resources.globalres.on;
                                    }
                                    else
                                    {
                                        m_label.Text = Resources.globalres.off;
                                    }
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 6)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.busy_lock;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // The busy lockout code for this block must also be 0 to 2
                                        // to index list_busy_lock.
                                        m_label.Text = list_busy_lock[Global.g_busy_channel_lockout[rxChannelIndexList[n + 3]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 7)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.led_color;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // LED colour for slots 4 to 7; the code indexes the
                                        // eight-entry list_led_color.
                                        m_label.Text = list_led_color[Global.g_led_color[rxChannelIndexList[n + 3]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 8)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.scramble;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Scramble setting for slots 4 to 7, looked up in the
                                        // four-entry list_scramble_code.
                                        m_label.Text = list_scramble_code[Global.g_scramble[rxChannelIndexList[n + 3]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 9)
                    {
                        // The repeater row for this block is gated by the same model-name
                        // comparison as in the first block.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.repeater;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 3] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            if (Global.g_repeater_enable[rxChannelIndexList[n + 3]] == true)
                                            {
                                                m_label.Text = Resources.globalres.on;
                                            }
                                            else
                                            {
                                                m_label.Text = Resources.globalres.off;
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 10)
                    {
                        // Dynamic talkaround for slots 4 to 7; it gets cells only for the matching
                        // model.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.dynamic_talkaround_scan;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 3] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            if (Global.g_dynamic_talkaround[rxChannelIndexList[n + 3]] == true)
                                            {
                                                m_label.Text = Resources.globalres.on;
                                            }
                                            else
                                            {
                                                m_label.Text = Resources.globalres.off;
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 11)
                    {
                        // Receive section heading for this block, chosen by model name in the same
                        // way as before.
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "detail_table_ch_head_custom_font";
                                if (Global.g_model_name == "CLR446")
                                {
                                    m_label.Text = Resources.globalres.receive_transmit;
                                }
                                else
                                {
                                    m_label.Text = Resources.globalres.receive;
                                }
                                m_cell.Controls.Add(m_label);
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 12)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.frequency_mhz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive frequency for slots 4 to 7. For instance, a
                                        // stored index of 12 shows "12 - " followed by
                                        // g_rf_frequency[11].
                                        j = Global.g_used_rx_channel_index[rxChannelIndexList[n + 3]];
                                        m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 13)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.bandwidth_khz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive bandwidth for this block, with 1, 2 and 3
                                        // showing 12.5, 25 and 20.
                                        if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 3]] == 1)
                                        {
                                            m_label.Text = "12.5";
                                        }
                                        else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 3]] == 2)
                                        {
                                            m_label.Text = "25";
                                        }
                                        else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 3]] == 3)
                                        {
                                            m_label.Text = "20";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 14)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.pl_dpl_code;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 3] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive PL/DPL code for slots 4 to 7; code 0 shows the
                                        // no-code text.
                                        m_label.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[rxChannelIndexList[n + 3]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 15)
                    {
                        // Transmit heading row for this block; it gets cells only for the matching
                        // model.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "detail_table_ch_head_custom_font";
                                    m_label.Text = Resources.globalres.transmit;
                                    m_cell.Controls.Add(m_label);
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 16)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.frequency_mhz;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 3] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // The repeater check here reads g_repeater_enable at
                                            // slot position n + 3, that is elements 4 to 7,
                                            // directly.
                                            if (Global.g_repeater_enable[n + 3] == true)
                                            {
                                                j = Global.g_used_tx_channel_index[rxChannelIndexList[n + 3]];
                                                m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 17)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.bandwidth_khz;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 3] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // Transmit bandwidth for slots 4 to 7, shown only when
                                            // that repeater flag is set.
                                            if (Global.g_repeater_enable[n + 3] == true)
                                            {
                                                if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 3]] == 1)
                                                {
                                                    m_label.Text = "12.5";
                                                }
                                                else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 3]] == 2)
                                                {
                                                    m_label.Text = "25";
                                                }
                                                else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 3]] == 3)
                                                {
                                                    m_label.Text = "20";
                                                }
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 18)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.pl_dpl_code;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 3] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 3]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // Transmit PL/DPL code for this block; it shows N/A
                                            // when the repeater flag is off.
                                            if (Global.g_repeater_enable[n + 3] == true)
                                            {
                                                m_label.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[rxChannelIndexList[n + 3]]];
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    // The finished row goes into the same ChannelsTable, after the 19 rows of the
                    // first block.
                    m_table.Rows.Add(m_row);
                }
            }
            // Third block, slots 8 to 11. j is reset and counts the switched-off slots among them.
            j = 0;
            for (int m = 0; m < 4; m++)
            {
                if (Global.g_channel_on_off[m + 8] == false)
                {
                    j = j + 1;
                }
            }
            // Skipped only when all four of slots 8 to 11 are off; a single enabled slot, such as
            // slot 10, builds all 19 rows.
            if (j != 4)
            {
                for (int l = 0; l < k; l++)
                {
                    TableRow m_row = new TableRow();
                    m_row.ID = "Row_" + l;
                    // for display Channel num and name
                    if (l == 0)
                    {
                        m_row.CssClass = "table-channel-backgroud";
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font font-blue";
                                m_label.Text = Resources.globalres.channel + "#";
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                // In this block, cell n belongs to slot n + 7.
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    m_label.CssClass = "table_head_custom_font font-blue";
                                    // The header number is n + 8, so n = 4 shows #12, the 1-based
                                    // number of slot 11.
                                    j = n + 8;
                                    m_label.Text = "#" + j.ToString();
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 1)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.name;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    // Names for this block come from positions 8 to 11 of
                                    // rxChannelIndexList. For n = 1 that is rxChannelIndexList[8].
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = Global.g_channel_name[rxChannelIndexList[n + 7]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 2)
                    {
                        // Row 2 for slots 8 to 11: the label ends up showing on when the
                        // customized-prompt flag is 1 and off for any other value.
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.enable_user_customized_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = Global.g_channel_name[rxChannelIndexList[n + 7]];
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 7]] == 1)
                                        {
                                            m_label.Text = Resources.globalres.on;
                                        }
                                        else
                                        {
                                            m_label.Text = Resources.globalres.off;
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 3)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.user_customized_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // The customized prompt text for slots 8 to 11 is read
                                        // from g_user_customized_vp_text at the same list
                                        // position.
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 7]] == 1)
                                        {
                                            m_label.Text = Global.g_user_customized_vp_text[rxChannelIndexList[n + 7]];
                                        }
                                        else
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 4)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.pre_defined_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 7]] == 1)
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        else
                                        {
                                            // Predefined prompt for slots 8 to 11; the stored code
                                            // must lie between 0 and 16.
                                            m_label.Text = list_pre_defined_vp[Global.g_pre_defined_vp[rxChannelIndexList[n + 7]]];
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 5)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.disable_channel;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    // Disable flag for this block, shown as on or off with no
                                    // disabled N/A case.
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == true)
                                    {
                                        m_label.Text = Resources.globalres.on;
                                    }
                                    else
                                    {
                                        m_label.Text = Resources.globalres.off;
                                    }
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 6)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.busy_lock;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Busy lockout for slots 8 to 11, indexed into
                                        // list_busy_lock.
                                        m_label.Text = list_busy_lock[Global.g_busy_channel_lockout[rxChannelIndexList[n + 7]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 7)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.led_color;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // LED colour for this block, indexed into list_led_color
                                        // by a code from 0 to 7.
                                        m_label.Text = list_led_color[Global.g_led_color[rxChannelIndexList[n + 7]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 8)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.scramble;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Scramble setting for slots 8 to 11.
                                        m_label.Text = list_scramble_code[Global.g_scramble[rxChannelIndexList[n + 7]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 9)
                    {
                        // The model-gated repeater row for the third block.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.repeater;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 7] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            if (Global.g_repeater_enable[rxChannelIndexList[n + 7]] == true)
                                            {
                                                m_label.Text = Resources.globalres.on;
                                            }
                                            else
                                            {
                                                m_label.Text = Resources.globalres.off;
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 10)
                    {
                        // The model-gated dynamic talkaround row for the third block.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.dynamic_talkaround_scan;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 7] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            if (Global.g_dynamic_talkaround[rxChannelIndexList[n + 7]] == true)
                                            {
                                                m_label.Text = Resources.globalres.on;
                                            }
                                            else
                                            {
                                                m_label.Text = Resources.globalres.off;
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 11)
                    {
                        // Receive heading for the third block.
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "detail_table_ch_head_custom_font";
                                if (Global.g_model_name == "CLR446")
                                {
                                    m_label.Text = Resources.globalres.receive_transmit;
                                }
                                else
                                {
                                    m_label.Text = Resources.globalres.receive;
                                }
                                m_cell.Controls.Add(m_label);
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 12)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.frequency_mhz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive frequency for slots 8 to 11, with the same
                                        // 1-based index into g_rf_frequency.
                                        j = Global.g_used_rx_channel_index[rxChannelIndexList[n + 7]];
                                        m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 13)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.bandwidth_khz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive bandwidth for this block; an unknown code leaves
                                        // the cell blank.
                                        if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 7]] == 1)
                                        {
                                            m_label.Text = "12.5";
                                        }
                                        else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 7]] == 2)
                                        {
                                            m_label.Text = "25";
                                        }
                                        else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 7]] == 3)
                                        {
                                            m_label.Text = "20";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 14)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.pl_dpl_code;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 7] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive PL/DPL code for slots 8 to 11, read from
                                        // g_rx_sub_tone_set.
                                        m_label.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[rxChannelIndexList[n + 7]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 15)
                    {
                        // Transmit heading for the third block; it gets cells only for the
                        // matching model.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "detail_table_ch_head_custom_font";
                                    m_label.Text = Resources.globalres.transmit;
                                    m_cell.Controls.Add(m_label);
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 16)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.frequency_mhz;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 7] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // This repeater check reads g_repeater_enable at
                                            // positions 8 to 11 by slot.
                                            if (Global.g_repeater_enable[n + 7] == true)
                                            {
                                                j = Global.g_used_tx_channel_index[rxChannelIndexList[n + 7]];
                                                m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 17)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.bandwidth_khz;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 7] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            if (Global.g_repeater_enable[n + 7] == true)
                                            {
                                                // Transmit bandwidth for slots 8 to 11 when the
                                                // repeater flag is set.
                                                if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 7]] == 1)
                                                {
                                                    m_label.Text = "12.5";
                                                }
                                                else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 7]] == 2)
                                                {
                                                    m_label.Text = "25";
                                                }
                                                else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 7]] == 3)
                                                {
                                                    m_label.Text = "20";
                                                }
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 18)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.pl_dpl_code;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 7] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 7]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // Transmit PL/DPL code for this block, through
                                            // list_ch_pldpl_code.
                                            if (Global.g_repeater_enable[n + 7] == true)
                                            {
                                                m_label.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[rxChannelIndexList[n + 7]]];
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    // The row is appended after those of the earlier blocks.
                    m_table.Rows.Add(m_row);
                }
            }
            // Fourth block, slots 12 to 15. j is reset again and counts how many of them are
            // switched off.
            j = 0;
            for (int m = 0; m < 4; m++)
            {
                if (Global.g_channel_on_off[m + 12] == false)
                {
                    j = j + 1;
                }
            }
            // This block is built whenever any of slots 12 to 15 is on, regardless of the blocks
            // before it.
            if (j != 4)
            {
                for (int l = 0; l < k; l++)
                {
                    TableRow m_row = new TableRow();
                    m_row.ID = "Row_" + l;
                    // for display Channel num and name
                    if (l == 0)
                    {
                        m_row.CssClass = "table-channel-backgroud";
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font font-blue";
                                m_label.Text = Resources.globalres.channel + "#";
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                // In the last block, cell n belongs to slot n + 11, so n = 4
                                // reaches slot 15, the last of the 16.
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    m_label.CssClass = "table_head_custom_font font-blue";
                                    // The header number is n + 12, so n = 1 shows #13 and n = 4
                                    // shows #16.
                                    j = n + 12;
                                    m_label.Text = "#" + j.ToString();
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 1)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.name;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    // Names for this block come from positions 12 to 15 of
                                    // rxChannelIndexList, the last four positions of the
                                    // 16-element array.
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = Global.g_channel_name[rxChannelIndexList[n + 11]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 2)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.enable_user_customized_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Customized-prompt flag for slots 12 to 15: on for 1 and
                                        // off otherwise.
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 11]] == 1)
                                        {
                                            m_label.Text = Resources.globalres.on;
                                        }
                                        else
                                        {
                                            m_label.Text = Resources.globalres.off;
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 3)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.user_customized_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // The customized prompt text for this block is shown when
                                        // the flag is 1.
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 11]] == 1)
                                        {
                                            m_label.Text = Global.g_user_customized_vp_text[rxChannelIndexList[n + 11]];
                                        }
                                        else
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 4)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.pre_defined_vp;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Predefined prompt for slots 12 to 15; the stored code
                                        // must be between 0 and 16.
                                        if (Global.g_enable_user_customized_vp[rxChannelIndexList[n + 11]] == 1)
                                        {
                                            m_label.Text = "N/A";
                                        }
                                        else
                                        {
                                            m_label.Text = list_pre_defined_vp[Global.g_pre_defined_vp[rxChannelIndexList[n + 11]]];
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 5)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.disable_channel;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    m_label.CssClass = "table_head_custom_font";
                                    // Disable flag for the last block, shown even for disabled
                                    // channels.
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == true)
                                    {
                                        m_label.Text = Resources.globalres.on;
                                    }
                                    else
                                    {
                                        m_label.Text = Resources.globalres.off;
                                    }
                                    m_cell.Controls.Add(m_label);
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 6)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.busy_lock;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Busy lockout for slots 12 to 15, with codes 0 to 2.
                                        m_label.Text = list_busy_lock[Global.g_busy_channel_lockout[rxChannelIndexList[n + 11]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 7)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.led_color;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // LED colour for slots 12 to 15, with codes 0 to 7.
                                        m_label.Text = list_led_color[Global.g_led_color[rxChannelIndexList[n + 11]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 8)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.scramble;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Scramble setting for slots 12 to 15, with codes 0 to 3.
                                        m_label.Text = list_scramble_code[Global.g_scramble[rxChannelIndexList[n + 11]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 9)
                    {
                        // Model-gated repeater row for the last block.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.repeater;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 11] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            if (Global.g_repeater_enable[rxChannelIndexList[n + 11]] == true)
                                            {
                                                m_label.Text = Resources.globalres.on;
                                            }
                                            else
                                            {
                                                m_label.Text = Resources.globalres.off;
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 10)
                    {
                        // Model-gated dynamic talkaround row for the last block.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.dynamic_talkaround_scan;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 11] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            if (Global.g_dynamic_talkaround[rxChannelIndexList[n + 11]] == true)
                                            {
                                                m_label.Text = Resources.globalres.on;
                                            }
                                            else
                                            {
                                                m_label.Text = Resources.globalres.off;
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 11)
                    {
                        // Receive heading for the last block.
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "detail_table_ch_head_custom_font";
                                if (Global.g_model_name == "CLR446")
                                {
                                    m_label.Text = Resources.globalres.receive_transmit;
                                }
                                else
                                {
                                    m_label.Text = Resources.globalres.receive;
                                }
                                m_cell.Controls.Add(m_label);
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 12)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.frequency_mhz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive frequency for slots 12 to 15. A stored index of
                                        // 1 shows "1 - " followed by g_rf_frequency[0].
                                        j = Global.g_used_rx_channel_index[rxChannelIndexList[n + 11]];
                                        m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 13)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.bandwidth_khz;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive bandwidth for the last block, coded 1, 2, 3 for
                                        // 12.5, 25 and 20.
                                        if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 11]] == 1)
                                        {
                                            m_label.Text = "12.5";
                                        }
                                        else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 11]] == 2)
                                        {
                                            m_label.Text = "25";
                                        }
                                        else if (Global.g_rx_switchable_channel_bandwidth[rxChannelIndexList[n + 11]] == 3)
                                        {
                                            m_label.Text = "20";
                                        }
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 14)
                    {
                        for (int n = 0; n < 5; n++)
                        {
                            TableCell m_cell = new TableCell();
                            TextBox m_textbox = new TextBox();
                            Label m_label = new Label();
                            if (n == 0)
                            {
                                m_label.CssClass = "table_head_custom_font detail-title";
                                m_label.Text = Resources.globalres.pl_dpl_code;
                                m_cell.Controls.Add(m_label);
                            }
                            else
                            {
                                if (Global.g_channel_on_off[n + 11] == true)
                                {
                                    if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        // Receive PL/DPL code for slots 12 to 15.
                                        m_label.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[rxChannelIndexList[n + 11]]];
                                        m_cell.Controls.Add(m_label);
                                    }
                                    else
                                    {
                                        m_label.CssClass = "table_head_custom_font";
                                        m_label.Text = "N/A";
                                        m_cell.Controls.Add(m_label);
                                    }
                                }
                            }
                            m_row.Cells.Add(m_cell);
                        }
                    }
                    else if (l == 15)
                    {
                        // Transmit heading for the last block; it gets cells only for the matching
                        // model.
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "detail_table_ch_head_custom_font";
                                    m_label.Text = Resources.globalres.transmit;
                                    m_cell.Controls.Add(m_label);
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 16)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font  detail-title";
                                    m_label.Text = Resources.globalres.frequency_mhz;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 11] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // The repeater check for slots 12 to 15 reads
                                            // g_repeater_enable at positions 12 to 15 directly.
                                            if (Global.g_repeater_enable[n + 11] == true)
                                            {
                                                j = Global.g_used_tx_channel_index[rxChannelIndexList[n + 11]];
                                                m_label.Text = j.ToString() + " - " + Global.g_rf_frequency[j - 1];
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 17)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.bandwidth_khz;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 11] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // Transmit bandwidth for the last block, shown when
                                            // the repeater flag is set.
                                            if (Global.g_repeater_enable[n + 11] == true)
                                            {
                                                if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 11]] == 1)
                                                {
                                                    m_label.Text = "12.5";
                                                }
                                                else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 11]] == 2)
                                                {
                                                    m_label.Text = "25";
                                                }
                                                else if (Global.g_tx_switchable_channel_bandwidth[rxChannelIndexList[n + 11]] == 3)
                                                {
                                                    m_label.Text = "20";
                                                }
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    else if (l == 18)
                    {
                        if (Global.g_model_name == "CLR PLUS")
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                TableCell m_cell = new TableCell();
                                TextBox m_textbox = new TextBox();
                                Label m_label = new Label();
                                if (n == 0)
                                {
                                    m_label.CssClass = "table_head_custom_font detail-title";
                                    m_label.Text = Resources.globalres.pl_dpl_code;
                                    m_cell.Controls.Add(m_label);
                                }
                                else
                                {
                                    if (Global.g_channel_on_off[n + 11] == true)
                                    {
                                        if (Global.g_disable_channel[rxChannelIndexList[n + 11]] == false)
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            // Transmit PL/DPL code for slots 12 to 15.
                                            if (Global.g_repeater_enable[n + 11] == true)
                                            {
                                                m_label.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[rxChannelIndexList[n + 11]]];
                                            }
                                            else
                                            {
                                                m_label.Text = "N/A";
                                            }
                                            m_cell.Controls.Add(m_label);
                                        }
                                        else
                                        {
                                            m_label.CssClass = "table_head_custom_font";
                                            m_label.Text = "N/A";
                                            m_cell.Controls.Add(m_label);
                                        }
                                    }
                                }
                                m_row.Cells.Add(m_cell);
                            }
                        }
                    }
                    // The last block's rows end the channel table; a 16-slot configuration with
                    // all four blocks gives 76 rows.
                    m_table.Rows.Add(m_row);
                }
            }
        }
        /// <summary>
        /// Depth-first search of the control tree from rootControl. It returns the first control in
        /// pre-order whose ID equals controlID, or null when none matches. IDs are compared as
        /// plain strings across naming containers. If several controls share an ID, the first one
        /// reached wins.
        /// </summary>
        private Control FindControlRecursive(Control rootControl, string controlID)
        {
            // The root is checked before its children, so a call with the page returns the page
            // itself if its own ID matches.
            if (rootControl.ID == controlID) return rootControl;
            // Children are searched in collection order, each subtree fully before the next child.
            foreach (Control controlToSearch in rootControl.Controls)
            {
                Control controlToReturn =
                    FindControlRecursive(controlToSearch, controlID);
                // A null result from a subtree means no match there, so the search moves on to the
                // next child instead of returning.
                if (controlToReturn != null)
                {
                    return controlToReturn;
                }
            }
            // Reached only when neither the root nor any of its descendants has a matching ID.
            return null;
        }
    }
}
