// Application state shared by every page: the settings and channels of the radio or profile
// being edited, the write buffers sent to the radio and the profile lists, as static fields.
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web;

namespace BelsaLor
{
    /// <summary>
    /// Every field is static, so one copy serves all requests and sessions in the application
    /// domain: a value set while handling one request is what the next request reads, until the
    /// application restarts.
    /// </summary>
    public class Global : HttpApplication
    {
        public static bool g_register;
        /// <summary>
        /// Starts as an empty array rather than null, so its Length is 0 before any port search
        /// fills it.
        /// </summary>
        public static string[] g_search_comport = new string[0];
        public static string g_base_language = "en-US";
        /// <summary>
        /// Defaults to CLR PLUS, the model whose reference image gets the model bit in the static
        /// constructor below.
        /// </summary>
        public static string g_model_name = "CLR PLUS", g_serial_number = "", g_firmware_version = "", g_codeplug_version = "";
        public static string g_regional_code = "", g_frequency_range = "", g_maximum_channel = "";
        public static string g_codeplug_password = "", g_confirm_password = "";
        public static string g_contacts = "", g_notes = "", g_dealer_information = "";
        public static bool g_help_pane, g_click_profile_list, g_click_read_radio, g_need_orderable;
        public static string g_voice_selection = "";

        // Radio-wide settings
        public static int g_accessory_microphone_gain_value, g_accessory_vox_level_value, g_auto_power_off_value, g_call_tone_value,
            g_channel_announcement_offset_value, g_codeplug_reset_delay, g_internal_microphone_gain_value, g_language_value,
            g_led_pattern_value, g_menu_item_1_value, g_menu_item_2_value, g_menu_item_3_value, g_menu_item_4_value,
            g_pl_reverse_burst_type_value, g_power_down_audio_value, g_power_up_audio_value, g_transmit_timeout_timer_value,
            g_vox_level_value, g_mute_headset_volume_value;
        public static bool g_low_battery_alert_tone_value;
        public static string g_accessory_sidetone_value = "off", g_battery_save_value = "off", g_enable_restore_factory_default = "off",
            g_keypad_tone_value = "off", g_roger_beep_tone_value = "off", g_talk_permit_tone_value = "off";
        /// <summary>
        /// PL codes 124-129 hold decimal text with one fractional digit, starting at 0.0, unlike
        /// the octal DPL codes that follow.
        /// </summary>
        public static string g_pl_code_124_value = "0.0", g_pl_code_125_value = "0.0", g_pl_code_126_value = "0.0", g_pl_code_127_value = "0.0",
            g_pl_code_128_value = "0.0", g_pl_code_129_value = "0.0";
        // DPL codes 214-219 in octal, as Radio.Sections reads and writes them.
        public static string g_pl_code_214_value = "0", g_pl_code_215_value = "0",
            g_pl_code_216_value = "0", g_pl_code_217_value = "0", g_pl_code_218_value = "0", g_pl_code_219_value = "0";
        public static int g_escalate_call_channel, g_escalate_call_timer, g_escalate_call_tone, g_used_frequency_number;
        public static string g_escalate_call_channel_name = "";
        /// <summary>
        /// Three entries each, indexed 0 to 2, all starting at zero.
        /// </summary>
        public static int[] g_priority_scan_channel = new int[3], g_used_scan_list_number = new int[3], g_scan_list_part_1 = new int[3], g_scan_list_part_2 = new int[3];

        // Channels, 16 slots
        public static string[] g_channel_name = Enumerable.Repeat("", 16).ToArray(), g_user_customized_vp_text = Enumerable.Repeat("", 16).ToArray(), g_import_voice_file_name = Enumerable.Repeat("", 16).ToArray();
        /// <summary>
        /// Per-channel flags, 16 entries each in the same slot order as g_channel_name, all false
        /// at start.
        /// </summary>
        public static bool[] g_channel_on_off = new bool[16], g_disable_channel = new bool[16], g_dynamic_talkaround = new bool[16],
            g_receive_only = new bool[16], g_repeater_enable = new bool[16], g_repeater_power_level = new bool[16],
            g_talkaround_power_level = new bool[16], g_scan_ch_on = new bool[16], g_using_import_voice_file = new bool[16],
            g_remove_import_voice_file = new bool[16];
        /// <summary>
        /// Per-channel integer settings, 16 entries each in the same slot order as the flags above,
        /// all starting at zero.
        /// </summary>
        public static int[] g_busy_channel_lockout = new int[16], g_enable_user_customized_vp = new int[16], g_led_color = new int[16],
            g_pre_defined_vp = new int[16], g_rx_sub_tone_set = new int[16], g_tx_sub_tone_set = new int[16],
            g_rx_switchable_channel_bandwidth = new int[16], g_tx_switchable_channel_bandwidth = new int[16], g_scramble = new int[16],
            g_scan_list = new int[16], g_used_rx_channel_index = new int[16], g_used_tx_channel_index = new int[16],
            g_import_voice_file_data_length = new int[16];

        // RF frequency table, 99 entries, unused ones in the form Radio.Sections reads from a blank image
        public static string[] g_rf_frequency = Enumerable.Repeat("0.000000", 99).ToArray();
        /// <summary>
        /// 99 entries each, in step with g_rf_frequency, so index n of these arrays and of
        /// g_rf_frequency describes the same frequency entry.
        /// </summary>
        public static bool[] g_entire_frequency_table_on = new bool[99];
        public static int[] g_companding_enable = new int[99], g_selectable_bandwidth = new int[99], g_selectable_power_level = new int[99];

