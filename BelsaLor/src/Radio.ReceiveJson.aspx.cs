/*
 * Applies channel, scan-list, license and profile edits posted by a page, and loads radio data
 * files, with all results held in the static Global fields that every request shares. Each web
 * method turns its posted object back into JSON text, parses it as a JArray and copies keyed
 * values into Global arrays indexed by channel slot 0 to 15. The two loaders read a .cpg file into
 * g_radio_data and walk it at fixed offsets, copying each section into a Radio instance's
 * eeprom_data buffer before calling the matching Check_ method. Because state lives in Global,
 * later calls depend on earlier ones: the scan methods read the g_channel_on_off flags that
 * GetChannelsJson and GetAddNewChannelJson set. Most methods return the re-serialized request
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BelsaLor.Applications.basepage;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Web.Services;
using Newtonsoft.Json;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        /// <summary>
        /// Rebuilds all 16 channel slots from an array of channel objects: entry k fills slot k,
        /// and slots past the array's end are switched off and reset to defaults. Before any slot
        /// is overwritten, voice file names and data are copied, so each channel can take its
        /// imported voice data from the slot that held its previous name. The escalate call channel
        /// is then found again by name, and the three Send_ methods run only after every slot is
        /// settled.
        /// </summary>
        [WebMethod]
        public static object GetChannelsJson(Object Products)
        {
            // Index of the next array entry to read. It rises only on channels that are on, and
            // the on channels are exactly slots 0 to Count-1, so inside the loop it always equals
            // channel_number.
            int json_length = 0;
            // Slot whose earlier voice data a channel receives; it is reset to the channel's own
            // slot on each pass before the name search.
            int tmp_import_voice_file_data_array_num = 0;

            // The posted object is serialized back to JSON text so JArray.Parse can read it by
            // key; this same text is the method's return value.
            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);

            JArray ja = JArray.Parse(sJSON);
          
            string tmp_ch_previous_ch_name;

            // Staging buffer for one channel's voice data, reused for every channel; its 65280
            // entries match the number of entries copied in and out per slot.
            string[] tmp_import_voice_file_data = new string[65280];

            // All 16 flags are cleared first so that a shorter list than before switches the
            // trailing slots off. For example, three entries after five channels were on leave
            // slots 3 and 4 off.
            for (int channel_number = 0; channel_number < 16; channel_number++)
            {
                Global.g_channel_on_off[channel_number] = false;
            }
            // An empty array leaves every flag false, so every slot then takes the defaults in the
            // else branch below.
            for (int channel_number = 0; channel_number < ja.Count(); channel_number++)
            {
                Global.g_channel_on_off[channel_number] = true;
            }

            //2019.09.03 CLP UPDATE
            // The escalate call channel's name is taken before the names are rewritten, so the
            // lookup after the loop finds where that channel went.
            if (Global.g_escalate_call_channel != 0)
            {
                // The stored channel number is one-based with 0 meaning none, hence the -1: an
                // escalate channel of 3 reads the name in slot 2. When it is 0 the stored name
                // keeps its earlier value.
                Global.g_escalate_call_channel_name = Global.g_channel_name[Global.g_escalate_call_channel - 1];
            }

            // Voice file names and data as they were before any slot is rewritten, so a channel
            // that moves finds its data even where an earlier channel has taken its old slot.
            string[] tmp_import_voice_file_name = (string[])Global.g_import_voice_file_name.Clone();
            // Row k holds slot k's data. Clone gives each row its own array, so when a later
            // channel overwrites a Global data array, an earlier slot's data can still be read
            // from its row here.
            string[][] tmp_import_voice_file_data_before =
            {
                (string[])Global.g_import_voice_file_data_1.Clone(), (string[])Global.g_import_voice_file_data_2.Clone(), (string[])Global.g_import_voice_file_data_3.Clone(),
                (string[])Global.g_import_voice_file_data_4.Clone(), (string[])Global.g_import_voice_file_data_5.Clone(), (string[])Global.g_import_voice_file_data_6.Clone(),
                (string[])Global.g_import_voice_file_data_7.Clone(), (string[])Global.g_import_voice_file_data_8.Clone(), (string[])Global.g_import_voice_file_data_9.Clone(),
                (string[])Global.g_import_voice_file_data_10.Clone(), (string[])Global.g_import_voice_file_data_11.Clone(), (string[])Global.g_import_voice_file_data_12.Clone(),
                (string[])Global.g_import_voice_file_data_13.Clone(), (string[])Global.g_import_voice_file_data_14.Clone(), (string[])Global.g_import_voice_file_data_15.Clone(),
                (string[])Global.g_import_voice_file_data_16.Clone()
            };

            // Slots are filled in ascending order, and each on slot consumes the next array entry.
            for (int channel_number = 0; channel_number < 16; channel_number++)
            {
                if (Global.g_channel_on_off[channel_number] == true)
                {                    
                    // The same ch_name is also written below as the slot's voice file name and its
                    // data name.
                    Global.g_channel_name[channel_number] = (string)ja[json_length]["ch_name"];

                    Global.g_enable_user_customized_vp[channel_number] = (int)ja[json_length]["ch_user_vp"];
                    Global.g_user_customized_vp_text[channel_number] = (string)ja[json_length]["ch_user_text"];

                    // The JSON index is zero-based and the stored one is one-based, so a
                    // ch_rx_frequency of 0 is stored as 1, the value a switched-off slot gets.
                    Global.g_used_rx_channel_index[channel_number] = (int)ja[json_length]["ch_rx_frequency"] + 1;
                    // The bandwidth gets the same +1 shift; this local is reused below for the tx
                    // bandwidth.
                    int tmp_rx_switchable_channel_bandwidth = (int)ja[json_length]["ch_rx_switch_bandwidth"];
                    Global.g_rx_switchable_channel_bandwidth[channel_number] = tmp_rx_switchable_channel_bandwidth + 1;
                    Global.g_rx_sub_tone_set[channel_number] = ((int)ja[json_length]["ch_rx_subtone"]);

                    // The int and bool casts throw when an entry lacks the key or holds a value
                    // that will not convert, stopping the method with only some slots rewritten.
                    Global.g_scan_ch_on[channel_number] = (bool)ja[json_length]["ch_scan_on_off"];
                    Global.g_pre_defined_vp[channel_number] = (int)ja[json_length]["ch_pre_defined_vp"];
                    Global.g_busy_channel_lockout[channel_number] = (int)ja[json_length]["ch_busy_lock"];
                    Global.g_led_color[channel_number] = (int)ja[json_length]["ch_led_color"];

                    Global.g_scramble[channel_number] = (int)ja[json_length]["ch_scramble"];
                    Global.g_repeater_enable[channel_number] = (bool)ja[json_length]["ch_repeater_on_off"];
                    Global.g_dynamic_talkaround[channel_number] = (bool)ja[json_length]["ch_dynamic_talkaround_scan"];
                    // The tx channel index gets the same +1 shift as the rx index.
                    Global.g_used_tx_channel_index[channel_number] = (int)ja[json_length]["ch_tx_frequency"] + 1;
                    Global.g_tx_sub_tone_set[channel_number] = (int)ja[json_length]["ch_tx_subtone"];
                    tmp_rx_switchable_channel_bandwidth = (int)ja[json_length]["ch_tx_switch_bandwidth"];
                    Global.g_tx_switchable_channel_bandwidth[channel_number] = tmp_rx_switchable_channel_bandwidth + 1;
                    // Only the repeater power level is taken here; g_talkaround_power_level is
                    // left unchanged for every slot.
                    Global.g_repeater_power_level[channel_number] = (bool)ja[json_length]["ch_tx_repeater_power"];                    
                    Global.g_disable_channel[channel_number] = (bool)ja[json_length]["ch_disable_on"];
                    // Only the flag is stored here; the voice data that goes with it is moved
                    // below.
                    Global.g_using_import_voice_file[channel_number] = (bool)ja[json_length]["ch_using_import_voice_file_data"];

                    if (Global.g_enable_user_customized_vp[channel_number] == 1 && Global.g_user_customized_vp_text[channel_number] != "")
                    {
                    }

                    //Save selection File data first.
                    tmp_ch_previous_ch_name = (string)ja[json_length]["ch_previous_ch_name"];

                    // With no voice file under the previous name, the slot keeps its own data.
                    tmp_import_voice_file_data_array_num = channel_number;
                    // Searches the names as they were before this call, and the first match wins.
                    // If slot 1's previous name was held by slot 4, slot 1 receives slot 4's data;
                    // a renamed channel keeps its data because the lookup uses the previous name,
                    // not the new one.
                    for (int voice_file_number = 0; voice_file_number < 16; voice_file_number++)
                    {
                        // String == is an ordinal, case-sensitive comparison, so a previous name
                        // that differs only in case finds no match and the slot keeps its own
                        // data.
                        if (tmp_import_voice_file_name[voice_file_number] == tmp_ch_previous_ch_name)
                        {
                            tmp_import_voice_file_data_array_num = voice_file_number;
                            break;
                        }
                    }
                    
                    // Copies all 65280 entries from the chosen row of the copies into the staging
                    // buffer; the else-if chain picks the row by slot number, one branch for each
                    // of the 16 rows.
                    for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                    {
                        if(tmp_import_voice_file_data_array_num == 0)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[0][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 1)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[1][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 2)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[2][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 3)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[3][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 4)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[4][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 5)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[5][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 6)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[6][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 7)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[7][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 8)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[8][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 9)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[9][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 10)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[10][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 11)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[11][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 12)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[12][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 13)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[13][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 14)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[14][voice_data_number];
                        }
                        else if (tmp_import_voice_file_data_array_num == 15)
                        {
                            tmp_import_voice_file_data[voice_data_number] = tmp_import_voice_file_data_before[15][voice_data_number];
                        }
                    }
                    //Save new channel name
                    Global.g_import_voice_file_name[channel_number] = (string)ja[json_length]["ch_name"];

                    // Each slot has its own separate Global data array and data name, so one
                    // branch per slot writes the staged data and the new channel name into that
                    // slot's fields.
                    if (channel_number == 0)
                    {
                        Global.g_import_voice_file_data_name_1 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_1[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 1)
                    {
                        Global.g_import_voice_file_data_name_2 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_2[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 2)
                    {
                        Global.g_import_voice_file_data_name_3 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_3[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 3)
                    {
                        Global.g_import_voice_file_data_name_4 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_4[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 4)
                    {
                        Global.g_import_voice_file_data_name_5 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_5[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 5)
                    {
                        Global.g_import_voice_file_data_name_6 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_6[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 6)
                    {
                        Global.g_import_voice_file_data_name_7 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_7[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 7)
                    {
                        Global.g_import_voice_file_data_name_8 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_8[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 8)
                    {
                        Global.g_import_voice_file_data_name_9 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_9[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 9)
                    {
                        Global.g_import_voice_file_data_name_10 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_10[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 10)
                    {
                        Global.g_import_voice_file_data_name_11 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_11[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 11)
                    {
                        Global.g_import_voice_file_data_name_12 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_12[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 12)
                    {
                        Global.g_import_voice_file_data_name_13 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_13[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 13)
                    {
                        Global.g_import_voice_file_data_name_14 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_14[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 14)
                    {
                        Global.g_import_voice_file_data_name_15 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_15[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    else if (channel_number == 15)
                    {
                        Global.g_import_voice_file_data_name_16 = (string)ja[json_length]["ch_name"];
                        for (int voice_data_number = 0; voice_data_number < 65280; voice_data_number++)
                        {
                            Global.g_import_voice_file_data_16[voice_data_number] = tmp_import_voice_file_data[voice_data_number];
                        }
                    }
                    
                    // Moves to the next array entry only after an on slot has used the current
                    // one.
                    json_length++;
                }
                else
                {
                    // Defaults for an off slot. The rx and tx indexes and bandwidths are set to 1,
                    // the stored form of a zero JSON index, while the slot's voice data array and
                    // data name are left as they were.
                    Global.g_channel_name[channel_number] = "";
                    Global.g_import_voice_file_name[channel_number] = "";
                    Global.g_enable_user_customized_vp[channel_number] = 0;
                    Global.g_user_customized_vp_text[channel_number] = "";
                    Global.g_used_rx_channel_index[channel_number] = 1;
                    Global.g_rx_switchable_channel_bandwidth[channel_number] = 1;
                    Global.g_rx_sub_tone_set[channel_number] = 0;
                    Global.g_scan_ch_on[channel_number] = false;
                    Global.g_pre_defined_vp[channel_number] = 0;
                    Global.g_busy_channel_lockout[channel_number] = 0;
                    Global.g_led_color[channel_number] = 0;
                    Global.g_scramble[channel_number] = 0;
                    Global.g_repeater_enable[channel_number] = false;
                    Global.g_dynamic_talkaround[channel_number] = false;
                    Global.g_used_tx_channel_index[channel_number] = 1;
                    Global.g_tx_sub_tone_set[channel_number] = 0;
                    Global.g_tx_switchable_channel_bandwidth[channel_number] = 1;
                    Global.g_repeater_power_level[channel_number] = false;                    
                    Global.g_disable_channel[channel_number] = false;
                    Global.g_using_import_voice_file[channel_number] = false;
                }
            }
            // With no name the escalate call is cleared. Otherwise every slot is searched and the
            // last match wins, stored one-based: if its name now sits in slot 0, the escalate
            // channel becomes 1.
            if (Global.g_escalate_call_channel_name == "")
            {
                Global.g_escalate_call_channel = 0;
            }
            else
            {
                for (int channel_number = 0; channel_number < 16; channel_number++)
                {
                    if (Global.g_channel_name[channel_number] == Global.g_escalate_call_channel_name)
                    {
                        Global.g_escalate_call_channel = channel_number + 1;
                    }
                }
            }
            // These run after all slots and the escalate channel are settled, so they see the
            // final state.
            Send_Channels();
            Send_Scan_Available_Channel();
            Send_Scan_List_Member_Channel();

            // Returns the request text, not any of the values stored.
            return sJSON;
        }        
        /// <summary>
        /// Applies the edit form for one channel to the slot named by tx_channel_number, then
        /// checks that the escalate call channel still points at an enabled channel with the same
        /// name. Only the first array entry is read.
        /// </summary>
        [WebMethod]
        public static object GetTxSetJson(Object Products)
        {
            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);

            int tx_Set_Channel_Number;
            bool escalate_call_channel_found = false;

            // Used as a zero-based slot index as it stands, with no -1 applied.
            tx_Set_Channel_Number = (int)ja[0]["tx_channel_number"];
            Global.g_channel_name[tx_Set_Channel_Number] = (string)ja[0]["ch_name"];
            // Only a value of 1 turns the custom voice prompt on and stores its text; any other
            // value switches it off and clears the text.
            if ((int)ja[0]["enable_user_customized_vp_value"] == 1)
            {
                Global.g_enable_user_customized_vp[tx_Set_Channel_Number] = 1;
                Global.g_user_customized_vp_text[tx_Set_Channel_Number] = (string)ja[0]["user_vp_text_value"];
            }
            else
            {
                Global.g_enable_user_customized_vp[tx_Set_Channel_Number] = 0;
                Global.g_user_customized_vp_text[tx_Set_Channel_Number] = "";
            }
            Global.g_pre_defined_vp[tx_Set_Channel_Number] = (int)ja[0]["pre_defined_vp_value"];
                       
            // The field is compared against the text "on"; any other text, or a missing key (which
            // casts to null), leaves the channel enabled.
            if((string)ja[0]["disable_channel"] == "on")
            {
                Global.g_disable_channel[tx_Set_Channel_Number] = true;
            }
            else
            {
                Global.g_disable_channel[tx_Set_Channel_Number] = false;
            }
                
            Global.g_busy_channel_lockout[tx_Set_Channel_Number] = (int)ja[0]["busy_lock_value"];
            Global.g_led_color[tx_Set_Channel_Number] = (int)ja[0]["led_color_value"];
            
            Global.g_scramble[tx_Set_Channel_Number] = (int)ja[0]["scramble_value"];
            // The rx index and bandwidth get the same +1 shift as in GetChannelsJson.
            Global.g_used_rx_channel_index[tx_Set_Channel_Number] = (int)ja[0]["rx_frequency_value"] + 1;
            Global.g_rx_switchable_channel_bandwidth[tx_Set_Channel_Number] = (int)ja[0]["rx_bandwidth_value"] + 1;
            Global.g_rx_sub_tone_set[tx_Set_Channel_Number] = (int)ja[0]["rx_pl_dpl_code_value"];
            // The tx-side fields and both power levels are written only when the model name equals
            // this exact string; for other models they keep whatever values were stored before.
            if (Global.g_model_name == "CLR PLUS")
            {
                Global.g_used_tx_channel_index[tx_Set_Channel_Number] = (int)ja[0]["tx_frequency_value"] + 1;
                Global.g_tx_switchable_channel_bandwidth[tx_Set_Channel_Number] = (int)ja[0]["tx_bandwidth_value"] + 1;
                Global.g_tx_sub_tone_set[tx_Set_Channel_Number] = (int)ja[0]["tx_pl_dpl_code_value"];
                if ((string)ja[0]["repeater_value"] == "on")
                {
                    Global.g_repeater_enable[tx_Set_Channel_Number] = true;
                }
                else
                {
                    Global.g_repeater_enable[tx_Set_Channel_Number] = false;
                }
                if((string)ja[0]["dynamic_talkaround_scan_value"] == "on")
                {
                    Global.g_dynamic_talkaround[tx_Set_Channel_Number] = true;
                }
                else
                {
                    Global.g_dynamic_talkaround[tx_Set_Channel_Number] = false;
                }
                Global.g_scramble[tx_Set_Channel_Number] = (int)ja[0]["scramble_value"];
                
                // A talkaround power value of 1 sets the flag; any other number clears it.
                if((int)ja[0]["rx_talkaround_power_value"] == 1)
                {
                    Global.g_talkaround_power_level[tx_Set_Channel_Number] = true;
                }
                else
                {
                    Global.g_talkaround_power_level[tx_Set_Channel_Number] = false;
                }
                if ((int)ja[0]["tx_repeater_power_value"] == 1)
                {
                    Global.g_repeater_power_level[tx_Set_Channel_Number] = true;
                }
                else
                {
                    Global.g_repeater_power_level[tx_Set_Channel_Number] = false;
                }

            }

            //2019.09.03 CLP UPDATE
            if (Global.g_escalate_call_channel != 0)
            {
                // The name is read again from the escalate slot after this edit, so renaming that
                // channel carries the new name into the search. Only slots that are on and not
                // disabled can match, and the last match wins.
                Global.g_escalate_call_channel_name = Global.g_channel_name[Global.g_escalate_call_channel - 1];
                for (int channel_number = 0; channel_number < 16; channel_number++)
                {
                    if (Global.g_channel_on_off[channel_number] && Global.g_disable_channel[channel_number] == false)
                    {
                        if (Global.g_channel_name[channel_number] == Global.g_escalate_call_channel_name)
                        {
                            escalate_call_channel_found = true;
                            Global.g_escalate_call_channel = channel_number + 1;
                        }
                    }
                }
            }

            //Check E.C., if there is not corresposding channel
            if (escalate_call_channel_found == false)
            {
                // Runs whenever no match was found, including when the escalate channel was
                // already 0, so the name is cleared with it. For example, disabling the escalate
                // channel itself clears it unless another enabled slot has the same name.
                Global.g_escalate_call_channel = 0;
                Global.g_escalate_call_channel_name = "";
            }

            return sJSON;
        }        
        /// <summary>
        /// Switches on one channel, given by a one-based number, and fills its slot from the first
        /// array entry. The new channel always starts off the scan list, and the scan lists are
        /// then sent again.
        /// </summary>
        [WebMethod]
        public static object GetAddNewChannelJson(Object Products)
        {
            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);

            int ch_on_number = (int)ja[0]["ch_on_number"];
            // Converts the one-based ch_on_number to a slot index, so 1 fills slot 0.
            ch_on_number = ch_on_number - 1;

            Global.g_channel_on_off[ch_on_number] = true;
            Global.g_disable_channel[ch_on_number] = false;
            // The indexes and bandwidths are stored exactly as sent, with none of the +1 shift the
            // other methods apply, so the page must send them already in the stored form.
            Global.g_used_rx_channel_index[ch_on_number] = (int)ja[0]["ch_rx_frequency"];
            Global.g_used_tx_channel_index[ch_on_number] = (int)ja[0]["ch_tx_frequency"];
            Global.g_rx_switchable_channel_bandwidth[ch_on_number] = (int)ja[0]["ch_rx_switch_bandwidth"];
            Global.g_tx_switchable_channel_bandwidth[ch_on_number] = (int)ja[0]["ch_tx_switch_bandwidth"];
            Global.g_tx_sub_tone_set[ch_on_number] = (int)ja[0]["ch_tx_subtone"];
            Global.g_rx_sub_tone_set[ch_on_number] = (int)ja[0]["ch_rx_subtone"];
            // Both power levels take the same ch_tx_repeater_power value.
            Global.g_talkaround_power_level[ch_on_number] = (bool)ja[0]["ch_tx_repeater_power"];
            Global.g_repeater_power_level[ch_on_number] = (bool)ja[0]["ch_tx_repeater_power"];                
            Global.g_enable_user_customized_vp[ch_on_number] = (int)ja[0]["ch_enable_user_customized_vp"];
            Global.g_pre_defined_vp[ch_on_number] = (int)ja[0]["ch_pre_defined_vp"];
            Global.g_busy_channel_lockout[ch_on_number] = (int)ja[0]["ch_busy_lock"];
            Global.g_led_color[ch_on_number] = (int)ja[0]["ch_led_color"];                
            Global.g_scramble[ch_on_number] = (int)ja[0]["ch_scramble"];
            Global.g_channel_name[ch_on_number] = (string)ja[0]["ch_name"];
            Global.g_user_customized_vp_text[ch_on_number] = (string)ja[0]["ch_user_text"];
            Global.g_scan_ch_on[ch_on_number] = (bool)ja[0]["ch_scan_on_off"];
            Global.g_repeater_enable[ch_on_number] = (bool)ja[0]["ch_repeater_on_off"];
            Global.g_dynamic_talkaround[ch_on_number] = (bool)ja[0]["ch_dynamic_talkaround_scan"];

            // Overrides the ch_scan_on_off value just read, so a newly added channel always starts
            // outside the scan list.
            Global.g_scan_ch_on[ch_on_number] = false;

            // Sent after the slot is filled so that the new channel appears among the available
            // channels.
            Send_Scan_Available_Channel();
            Send_Scan_List_Member_Channel();

            return sJSON;
        }        
        /// <summary>
        /// Opens a saved profile chosen from the profile list and loads its .cpg file into
        /// g_radio_data, then decodes each section through the Check_ methods. If the file is gone,
        /// its database row is deleted and "fail" is returned. Sections are decoded in file order,
        /// and each Check_ call follows the copy of its own bytes.
        /// </summary>
        [WebMethod]
        public static object GetAndLoadDbJson(Object Products)
        {
            int eeprom_data_save_position;
            // Running index into the RF frequency entries, which rises by 4 for each 32-byte
            // block.
            int rf_frequency_count = 0;

            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);
            // A fresh Radio instance is used because this method is static; it supplies
            // eeprom_data and the instance Check_ methods.
            Radio TotalRead = new Radio();

            // These flags record that the data came from the profile list rather than from a read
            // of the radio.
            Global.g_click_profile_list = true;
            Global.g_click_read_radio = false;

            int length;
            string data_id = (string)ja[0]["id"];
            Global.g_profile_selected_data_id = data_id;

            // Only the characters from index 13 onward are parsed as the profile's index, so an id
            // whose tail is "7" selects entry 7. A shorter id, or a tail that is not a number,
            // makes Substring or int.Parse throw.
            data_id = data_id.Substring(13);
            int data_array_num = int.Parse(data_id);

            // The open and save name and path all point at the chosen profile, so a later save
            // writes back to the same file.
            Global.g_open_profile_name = (string)Global.g_profile_data_name[data_array_num];
            Global.g_open_profile_path = (string)Global.g_profile_data_address[data_array_num];
            Global.g_save_file_name = (string)Global.g_profile_data_name[data_array_num];
            Global.g_save_file_path = (string)Global.g_profile_data_address[data_array_num];

            // The file is the profile name plus ".cpg" inside the profile's stored folder.
            string path = Global.g_open_profile_path + "\\" + Global.g_open_profile_name + ".cpg";
            byte[] data;

            FileInfo fileinfo = new FileInfo(path);
            if (fileinfo.Exists)
            {
            }
            else
            {
                // Single quotes in the name are doubled so the name stays one SQL string literal;
                // the ?? turns a null name into an empty one.
                TotalRead.SqliteExecuteNonQuery("delete from my_profile_info_data WHERE name = '" + (Global.g_open_profile_name ?? "").Replace("'", "''") + "'");
                TotalRead.SqliteExecuteNonQuery("select* from my_profile_info_data order by id asc");
                // The caller receives "fail" in place of the echoed request, and none of the
                // loaded state is changed.
                sJSON = "fail";
                return sJSON;
            }

            // Read can return fewer bytes than asked, so the loop continues from begin until Read
            // returns 0, leaving the whole file in data.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var length1 = (int)fs.Length;
                length = length1;
                data = new byte[length1];
                int read;
                int begin = 0;
                while ((read = fs.Read(data, begin, length1 - begin)) > 0)
                    begin += read;
            }

            // The whole file is kept in g_radio_data; the writes go past its end if the file is
            // longer than that array.
            for (int i = 0; i < length; i++)
            {
                Global.g_radio_data[i] = data[i];
            }

            // A 32-byte buffer serves the fixed-size sections; later sections copy only as many
            // bytes as they need into its front.
            TotalRead.eeprom_data = new byte[32];


            //-----read model defined---------------------
            eeprom_data_save_position = 304;
            // The model block is 32 bytes at 304, read before anything else; the codeplug version
            // follows at 336 and the firmware version at 368.
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Model_Definition();
            // Receives the same buffer, which still holds the model bytes, just after
            // Check_Model_Definition.
            TotalRead.Set_Model_Definition_For_Write(TotalRead.eeprom_data);
            //-----read codeplug version------------------
            eeprom_data_save_position += 32;
            // The codeplug version block spans bytes 336 to 367.
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Codeplug_Version();
            //-----read firmware version ------------------
            eeprom_data_save_position += 32;
            // The firmware version block spans bytes 368 to 399.
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Firmware_Version();
            //-----read write radio_wide_setting_parameter_part------------------
            eeprom_data_save_position = 560;
            // The four radio-wide blocks start at 560, 592, 624 and 656, each decoded by its own
            // Check_ method.
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part1();
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part2();
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part3();
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part4();
            //-----read write_read rf_frequency_data_section------------------
            eeprom_data_save_position = 976;
            // 25 blocks of 32 bytes cover bytes 976 to 1775. Each block is read once into the
            // buffer and decoded as four entries.
            for (int nj = 0; nj < 25; nj++)
            {
                for (int nk = 0; nk < 32; nk++)
                {

                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                for (int nk = 0; nk < 4; nk++)
                {
                    // The first argument is the overall entry number and the second is its place
                    // in the block: block 0 gives (0,0) to (3,3), block 1 gives (4,0) to (7,3),
                    // 100 entries in total.
                    TotalRead.Check_Rf_Frequency_Parameter_Section(nk + rf_frequency_count, nk);
                }
                rf_frequency_count += 4;
                eeprom_data_save_position += 32;
            }
            //-----read write_read channel_parameter_information_section------------------
            eeprom_data_save_position = 1840;
            // Only the first 16 buffer bytes are replaced here; bytes 16 to 31 still hold the last
            // RF block.
            for (int nj = 0; nj < 16; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Channel_Parameter_Information_Section();
            //-----read write_read channel_parameter_section------------------
            eeprom_data_save_position = 1856;
            // One 32-byte record per channel, for slots 0 to 15, covers bytes 1856 to 2367.
            // Check_Escalate_Call_Channel_Name then runs with no bytes copied for it, so it
            // depends on state the steps before it left.
            for (int nj = 0; nj < 16; nj++)
            {
                for (int nk = 0; nk < 32; nk++)
                {
                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                TotalRead.Check_Channel_Parameter_Section(nj);
                eeprom_data_save_position += 32;
            }
            //=----read escalate_call_channel_name----
            TotalRead.Check_Escalate_Call_Channel_Name();
            //=----read write_read User_customized_vp_text_section----

            eeprom_data_save_position = 2816;
            // 16 records of 18 bytes, from 2816 to 3103, one per channel slot; only the first 18
            // buffer bytes change each time.
            for (int nj = 0; nj < 16; nj++)
            {
                for (int nk = 0; nk < 18; nk++)
                {
                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                TotalRead.Check_User_Customized_Vp_Text_Section(nj);
                eeprom_data_save_position += 18;
            }
            //----Read Import_Voice_Data_Text_Section----
            eeprom_data_save_position = 8240;
            // Each of the 16 voice slots has a 256-byte header followed by 65280 data bytes, a
            // stride of 65536. Slot 1's header is at 73776 and its data at 74032; the last slot
            // ends at 1056816, so a shorter file makes the indexing below throw.
            for (int i = 0; i < 16; i++)
            {
                // A fresh buffer sized to the header replaces the 32-byte one, and a new one is
                // made for each slot.
                TotalRead.eeprom_data = new byte[256];
                for (int j = 0; j < 256; j++)
                {
                    TotalRead.eeprom_data[j] = data[eeprom_data_save_position + j];
                    // Only this loader also keeps the raw header bytes in
                    // write_import_voice_data_name_and_length, row i for slot i.
                    Global.write_import_voice_data_name_and_length[i, j] = data[eeprom_data_save_position + j];
                }

                TotalRead.Check_Import_Voice_Data_Text_Section(i);

                eeprom_data_save_position += 256;

                //----Read Import_Voice_Data_File_Section----
                TotalRead.eeprom_data = new byte[65280];
                // The data part starts right after its header; a new 65280-byte buffer is made for
                // every slot.
                for (int j = 0; j < 65280; j++)
                {
                    TotalRead.eeprom_data[j] = data[eeprom_data_save_position + j];
                }
                TotalRead.Check_Import_Voice_Data_File_Section(i);
                eeprom_data_save_position += 65280;
            }
                        
            // Reached only when the file existed, so this returns the echoed request text.
            return sJSON;
            
        }
        /// <summary>
        /// Loads a .cpg file from the page's own folder, named by the posted id, and decodes it
        /// with the same offsets and Check_ order as GetAndLoadDbJson. Unlike that loader, it does
        /// not check that the file exists and does not keep voice headers in
        /// write_import_voice_data_name_and_length.
        /// </summary>
        [WebMethod]
        public static object GetReadRadioJson(Object Products)
        {
            int eeprom_data_save_position;
            int rf_frequency_count = 0;

            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);
            Radio TotalRead = new Radio();

            // These flags mark the data as read from the radio, the opposite of the profile
            // loader.
            Global.g_click_profile_list = false;
            Global.g_click_read_radio = true;

            int length;
            string data_id = (string)ja[0]["id"];
            // MapPath(".") resolves to the folder of the current request's page, and the id is
            // used as a file name inside it.
            string base_dir = TotalRead.Server.MapPath(".");
            string path = base_dir + "\\" + data_id + ".cpg";
            // Refuses an id whose full path leaves that folder; the exception is raised before any
            // Global field is changed.
            if (!IsWithinFolder(base_dir, path))
            {
                throw new ArgumentException("Invalid radio data file name.");
            }
            // The id serves as both the open profile name and the selected id; the save name and
            // path are not touched.
            Global.g_open_profile_name = data_id;
            Global.g_profile_selected_data_id = data_id;
            byte[] data;

            // A missing file makes FileStream throw here, after the flags and names above have
            // already been set.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var length1 = (int)fs.Length;
                length = length1;
                data = new byte[length1];
                int read;
                int begin = 0;
                while ((read = fs.Read(data, begin, length1 - begin)) > 0)
                    begin += read;
            }

            // As in the profile loader, the whole file is copied into g_radio_data.
            for (int i = 0; i < length; i++)
            {
                Global.g_radio_data[i] = data[i];
            }

            TotalRead.eeprom_data = new byte[32];


            //-----read model defined---------------------
            eeprom_data_save_position = 304;
            // The model block at 304 is decoded first, and Set_Model_Definition_For_Write receives
            // the same buffer.
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Model_Definition();
            TotalRead.Set_Model_Definition_For_Write(TotalRead.eeprom_data);
            //-----read codeplug version------------------
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Codeplug_Version();
            //-----read firmware version ------------------
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Firmware_Version();
            //-----read write radio_wide_setting_parameter_part------------------
            eeprom_data_save_position = 560;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part1();
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part2();
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part3();
            eeprom_data_save_position += 32;
            for (int nj = 0; nj < 32; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Radio_Wide_Setting_Parameter_Part4();
            //-----read write_read rf_frequency_data_section------------------
            eeprom_data_save_position = 976;
            // 25 RF blocks from 976, four entries per block, indexed as in the profile loader.
            for (int nj = 0; nj < 25; nj++)
            {
                for (int nk = 0; nk < 32; nk++)
                {

                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                for (int nk = 0; nk < 4; nk++)
                {
                    TotalRead.Check_Rf_Frequency_Parameter_Section(nk + rf_frequency_count, nk);
                }
                rf_frequency_count += 4;
                eeprom_data_save_position += 32;
            }
            //-----read write_read channel_parameter_information_section------------------
            eeprom_data_save_position = 1840;
            for (int nj = 0; nj < 16; nj++)
            {
                TotalRead.eeprom_data[nj] = data[eeprom_data_save_position + nj];
            }
            TotalRead.Check_Channel_Parameter_Information_Section();
            //-----read write_read channel_parameter_section------------------
            eeprom_data_save_position = 1856;
            // Channel records at 1856, 32 bytes each for slots 0 to 15, with the escalate name
            // check after them.
            for (int nj = 0; nj < 16; nj++)
            {
                for (int nk = 0; nk < 32; nk++)
                {
                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                TotalRead.Check_Channel_Parameter_Section(nj);
                eeprom_data_save_position += 32;
            }
            //=----read escalate_call_channel_name----
            TotalRead.Check_Escalate_Call_Channel_Name();
            //=----read write_read User_customized_vp_text_section----

            eeprom_data_save_position = 2816;
            for (int nj = 0; nj < 16; nj++)
            {
                for (int nk = 0; nk < 18; nk++)
                {
                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                TotalRead.Check_User_Customized_Vp_Text_Section(nj);
                eeprom_data_save_position += 18;
            }
            //----Read Import_Voice_Data_Text_Section----
           
            eeprom_data_save_position = 8240;
            // Voice headers and data use the same 8240 start and 65536 stride as in the profile
            // loader.
            for (int nj = 0; nj < 16; nj++)
            {
                TotalRead.eeprom_data = new byte[256];
                for (int nk = 0; nk < 256; nk++)
                {
                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                TotalRead.Check_Import_Voice_Data_Text_Section(nj);
                eeprom_data_save_position += 256;

                //----Read Import_Voice_Data_File_Section----
                TotalRead.eeprom_data = new byte[65280];
                for (int nk = 0; nk < 65280; nk++)
                {
                    TotalRead.eeprom_data[nk] = data[eeprom_data_save_position + nk];
                }
                TotalRead.Check_Import_Voice_Data_File_Section(nj);
                eeprom_data_save_position += 65280;
            }

            return sJSON;
        }        
        /// <summary>
        /// Replaces the scan list with exactly the listed channels: every flag is cleared, then
        /// each entry's zero-based number is set. An empty array leaves no channel in scan, and a
        /// repeated number has no further effect.
        /// </summary>
        [WebMethod]
        public static object GetScanListJson(Object Products)
        {
            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);

            for (int channel_number = 0; channel_number < 16; channel_number++)
            {
                Global.g_scan_ch_on[channel_number] = false;
            }
            for (int channel_number = 0; channel_number < ja.Count(); channel_number++)
            {
                // Numbers are zero-based slot indexes, used as sent.
                Global.g_scan_ch_on[(int)ja[channel_number]["scan_list_member_channel_number"]] = true;
            }

            return sJSON;
        }        
        /// <summary>
        /// Marks every on channel as scanned except those listed, which stay available, and lowers
        /// the first used scan list count by the number of entries. With slots 0 to 4 on and
        /// entries 3 and 4, slots 0 to 2 end up in scan and the count drops by 2.
        /// </summary>
        [WebMethod]
        public static object GetScanAvailableChannelJson(Object Products)
        {
            int json_scan_counter_num = 0;
            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);


            // Only channels that are on are set here; off channels keep whatever scan flag they
            // had.
            for (int channel_number = 0; channel_number < 16; channel_number++)
            {
                if (Global.g_channel_on_off[channel_number] == true)
                {
                    Global.g_scan_ch_on[channel_number] = true;
                }
            }
            for (int channel_number = 0; channel_number < ja.Count(); channel_number++)
            {
                Global.g_scan_ch_on[(int)ja[channel_number]["scan_available_channel_number"]] = false;
                // Counts entries rather than distinct channels, so a repeated number is subtracted
                // twice.
                json_scan_counter_num++;
            }
            // Lowers the stored count by the number of entries; it is not recounted from the
            // flags.
            Global.g_used_scan_list_number[0] = Global.g_used_scan_list_number[0] - json_scan_counter_num;
            return sJSON;
        }        
        /// <summary>
        /// Passes the first entry's license_key to RegLience.Save_License and returns "success" or
        /// "fail" according to its result.
        /// </summary>
        [WebMethod]
        public static object GetLicenseKeyJson(Object Products)
        {
            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);

            string license_string_number = (string)ja[0]["license_key"];


            // The returned text depends only on the bool that Save_License returns.
            if (RegLience.Save_License(license_string_number))
            {
                sJSON = "success";
            }
            else
            {
                sJSON = "fail";
            }

           
            return sJSON;
        }        
        /// <summary>
        /// Renames the open profile's .cpg file inside its folder, updates the matching database
        /// row and the profile globals, and returns one result record. Its status is "success",
        /// "sameName" when a file of the new name exists, or "fail" when the new path would leave
        /// the folder.
        /// </summary>
        [WebMethod]
        public static object UpdateProfileName(Object Products)
        {
            Radio acc = new Radio();
            List<update_profile_name_data> update_profile_name_array = new List<update_profile_name_data>();

            int data_id;
            string new_profile_name;
            string profile_status;
            string profile_id;

            string sJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            JArray ja = JArray.Parse(sJSON);


            new_profile_name = (string)ja[0]["profile_name"];

            // The new file name must resolve inside the open profile's folder; a name containing a
            // path such as "..\\x" fails here, and nothing is changed.
            if (sJSON != null && IsWithinFolder(Global.g_open_profile_path, Global.g_open_profile_path + "\\" + new_profile_name + ".cpg"))
            {
                // Source and target differ only in the file name, so the move stays within the
                // same folder.
                string save_path_dir = Global.g_open_profile_path + "\\" + Global.g_open_profile_name + ".cpg";
                string change_path_dir = Global.g_open_profile_path + "\\" + new_profile_name + ".cpg";

                FileInfo fileinfo = new FileInfo(change_path_dir);
                // An existing target is never overwritten; the result carries the old name so the
                // page keeps showing it.
                if (fileinfo.Exists)
                {
                    profile_status = "sameName";
                    profile_id = Global.g_open_profile_name;
                }
                else
                {
                    // The file is moved before the row is updated; if the move throws, neither the
                    // row nor the globals change.
                    System.IO.File.Move(save_path_dir, change_path_dir);
                    // Quotes in both names are doubled so each stays one SQL string literal; the
                    // row is found by the old name.
                    acc.SqliteExecuteNonQuery("update my_profile_info_data set Name = '" + (new_profile_name ?? "").Replace("'", "''") + "' where Name = '" + (Global.g_open_profile_name ?? "").Replace("'", "''") + "'");
                    string data_num = Global.g_profile_selected_data_id;
                    Global.g_save_file_name = new_profile_name;
                    Global.g_open_profile_name = new_profile_name;
                    // The index is taken from the selected id's characters from position 13 on, as
                    // in GetAndLoadDbJson, so the list entry shown for the profile gets the new
                    // name.
                    data_num = data_num.Substring(13);
                    data_id = int.Parse(data_num);
                    Global.g_profile_data_name[data_id] = Global.g_open_profile_name;
                    profile_status = "success";
                    profile_id = new_profile_name;
                }
            }
            else
            {
                profile_status = "fail";
                profile_id = Global.g_open_profile_name;
            }

            // Exactly one record is returned in every case; the id is always the selected data id,
            // while the name is the new one only on success.
            update_profile_name_array.Add(new update_profile_name_data()
            {
                update_profile_name_data_status = profile_status,
                update_profile_name_data_id = Global.g_profile_selected_data_id,
                update_profile_name = profile_id
            });
            return update_profile_name_array.ToArray();
        }

        /// <summary>
        /// Tells whether path lies strictly inside folder. Both are made absolute, and the folder
        /// gets a trailing separator so a neighbouring folder such as "C:\\ab" does not match
        /// "C:\\a".
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            // A null folder becomes just "\\", which GetFullPath resolves to the root of the
            // current drive.
            string root = Path.GetFullPath((folder ?? "") + "\\");
            string full = Path.GetFullPath(path);
            // The comparison ignores case, and the length test rejects the folder itself.
            // "C:\\a\\..\\b.cpg" becomes "C:\\b.cpg", which does not start with "C:\\a\\", so the
            // result is false.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }
    }
}
