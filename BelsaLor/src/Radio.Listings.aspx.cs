/*
 * Serves the radio programming page's AJAX calls by reading and writing the shared static radio
 * state in Global. Per-channel arrays are indexed by slot 0–15, and the listing methods examine 16
 * slots only when Global.g_register is true, otherwise 8. The Send_ methods turn that state into
 * arrays of small data objects for the browser. Several of them also write back to Global as they
 * go. GetRadioSetJson and GetChannelsNameJson take JSON arrays from the browser and store them,
 * and the channel save finishes by running three of the Send_ methods again for their side
 * effects.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SQLite;
using System.Web.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.ComponentModel.Design;
using System.Security.Policy;
using System.Collections.Generic;
using System.Data.SqlClient;
using BelsaLor.Applications.basepage;


namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        /// <summary>
        /// Builds one entry per switched-on channel slot. Along the way it rewrites the slot's
        /// switchable bandwidths and its talkaround and repeater power flags to match the
        /// capabilities of the RF frequencies the slot uses, so calling it also changes Global.
        /// Frequency indices are returned 0-based, and the switchable bandwidth codes are returned
        /// one below their stored value; GetChannelsNameJson applies the reverse conversions when
        /// saving.
        /// </summary>
        [WebMethod]
        public static object[] Send_Channels()
        {
            int nChannels, rx_list, tx_list, rx_bandwidth, tx_bandwidth;

            List<ch_data> list = new List<ch_data>();


            // Without registration only slots 0–7 are examined, even though GetChannelsNameJson
            // can switch on all 16 slots.
            if (Global.g_register == true)
                nChannels = 16;
            else
                nChannels = 8;

            for (int i = 0; i < nChannels; i++)
            {
                // Slots that are switched off are skipped entirely, so each entry's ch_on_number
                // carries the real slot index rather than its position in the list.
                if (Global.g_channel_on_off[i] == true)
                {
                    // Global stores frequency choices 1-based, and the subtraction gives the
                    // 0-based index into g_selectable_bandwidth and g_selectable_power_level. A
                    // stored 0 would give −1 here.
                    rx_list = Global.g_used_rx_channel_index[i] - 1;
                    tx_list = Global.g_used_tx_channel_index[i] - 1;


                    // When the frequency has a fixed bandwidth code (0, 1 or 4), the stored
                    // switchable value is forced to 1, 2 or 3 and 0, 1 or 2 is returned. For
                    // example, code 4 stores 3 and returns 2. Any other code keeps the user's
                    // stored choice and returns it minus one, so a stored 2 is sent as 1.
                    if (Global.g_selectable_bandwidth[rx_list] == 0)
                    {
                        Global.g_rx_switchable_channel_bandwidth[i] = 1;
                        rx_bandwidth = 0;
                    }

                    else if (Global.g_selectable_bandwidth[rx_list] == 1)
                    {
                        Global.g_rx_switchable_channel_bandwidth[i] = 2;
                        rx_bandwidth = 1;
                    }

                    else if (Global.g_selectable_bandwidth[rx_list] == 4)
                    {
                        Global.g_rx_switchable_channel_bandwidth[i] = 3;
                        rx_bandwidth = 2;
                    }

                    else
                        rx_bandwidth = Global.g_rx_switchable_channel_bandwidth[i] - 1;


                    // Applies the same bandwidth mapping to the transmit frequency, writing the
                    // transmit switchable array instead.
                    if (Global.g_selectable_bandwidth[tx_list] == 0)
                    {
                        Global.g_tx_switchable_channel_bandwidth[i] = 1;
                        tx_bandwidth = 0;
                    }

                    else if (Global.g_selectable_bandwidth[tx_list] == 1)
                    {
                        Global.g_tx_switchable_channel_bandwidth[i] = 2;
                        tx_bandwidth = 1;
                    }

                    else if (Global.g_selectable_bandwidth[tx_list] == 4)
                    {
                        Global.g_tx_switchable_channel_bandwidth[i] = 3;
                        tx_bandwidth = 2;
                    }

                    else
                        tx_bandwidth = Global.g_tx_switchable_channel_bandwidth[i] - 1;


                    // The talkaround power flag follows the receive frequency's power code: 0
                    // clears it and 1 sets it. Any other code leaves the stored flag unchanged, so
                    // it stays user-selectable.
                    if (Global.g_selectable_power_level[rx_list] == 0)
                        Global.g_talkaround_power_level[i] = false;

                    else if (Global.g_selectable_power_level[rx_list] == 1)
                        Global.g_talkaround_power_level[i] = true;


                    // The repeater power flag follows the transmit frequency's power code in the
                    // same way.
                    if (Global.g_selectable_power_level[tx_list] == 0)
                        Global.g_repeater_power_level[i] = false;

                    else if (Global.g_selectable_power_level[tx_list] == 1)
                        Global.g_repeater_power_level[i] = true;

                    // The escalate fields are the same global values in every entry.
                    // ch_previous_ch_name records the name as it is now; GetChannelsNameJson
                    // compares it with the edited name to detect a rename and move imported voice
                    // data.
                    list.Add(new ch_data()
                    {
                        ch_on_number = i,
                        ch_name = Global.g_channel_name[i],
                        ch_user_vp = Global.g_enable_user_customized_vp[i],
                        ch_user_text = Global.g_user_customized_vp_text[i],

                        ch_rx_frequency = rx_list,
                        ch_rx_bandwidth = Global.g_selectable_bandwidth[rx_list],

                        ch_rx_switch_bandwidth = rx_bandwidth,
                        ch_rx_subtone = Global.g_rx_sub_tone_set[i],

                        ch_tx_frequency = tx_list,
                        ch_tx_bandwidth = Global.g_selectable_bandwidth[tx_list],

                        ch_tx_switch_bandwidth = tx_bandwidth,
                        ch_tx_subtone = Global.g_tx_sub_tone_set[i],

                        ch_enable_user_vp = Global.g_enable_user_customized_vp[i],
                        ch_pre_defined_vp = Global.g_pre_defined_vp[i],
                        ch_busy_channel_lockout = Global.g_busy_channel_lockout[i],
                        ch_led_color = Global.g_led_color[i],
                        ch_scramble = Global.g_scramble[i],
                        ch_disable_on = Global.g_disable_channel[i],

                        ch_escalate_call_channel = Global.g_escalate_call_channel,
                        ch_escalate_call_timer = Global.g_escalate_call_timer,
                        ch_escalate_call_tone = Global.g_escalate_call_tone,

                        ch_scan_on_off = Global.g_scan_ch_on[i],
                        ch_repeater_on_off = Global.g_repeater_enable[i],
                        ch_busy_lock = Global.g_busy_channel_lockout[i],
                        ch_dynamic_talkaround_scan = Global.g_dynamic_talkaround[i],

                        ch_tx_repeater_power = Global.g_repeater_power_level[i],
                        ch_rx_talkaround_power = Global.g_talkaround_power_level[i],
                        ch_rx_selectable_power = Global.g_selectable_power_level[rx_list],
                        ch_tx_selectable_power = Global.g_selectable_power_level[tx_list],

                        ch_using_import_voice_file_data = Global.g_using_import_voice_file[i],

                        ch_previous_ch_name = Global.g_channel_name[i]

                    });

                }
            }

            // Returns an empty array when no slot is switched on.
            object[] data = list.ToArray();
            return data;
        }

        /// <summary>
        /// Lists channels that could be added to the scan list: slots that are switched on, not
        /// disabled and not yet scanned. It reads Global without changing it.
        /// </summary>
        [WebMethod]
        public static object Send_Scan_Available_Channel()
        {
            int nChannels;

            List<scan_available_ch_data> list = new List<scan_available_ch_data>();

            if (Global.g_register == true)
                nChannels = 16;
            else
                nChannels = 8;


            for (int i = 0; i < nChannels; i++)
            {
                if (Global.g_channel_on_off[i] == true)
                {
                    // A disabled channel appears neither here nor in the scan member list.
                    if ((Global.g_scan_ch_on[i] == false) && (Global.g_disable_channel[i] == false))
                    {
                        // The priority channel and scan list count are the same global values
                        // copied into every entry, so the client can read them from any element.
                        // When the list is empty, the client receives neither value.
                        list.Add(new scan_available_ch_data()
                        {
                            priority_scan_channel = Global.g_priority_scan_channel[0],
                            used_scan_list_number = Global.g_used_scan_list_number[0],
                            scan_available_channel_number = i,
                            scan_available_channel_name = Global.g_channel_name[i]
                        });
                    }
                }
            }

            object data = list.ToArray();
            return data;
        }

        /// <summary>
        /// Lists the current scan list members: switched-on, enabled slots whose scan flag is set.
        /// It then stores their count globally.
        /// </summary>
        [WebMethod]
        public static object Send_Scan_List_Member_Channel()
        {
            int nChannels;
            int on_count = 0;

            List<scan_list_member_ch_data> list = new List<scan_list_member_ch_data>();

            if (Global.g_register == true)
                nChannels = 16;
            else
                nChannels = 8;


            for (int i = 0; i < nChannels; i++)
            {
                if (Global.g_channel_on_off[i] == true)
                {
                    if (Global.g_disable_channel[i] == false)
                    {
                        if (Global.g_scan_ch_on[i] == true)
                        {
                            list.Add(new scan_list_member_ch_data()
                            {
                                priority_scan_channel = Global.g_priority_scan_channel[0],
                                used_scan_list_number = Global.g_used_scan_list_number[0],
                                scan_list_member_channel_number = i,
                                scan_list_member_channel_name = Global.g_channel_name[i]
                            });

                            on_count++;
                        }
                    }
                }
            }

            // The count is written after the entries are built, so the entries above carry the
            // value from before this call. Disabled channels with the scan flag set are left out
            // of the count.
            Global.g_used_scan_list_number[0] = on_count;

            object data = list.ToArray();
            return data;
        }

        /// <summary>
        /// Lists the channels that can be chosen as the escalation target: switched-on, enabled
        /// slots. Every entry repeats the total count and the current escalation settings.
        /// </summary>
        [WebMethod]
        public static object[] Send_EsaclateChannel()
        {
            int nChannels;
            int on_count = 0;

            List<escalate_ch_data> list = new List<escalate_ch_data>();

            if (Global.g_register == true)
                nChannels = 16;
            else
                nChannels = 8;

            for (int i = 0; i < nChannels; i++)
            {
                // The first pass only counts eligible slots, so that every entry can carry the
                // total and so that the empty case can be detected before anything is listed.
                if ((Global.g_channel_on_off[i] == true) && (Global.g_disable_channel[i] == false))
                    on_count++;
            }

            // With no eligible channel, the escalation channel, timer, tone and name are reset in
            // Global. One placeholder entry with count 0 is returned, so the client always
            // receives at least one element.
            if (on_count == 0)
            {
                Global.g_escalate_call_channel = 0;
                Global.g_escalate_call_timer = 0;
                Global.g_escalate_call_tone = 0;
                Global.g_escalate_call_channel_name = "";

                list.Add(new escalate_ch_data()
                {
                    ch_count = on_count,
                    ch_name = "",

                    ch_escalate_call_channel = Global.g_escalate_call_channel,
                    ch_escalate_call_timer = Global.g_escalate_call_timer,
                    ch_escalate_call_tone = Global.g_escalate_call_tone,
                    ch_escalate_call_channel_name = Global.g_escalate_call_channel_name
                });
            }


            else
            {
                // The eligibility test here matches the counting loop, so the number of entries
                // equals on_count.
                for (int i = 0; i < nChannels; i++)
                {
                    if (Global.g_channel_on_off[i] == true)
                    {
                        if (Global.g_disable_channel[i] == false)
                        {
                            list.Add(new escalate_ch_data()
                            {
                                ch_count = on_count,
                                ch_name = Global.g_channel_name[i],

                                ch_escalate_call_channel = Global.g_escalate_call_channel,
                                ch_escalate_call_timer = Global.g_escalate_call_timer,
                                ch_escalate_call_tone = Global.g_escalate_call_tone,
                                ch_escalate_call_channel_name = Global.g_escalate_call_channel_name
                            });
                        }
                    }
                }
            }
            object[] data = list.ToArray();
            return data;
        }

        /// <summary>
        /// Returns the RF frequency table in index order, together with each frequency's bandwidth
        /// and power codes. These are the 0-based indices that ch_rx_frequency and ch_tx_frequency
        /// refer to.
        /// </summary>
        [WebMethod]
        public static object[] Send_RfFrequencyList()
        {
            List<rf_frequency_data> list = new List<rf_frequency_data>();

            // Only the first g_used_frequency_number entries are in use; GetChannelsNameJson
            // rejects channel frequency indices outside this range.
            for (int i = 0; i < Global.g_used_frequency_number; i++)
            {
                list.Add(new rf_frequency_data()
                {
                    rf_frequency = Global.g_rf_frequency[i],
                    rf_bandwidth = Global.g_selectable_bandwidth[i],
                    rf_power = Global.g_selectable_power_level[i]
                });
            }

            object[] data = list.ToArray();
            return data;
        }

        /// <summary>
        /// Returns the names of the switched-on channels. It always looks at all 16 slots, whatever
        /// the registration state.
        /// </summary>
        [WebMethod]
        public static object[] Send_ChannelNameList()
        {
            List<ch_name_data> list = new List<ch_name_data>();

            int i;
            int on_count = 0;

            // Counting first relies on switched-on slots being contiguous from slot 0.
            // GetChannelsNameJson keeps them that way by switching on exactly slots 0 to
            // nEntries−1.
            for (i = 0; i < 16; i++)
            {
                if (Global.g_channel_on_off[i] == true)
                    on_count++;
            }

            // With no channel switched on, one placeholder with count 0 and an empty name is
            // returned, so the array is never empty.
            if (on_count == 0)
            {
                list.Add(new ch_name_data()
                {
                    ch_count = 0,
                    ch_name = "",
                });
            }

            else
            {
                // Reads slots 0 to on_count−1 by position rather than testing each slot's flag.
                // For example, with 3 channels on, it returns the names in slots 0, 1 and 2.
                for (i = 0; i < on_count; i++)
                {
                    list.Add(new ch_name_data()
                    {
                        ch_count = on_count,
                        ch_name = Global.g_channel_name[i],
                    });
                }
            }

            object[] data = list.ToArray();
            return data;
        }

        /// <summary>
        /// Stores the general radio settings from the first element of the posted array into Global
        /// and echoes the input back as a deserialized object. Any further elements are ignored.
        /// </summary>
        [WebMethod]
        public static object GetRadioSetJson(object Products)
        {
            // Products arrives already deserialized by the page method framework. Serializing it
            // again yields a JSON string that both the echoed object and the JArray are built
            // from.
            string jsonData = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            var jsonObject = (new System.Web.Script.Serialization.JavaScriptSerializer()).DeserializeObject(jsonData); //json string to c# object
            JArray JAProducts = JArray.Parse(jsonData); // json string to JArray

            // The property names must match the keys the browser sends. Some settings are stored
            // as strings and others as integers, following each target field's type.
            Global.g_codeplug_password = (string)JAProducts[0]["codeplug_password"];
            Global.g_confirm_password = (string)JAProducts[0]["confirm_password"];
            Global.g_enable_restore_factory_default = (string)JAProducts[0]["enable_restore_factory_default_value"];

            // The reset delay is the only integer setting here with a fallback: a missing or null
            // key stores the default of 2 instead of going through the integer cast.
            if ((string)JAProducts[0]["codeplug_reset_delay_value"] != null)
                Global.g_codeplug_reset_delay = (int)JAProducts[0]["codeplug_reset_delay_value"];

            else
                Global.g_codeplug_reset_delay = 2; //FeatureSet.h #define	D_CODEPLUG_RESET_DELAY_DEFAULT		2  

            Global.g_battery_save_value = (string)JAProducts[0]["battery_save_value"];
            Global.g_transmit_timeout_timer_value = (int)JAProducts[0]["transmit_timeout_timer_value"];
            Global.g_pl_reverse_burst_type_value = (int)JAProducts[0]["pl_reverse_burst_value"];
            Global.g_led_pattern_value = (int)JAProducts[0]["led_pattern_value"];
            Global.g_auto_power_off_value = (int)JAProducts[0]["auto_power_off_value"];
            Global.g_accessory_microphone_gain_value = (int)JAProducts[0]["accessory_microphone_gain_value"];
            Global.g_internal_microphone_gain_value = (int)JAProducts[0]["internal_microphone_gain_value"];
            Global.g_accessory_vox_level_value = (int)JAProducts[0]["accessory_vox_level_value"];
            Global.g_vox_level_value = (int)JAProducts[0]["vox_level_value"];
            Global.g_language_value = (int)JAProducts[0]["language_value"];

            Global.g_call_tone_value = (int)JAProducts[0]["call_tone_value"];
            Global.g_roger_beep_tone_value = (string)JAProducts[0]["roger_beep_tone_value"];
            Global.g_accessory_sidetone_value = (string)JAProducts[0]["accessory_sidetone_value"];
            Global.g_keypad_tone_value = (string)JAProducts[0]["keypad_tone_value"];
            Global.g_talk_permit_tone_value = (string)JAProducts[0]["talk_permit_tone_value"];
            Global.g_channel_announcement_offset_value = (int)JAProducts[0]["channel_announcement_offset_value"];
            Global.g_power_up_audio_value = (int)JAProducts[0]["power_up_audio_value"];
            Global.g_power_down_audio_value = (int)JAProducts[0]["power_down_audio_value"];

            Global.g_menu_item_1_value = (int)JAProducts[0]["menu_item_1_value"];
            Global.g_menu_item_2_value = (int)JAProducts[0]["menu_item_2_value"];
            Global.g_menu_item_3_value = (int)JAProducts[0]["menu_item_3_value"];
            Global.g_menu_item_4_value = (int)JAProducts[0]["menu_item_4_value"];

            Global.g_pl_code_124_value = (string)JAProducts[0]["pl_code_124_value"];
            Global.g_pl_code_125_value = (string)JAProducts[0]["pl_code_125_value"];
            Global.g_pl_code_126_value = (string)JAProducts[0]["pl_code_126_value"];
            Global.g_pl_code_127_value = (string)JAProducts[0]["pl_code_127_value"];
            Global.g_pl_code_128_value = (string)JAProducts[0]["pl_code_128_value"];
            Global.g_pl_code_129_value = (string)JAProducts[0]["pl_code_129_value"];

            Global.g_pl_code_214_value = (string)JAProducts[0]["pl_code_214_value"];
            Global.g_pl_code_215_value = (string)JAProducts[0]["pl_code_215_value"];
            Global.g_pl_code_216_value = (string)JAProducts[0]["pl_code_216_value"];
            Global.g_pl_code_217_value = (string)JAProducts[0]["pl_code_217_value"];
            Global.g_pl_code_218_value = (string)JAProducts[0]["pl_code_218_value"];
            Global.g_pl_code_219_value = (string)JAProducts[0]["pl_code_219_value"];

            // The numeric escalation channel taken from the browser is only a fallback; the name
            // lookup below replaces it whenever the name matches a channel.
            Global.g_escalate_call_channel = (int)JAProducts[0]["escalate_call_value"];
            Global.g_escalate_call_timer = (int)JAProducts[0]["escalate_call_timer_value"];
            Global.g_escalate_call_tone = (int)JAProducts[0]["escalate_call_tone_value"];

            Global.g_escalate_call_channel_name = (string)JAProducts[0]["escalate_call_channel_name_value"];

            // Takes the first slot whose name equals the sent name and stores it 1-based. For
            // example, a match in slot 2 sets the escalation channel to 3. With no match, the
            // value from escalate_call_value is kept.
            for (int i = 0; i < 16; i++)
            {
                if (Global.g_channel_name[i] == Global.g_escalate_call_channel_name)
                {
                    Global.g_escalate_call_channel = i + 1;
                    break;
                }
            }

            // The return value echoes the input; all of the work is the Global updates above.
            return jsonObject;
        }

        /// <summary>
        /// Replaces the whole channel table with the posted array. Entry n becomes slot n, slots
        /// from the array's length up to 15 are cleared, and channels beyond 16 are ignored. When a
        /// channel's name differs from ch_previous_ch_name (as set by Send_Channels), the imported
        /// voice data stored under the old name is copied into the renamed channel's slot.
        /// </summary>
        [WebMethod]
        public static object GetChannelsNameJson(object Products)
        {
            string jsonData = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            var jsonObject = (new System.Web.Script.Serialization.JavaScriptSerializer()).DeserializeObject(jsonData); //json string to c# object
            JArray JAProducts = JArray.Parse(jsonData); // json string to JArray

            // nCount walks the posted array. Because the switched-on slots are exactly 0 to
            // nEntries−1, it always equals the slot index i when it is used.
            int nCount = 0, Import_Voice_File_Channel_Name_Line = 0;
            string tmp_cur_Channel = "";
            // Scratch buffer that one imported voice data set is copied into before being written
            // to the destination slot.
            string[] TempVoiceData_Import = new string[65280];

            // The array length caps the number of channels at 16; for example, 20 posted entries
            // switch on slots 0–15 and the last 4 are ignored.
            int nEntries = Math.Min(JAProducts.Count(), 16);

            // All frequency indices are checked before any Global value changes. A bad index
            // throws ArgumentOutOfRangeException and leaves the stored channel table as it was.
            for (int n = 0; n < nEntries; n++)
            {
                int rx_index = (int)JAProducts[n]["ch_rx_frequency"];
                int tx_index = (int)JAProducts[n]["ch_tx_frequency"];

                if (rx_index < 0 || rx_index >= Global.g_used_frequency_number ||
                    tx_index < 0 || tx_index >= Global.g_used_frequency_number)
                    throw new ArgumentOutOfRangeException("Products");
            }

            // Clearing every flag and then setting the first nEntries compacts the channels to the
            // front, which Send_ChannelNameList depends on.
            for (int i = 0; i < 16; i++)
                Global.g_channel_on_off[i] = false;

            for (int i = 0; i < nEntries; i++)
                Global.g_channel_on_off[i] = true;

            // Each slot is either filled from its posted entry or reset to defaults, so no
            // settings from a previous save remain in slots that are now unused.
            for (int i = 0; i < 16; i++)
            {
                if (Global.g_channel_on_off[i] == true)
                {
                    // Each posted entry must supply every key read here, with a value convertible
                    // to the cast type. The talkaround power flag is not read; Send_Channels sets
                    // it later from the frequency table.
                    Global.g_channel_name[i] = (string)JAProducts[nCount]["ch_name"];
                    Global.g_enable_user_customized_vp[i] = (int)JAProducts[nCount]["ch_user_vp"];
                    Global.g_user_customized_vp_text[i] = (string)JAProducts[nCount]["ch_user_text"];
                    // Converts the 0-based index from the browser back to the 1-based form kept in
                    // Global, the reverse of Send_Channels. The index was range-checked above.
                    Global.g_used_rx_channel_index[i] = (int)JAProducts[nCount]["ch_rx_frequency"] + 1;
                    int bd = (int)JAProducts[nCount]["ch_rx_switch_bandwidth"];
                    // Stored one above the value sent, so a switch bandwidth of 0 from the browser
                    // is stored as 1.
                    Global.g_rx_switchable_channel_bandwidth[i] = bd + 1;
                    Global.g_rx_sub_tone_set[i] = (int)JAProducts[nCount]["ch_rx_subtone"];
                    Global.g_scan_ch_on[i] = (bool)JAProducts[nCount]["ch_scan_on_off"];
                    Global.g_pre_defined_vp[i] = (int)JAProducts[nCount]["ch_pre_defined_vp"];
                    Global.g_busy_channel_lockout[i] = (int)JAProducts[nCount]["ch_busy_lock"];
                    Global.g_led_color[i] = (int)JAProducts[nCount]["ch_led_color"];
                    Global.g_scramble[i] = (int)JAProducts[nCount]["ch_scramble"];
                    Global.g_repeater_enable[i] = (bool)JAProducts[nCount]["ch_repeater_on_off"];
                    Global.g_dynamic_talkaround[i] = (bool)JAProducts[nCount]["ch_dynamic_talkaround_scan"];
                    Global.g_used_tx_channel_index[i] = (int)JAProducts[nCount]["ch_tx_frequency"] + 1;
                    Global.g_tx_sub_tone_set[i] = (int)JAProducts[nCount]["ch_tx_subtone"];
                    bd = (int)JAProducts[nCount]["ch_tx_switch_bandwidth"];
                    Global.g_tx_switchable_channel_bandwidth[i] = bd + 1;
                    Global.g_repeater_power_level[i] = (bool)JAProducts[nCount]["ch_tx_repeater_power"];
                    Global.g_disable_channel[i] = (bool)JAProducts[nCount]["ch_disable_on"];
                    Global.g_using_import_voice_file[i] = (bool)JAProducts[nCount]["ch_using_import_voice_file_data"];

                    // The name the channel had when Send_Channels produced it; it identifies the
                    // voice data belonging to this channel before the edit.
                    tmp_cur_Channel = (string)JAProducts[nCount]["ch_previous_ch_name"];

                    // Voice data is moved only on a rename. An unchanged name leaves this slot's
                    // voice file name and data untouched.
                    if (Global.g_channel_name[i] != tmp_cur_Channel)
                    {
                        // Finds the voice data slot that holds the old name. If no slot matches,
                        // the channel keeps its own voice data, slot i.
                        Import_Voice_File_Channel_Name_Line = i;
                        for (int j = 0; j < 16; j++)
                        {
                            if (Global.g_import_voice_file_name[j] == tmp_cur_Channel)
                            {
                                Import_Voice_File_Channel_Name_Line = j;
                                break;
                            }
                        }

                        // Copies all 65280 entries from the numbered voice data array selected by
                        // the matched slot into the scratch buffer.
                        for (int k = 0; k < 65280; k++)
                        {
                            if (Import_Voice_File_Channel_Name_Line == 0)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_1[k];

                            else if (Import_Voice_File_Channel_Name_Line == 1)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_2[k];

                            else if (Import_Voice_File_Channel_Name_Line == 2)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_3[k];

                            else if (Import_Voice_File_Channel_Name_Line == 3)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_4[k];

                            else if (Import_Voice_File_Channel_Name_Line == 4)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_5[k];

                            else if (Import_Voice_File_Channel_Name_Line == 5)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_6[k];

                            else if (Import_Voice_File_Channel_Name_Line == 6)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_7[k];

                            else if (Import_Voice_File_Channel_Name_Line == 7)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_8[k];

                            else if (Import_Voice_File_Channel_Name_Line == 8)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_9[k];

                            else if (Import_Voice_File_Channel_Name_Line == 9)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_10[k];

                            else if (Import_Voice_File_Channel_Name_Line == 10)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_11[k];

                            else if (Import_Voice_File_Channel_Name_Line == 11)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_12[k];

                            else if (Import_Voice_File_Channel_Name_Line == 12)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_13[k];

                            else if (Import_Voice_File_Channel_Name_Line == 13)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_14[k];

                            else if (Import_Voice_File_Channel_Name_Line == 14)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_15[k];

                            else if (Import_Voice_File_Channel_Name_Line == 15)
                                TempVoiceData_Import[k] = Global.g_import_voice_file_data_16[k];
                        }

                        // The voice file name for this slot becomes the new channel name, so a
                        // later rename of the same channel can find this data again.
                        Global.g_import_voice_file_name[i] = (string)JAProducts[nCount]["ch_name"];

                        // Writes the buffered voice data and the new name into the numbered array
                        // for this slot, one branch per slot 0–15.
                        if (i == 0)
                        {
                            Global.g_import_voice_file_data_name_1 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_1[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 1)
                        {
                            Global.g_import_voice_file_data_name_2 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_2[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 2)
                        {
                            Global.g_import_voice_file_data_name_3 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_3[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 3)
                        {
                            Global.g_import_voice_file_data_name_4 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_4[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 4)
                        {
                            Global.g_import_voice_file_data_name_5 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_5[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 5)
                        {
                            Global.g_import_voice_file_data_name_6 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_6[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 6)
                        {
                            Global.g_import_voice_file_data_name_7 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_7[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 7)
                        {
                            Global.g_import_voice_file_data_name_8 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_8[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 8)
                        {
                            Global.g_import_voice_file_data_name_9 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_9[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 9)
                        {
                            Global.g_import_voice_file_data_name_10 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_10[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 10)
                        {
                            Global.g_import_voice_file_data_name_11 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_11[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 11)
                        {
                            Global.g_import_voice_file_data_name_12 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_12[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 12)
                        {
                            Global.g_import_voice_file_data_name_13 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_13[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 13)
                        {
                            Global.g_import_voice_file_data_name_14 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_14[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 14)
                        {
                            Global.g_import_voice_file_data_name_15 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_15[l] = TempVoiceData_Import[l];
                        }

                        else if (i == 15)
                        {
                            Global.g_import_voice_file_data_name_16 = (string)JAProducts[nCount]["ch_name"];

                            for (int l = 0; l < 65280; l++)
                                Global.g_import_voice_file_data_16[l] = TempVoiceData_Import[l];
                        }
                    }


                    // Advances only for switched-on slots, so the next such slot reads the next
                    // posted entry.
                    nCount++;
                }

                else
                {
                    // Resets an unused slot to its defaults. Frequency and bandwidth indices are
                    // reset to 1 because Global keeps them 1-based, and Send_Channels subtracts
                    // one.
                    Global.g_channel_name[i] = "";
                    Global.g_import_voice_file_name[i] = "";
                    Global.g_enable_user_customized_vp[i] = 0;
                    Global.g_user_customized_vp_text[i] = "";
                    Global.g_used_rx_channel_index[i] = 1;
                    Global.g_rx_switchable_channel_bandwidth[i] = 1;
                    Global.g_rx_sub_tone_set[i] = 0;
                    Global.g_scan_ch_on[i] = false;
                    Global.g_pre_defined_vp[i] = 0;
                    Global.g_busy_channel_lockout[i] = 0;
                    Global.g_led_color[i] = 0;
                    Global.g_scramble[i] = 0;
                    Global.g_repeater_enable[i] = false;
                    Global.g_dynamic_talkaround[i] = false;
                    Global.g_used_tx_channel_index[i] = 1;
                    Global.g_tx_sub_tone_set[i] = 0;
                    Global.g_tx_switchable_channel_bandwidth[i] = 1;
                    Global.g_repeater_power_level[i] = false;
                    Global.g_disable_channel[i] = false;
                    Global.g_using_import_voice_file[i] = false;


                    // Only the voice data name of an unused slot is cleared; its voice data array
                    // keeps its contents.
                    if (i == 0)
                        Global.g_import_voice_file_data_name_1 = "";

                    else if (i == 1)
                        Global.g_import_voice_file_data_name_2 = "";

                    else if (i == 2)
                        Global.g_import_voice_file_data_name_3 = "";

                    else if (i == 3)
                        Global.g_import_voice_file_data_name_4 = "";

                    else if (i == 4)
                        Global.g_import_voice_file_data_name_5 = "";

                    else if (i == 5)
                        Global.g_import_voice_file_data_name_6 = "";

                    else if (i == 6)
                        Global.g_import_voice_file_data_name_7 = "";

                    else if (i == 7)
                        Global.g_import_voice_file_data_name_8 = "";

                    else if (i == 8)
                        Global.g_import_voice_file_data_name_9 = "";

                    else if (i == 9)
                        Global.g_import_voice_file_data_name_10 = "";

                    else if (i == 10)
                        Global.g_import_voice_file_data_name_11 = "";

                    else if (i == 11)
                        Global.g_import_voice_file_data_name_12 = "";

                    else if (i == 12)
                        Global.g_import_voice_file_data_name_13 = "";

                    else if (i == 13)
                        Global.g_import_voice_file_data_name_14 = "";

                    else if (i == 14)
                        Global.g_import_voice_file_data_name_15 = "";

                    else if (i == 15)
                        Global.g_import_voice_file_data_name_16 = "";
                }
            }

            // Refreshes the stored escalation name from the slot now at that 1-based position, so
            // renaming the escalation channel carries the new name. Values outside 1–16 leave the
            // name unchanged.
            if (Global.g_escalate_call_channel > 0 && Global.g_escalate_call_channel <= 16)
                Global.g_escalate_call_channel_name = Global.g_channel_name[Global.g_escalate_call_channel - 1];

            // The results are discarded; the calls are made for their side effects. Send_Channels
            // adjusts bandwidth and power flags to the frequency table, and
            // Send_Scan_List_Member_Channel recounts the scan list members.
            Send_Channels();
            Send_Scan_Available_Channel();
            Send_Scan_List_Member_Channel();

            // Returns the re-serialized JSON string, whereas GetRadioSetJson returns the
            // deserialized object.
            return jsonData;
        }
    }
}