        // Imported voice prompts, one hex string per byte
        public static string[] g_import_voice_file_data_1 = new string[65280], g_import_voice_file_data_2 = new string[65280],
            g_import_voice_file_data_3 = new string[65280], g_import_voice_file_data_4 = new string[65280],
            g_import_voice_file_data_5 = new string[65280], g_import_voice_file_data_6 = new string[65280],
            g_import_voice_file_data_7 = new string[65280], g_import_voice_file_data_8 = new string[65280],
            g_import_voice_file_data_9 = new string[65280], g_import_voice_file_data_10 = new string[65280],
            g_import_voice_file_data_11 = new string[65280], g_import_voice_file_data_12 = new string[65280],
            g_import_voice_file_data_13 = new string[65280], g_import_voice_file_data_14 = new string[65280],
            g_import_voice_file_data_15 = new string[65280], g_import_voice_file_data_16 = new string[65280];
        /// <summary>
        /// One name per imported prompt data array above, numbered 1 to 16 like them, all starting
        /// empty.
        /// </summary>
        public static string g_import_voice_file_data_name_1 = "", g_import_voice_file_data_name_2 = "", g_import_voice_file_data_name_3 = "",
            g_import_voice_file_data_name_4 = "", g_import_voice_file_data_name_5 = "", g_import_voice_file_data_name_6 = "",
            g_import_voice_file_data_name_7 = "", g_import_voice_file_data_name_8 = "", g_import_voice_file_data_name_9 = "",
            g_import_voice_file_data_name_10 = "", g_import_voice_file_data_name_11 = "", g_import_voice_file_data_name_12 = "",
            g_import_voice_file_data_name_13 = "", g_import_voice_file_data_name_14 = "", g_import_voice_file_data_name_15 = "",
            g_import_voice_file_data_name_16 = "";
        /// <summary>
        /// 65280 is 0xFF00, the largest audio length a voice prompt holds, so this buffer and each
        /// of the 16 hex-string arrays can take one full prompt.
        /// </summary>
        public static byte[] g_import_voice_file_data_real = new byte[65280];

        // Whole radio image as saved in a profile file, and the model reference images a new profile starts from
        public static byte[] g_radio_data = new byte[0x102030];
        // The reference images are blank but for the model: Check_Model_Definition reads bit 0 of byte 6 of the
        // model definition at 304, set for CLR PLUS.
        public static byte[] g_clr_ref = new byte[0x2030], g_clr_plus_ref = new byte[0x2030];
        /// <summary>
        /// Field initializers run before the static constructor, so g_clr_plus_ref is already
        /// allocated here. Offset 304 is radio address 256 moved by the 48-byte image offset that
        /// Send_WriteEepromForSection uses, so 304 + 6 sets bit 0 of byte 6 of the model
        /// definition. g_clr_ref stays all zero, with the bit clear.
        /// </summary>
        static Global() { g_clr_plus_ref[304 + 6] = 0x01; }

        // Write buffers
        public static byte[] write_radio_model_definition = new byte[32], write_radio_wide_setting_parameter_data_1 = new byte[32],
            write_radio_wide_setting_parameter_data_2 = new byte[32], write_radio_wide_setting_parameter_data_3 = new byte[32],
            write_radio_wide_setting_parameter_data_4 = new byte[32], write_channel_information_eeprom_data = new byte[16],
            write_rf_frequency_parameter_eeprom_data = new byte[870], write_user_vp_eeprom_data = new byte[288];
        /// <summary>
        /// One row per channel slot; Send_WriteEepromFor2Arrange sends one row, for example row 3
        /// sends the 32 bytes [3,0] to [3,31] of write_channel_eeprom_data.
        /// </summary>
        public static byte[,] write_channel_eeprom_data = new byte[16, 32], write_import_voice_data_name_and_length = new byte[16, 256];

        // Profiles and read-radio records
        public static string[] g_profile_data_id = new string[0], g_profile_data_name = new string[0], g_profile_data_model = new string[0],
            g_profile_data_address = new string[0], g_read_radio_profile_name = new string[0];
        public static int g_profile_data_index, g_reserve_profile_data_index;
        /// <summary>
        /// g_open_file_name on the next line has no initializer and so starts null, while the other
        /// names start empty.
        /// </summary>
        public static string g_profile_selected_data_id = "", g_profile_data_save_address = "", g_save_read_radio_path = "";
        public static string g_open_file_name, g_open_file_path = "", g_open_profile_name = "", g_open_profile_path = "",
            g_save_file_name = "", g_save_file_path = "";
        /// <summary>
        /// 100 entries each, all false at start.
        /// </summary>
        public static bool[] g_check_read_password = new bool[100], g_read_radio_check_password = new bool[100];

        // Creates Database/mywebcps.db from Database/schema.sql on the first start.
        protected void Application_Start(object sender, EventArgs e)
        {
            // MapPath turns the application-relative path into a physical path under the site
            // root.
            string db = Server.MapPath("~/Database/mywebcps.db");
            // An existing file is kept as it is, so schema.sql runs only when the file is absent,
            // and later changes to schema.sql never reach a database that already exists.
            if (File.Exists(db)) return;
            // Opening a connection to a missing file makes SQLite create it, which is how the
            // empty database comes into being before the script runs.
            using (var connection = new SQLiteConnection("Data Source=" + db))
            using (var command = new SQLiteCommand(File.ReadAllText(Server.MapPath("~/Database/schema.sql")), connection))
            {
                // The command was bound to the connection before it opened; the connection must be
                // open before the script can execute.
                connection.Open();
                // Runs the whole text of schema.sql, all its statements, in one call.
                command.ExecuteNonQuery();
            }
        }
    }
}
