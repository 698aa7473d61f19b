/*
 * Converts radio settings between the shared Global fields and the raw byte records of the radio's
 * memory image. The Check_ methods decode whatever block is currently in the page's eeprom_data
 * buffer, so that buffer must hold the matching block when each one is called; several of them
 * read from offset 0 because each block is decoded on its own. The Set_..._For_Write methods pack
 * Global fields into separate Global write arrays, mostly at the same offsets the readers decode.
 * Settings smaller than a byte share bytes through shifts and masks, and multi-byte numbers are
 * stored low byte first. Text is decoded as UTF-8 but encoded as ASCII. The CLR446 model forces
 * fixed bandwidth values on both the read and the write side.
 */
using System;
using System.Text;
using System.Windows;
using System.Globalization;
using BelsaLor.Applications.basepage;
using System.IO.Compression;
using Newtonsoft.Json;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        #region[[라디오] 설정 메뉴 X/Y 데이터 작성 함수(경로 : [라디오] - [설정])]
        /// <summary>
        /// Fills bytes 7-14, 16-22 and 24-29 of write_radio_wide_setting_parameter_data_1 from
        /// Global settings; bytes 0-6, 15 and 23 are not touched here. Every byte starts with a
        /// plain assignment before any OR, so bits left from an earlier write are cleared.
        /// </summary>
        protected void Set_Radio_Wide_Setting_Parameter_For_Write_Part1()
        {
            #region Codeplug password, Confirm password
            // An empty password is stored as four zero bytes. Otherwise only the first four
            // encoded bytes are kept, so a non-empty password must encode to at least four bytes.
            if (Global.g_codeplug_password == "")
            {
                Global.write_radio_wide_setting_parameter_data_1[7] = 0;
                Global.write_radio_wide_setting_parameter_data_1[8] = 0;
                Global.write_radio_wide_setting_parameter_data_1[9] = 0;
                Global.write_radio_wide_setting_parameter_data_1[10] = 0;
            }
            else
            {
                // Encoding.ASCII turns any non-ASCII character into '?', so each character takes
                // exactly one byte here.
                byte[] data = Encoding.ASCII.GetBytes(Global.g_codeplug_password);
                Global.write_radio_wide_setting_parameter_data_1[7] = data[0];
                Global.write_radio_wide_setting_parameter_data_1[8] = data[1];
                Global.write_radio_wide_setting_parameter_data_1[9] = data[2];
                Global.write_radio_wide_setting_parameter_data_1[10] = data[3];
            }

            // The confirm password uses the same four-byte layout at bytes 11-14.
            if (Global.g_confirm_password == "")
            {
                Global.write_radio_wide_setting_parameter_data_1[11] = 0;
                Global.write_radio_wide_setting_parameter_data_1[12] = 0;
                Global.write_radio_wide_setting_parameter_data_1[13] = 0;
                Global.write_radio_wide_setting_parameter_data_1[14] = 0;
            }
            else
            {
                byte[] data2 = Encoding.ASCII.GetBytes(Global.g_confirm_password);
                Global.write_radio_wide_setting_parameter_data_1[11] = data2[0];
                Global.write_radio_wide_setting_parameter_data_1[12] = data2[1];
                Global.write_radio_wide_setting_parameter_data_1[13] = data2[2];
                Global.write_radio_wide_setting_parameter_data_1[14] = data2[3];
            }
            #endregion

            #region Battery Save, Restore Factory Default, (Reset Delay) Times
            // This plain assignment must come before the two ORs below; it is what resets byte 16
            // for this write.
            if (Global.g_battery_save_value == "on")
            {
                Global.write_radio_wide_setting_parameter_data_1[16] = 1;
            }
            else
            {
                Global.write_radio_wide_setting_parameter_data_1[16] = 0;
            }

            if (Global.g_enable_restore_factory_default == "on")
            {
                // Restore-factory-default is bit 7 of the same byte.
                Global.write_radio_wide_setting_parameter_data_1[16] = (byte)(Global.write_radio_wide_setting_parameter_data_1[16] | (byte)128);
            }

            // The reset delay sits from bit 2 upward, so values up to 31 stay in bits 2-6 and
            // larger values reach bit 7. Example: battery save on, restore on and delay 3 give 1 |
            // 128 | 12 = 141 (0x8D).
            Global.write_radio_wide_setting_parameter_data_1[16] = (byte)(Global.write_radio_wide_setting_parameter_data_1[16] | (Global.g_codeplug_reset_delay << 2));
            #endregion

            #region Talk Permit Tone, Keypad Tone, Roger Beep Tone, Accessory Sidetone
            // Byte 17 starts with talk permit as bit 2, so bits 0-1 stay zero; keypad, roger beep
            // and sidetone then OR in bits 3, 4 and 5.
            if (Global.g_talk_permit_tone_value == "on")
            {
                Global.write_radio_wide_setting_parameter_data_1[17] = 4;
            }
            else
            {
                Global.write_radio_wide_setting_parameter_data_1[17] = 0;
            }

            if (Global.g_keypad_tone_value == "on")
            {
                Global.write_radio_wide_setting_parameter_data_1[17] = (byte)(Global.write_radio_wide_setting_parameter_data_1[17] | (byte)8);
            }

            if (Global.g_roger_beep_tone_value == "on")
            {
                Global.write_radio_wide_setting_parameter_data_1[17] = (byte)(Global.write_radio_wide_setting_parameter_data_1[17] | (byte)16);
            }

            if (Global.g_accessory_sidetone_value == "on")
            {
                Global.write_radio_wide_setting_parameter_data_1[17] = (byte)(Global.write_radio_wide_setting_parameter_data_1[17] | (byte)32);
            }
            #endregion

            // Each of these takes a whole byte, and the cast keeps only the low 8 bits (300 would
            // be stored as 44).
            Global.write_radio_wide_setting_parameter_data_1[18] = (byte)Global.g_transmit_timeout_timer_value;
            Global.write_radio_wide_setting_parameter_data_1[19] = (byte)Global.g_menu_item_1_value;
            Global.write_radio_wide_setting_parameter_data_1[20] = (byte)Global.g_menu_item_2_value;
            Global.write_radio_wide_setting_parameter_data_1[21] = (byte)Global.g_menu_item_3_value;
            Global.write_radio_wide_setting_parameter_data_1[22] = (byte)Global.g_menu_item_4_value;
            Global.write_radio_wide_setting_parameter_data_1[24] = (byte)Global.g_auto_power_off_value;
            // Byte 25 packs four two-bit fields: burst type in bits 0-1, LED pattern in 2-3,
            // accessory mic gain in 4-5 and internal mic gain in 6-7. Example: 1, 2, 3, 1 give 1 |
            // 8 | 48 | 64 = 0x79.
            Global.write_radio_wide_setting_parameter_data_1[25] = (byte)Global.g_pl_reverse_burst_type_value;
            Global.write_radio_wide_setting_parameter_data_1[25] = (byte)(Global.write_radio_wide_setting_parameter_data_1[25] | (Global.g_led_pattern_value << 2));
            Global.write_radio_wide_setting_parameter_data_1[25] = (byte)(Global.write_radio_wide_setting_parameter_data_1[25] | (Global.g_accessory_microphone_gain_value << 4));
            Global.write_radio_wide_setting_parameter_data_1[25] = (byte)(Global.write_radio_wide_setting_parameter_data_1[25] | (Global.g_internal_microphone_gain_value << 6));
            // Byte 26: VOX level in bits 0-1, accessory VOX level in 2-3 and mute headset volume
            // from bit 4.
            Global.write_radio_wide_setting_parameter_data_1[26] = (byte)Global.g_vox_level_value;
            Global.write_radio_wide_setting_parameter_data_1[26] = (byte)(Global.write_radio_wide_setting_parameter_data_1[26] | (Global.g_accessory_vox_level_value << 2));
            Global.write_radio_wide_setting_parameter_data_1[26] = (byte)(Global.write_radio_wide_setting_parameter_data_1[26] | (Global.g_mute_headset_volume_value << 4));
            // Byte 27 holds language in the low nibble and call tone in the high nibble; language
            // 2 with call tone 3 gives 0x32.
            Global.write_radio_wide_setting_parameter_data_1[27] = (byte)Global.g_language_value;
            Global.write_radio_wide_setting_parameter_data_1[27] = (byte)(Global.write_radio_wide_setting_parameter_data_1[27] | (Global.g_call_tone_value << 4));
            Global.write_radio_wide_setting_parameter_data_1[28] = (byte)Global.g_channel_announcement_offset_value;
            // Byte 29 uses the same nibble split: power-up audio low, power-down audio high.
            Global.write_radio_wide_setting_parameter_data_1[29] = (byte)Global.g_power_up_audio_value;
            Global.write_radio_wide_setting_parameter_data_1[29] = (byte)(Global.write_radio_wide_setting_parameter_data_1[29] | (Global.g_power_down_audio_value << 4));
        }
        #endregion

        #region[[라디오] 설정 메뉴 X/Y 데이터 읽는 함수(경로 : [라디오] - [설정])]
        /// <summary>
        /// Decodes a block holding two four-byte scan-list records, list 1 at bytes 0-3 and list 2
        /// at 16-19. Each record is priority channel, used list number, then two bitmask bytes.
        /// Only list 1 is expanded into the per-channel g_scan_ch_on flags.
        /// </summary>
        protected void Check_Radio_Wide_Setting_Parameter_Part2()
        {
            int temp;
            #region 스캔 리스트 1
            Global.g_priority_scan_channel[0] = eeprom_data[0];
            Global.g_used_scan_list_number[0] = eeprom_data[1];
            Global.g_scan_list_part_1[0] = eeprom_data[2];
            Global.g_scan_list_part_2[0] = eeprom_data[3];

            // Bit i of the first mask byte becomes g_scan_ch_on[i]. Example: 0x05 turns on entries
            // 0 and 2 and turns the other six off.
            temp = Global.g_scan_list_part_1[0];
            for (int i = 0; i < 8; i++)
            {
                if ((temp & 0x0001) == 1)
                {
                    Global.g_scan_ch_on[i] = true;
                }
                else
                {
                    Global.g_scan_ch_on[i] = false;
                }
                temp >>= 1;
            }

            // The second mask byte maps its bit i to entry i + 8, covering entries 8-15.
            temp = Global.g_scan_list_part_2[0];
            for (int i = 0; i < 8; i++)
            {
                if ((temp & 0x0001) == 1)
                {
                    Global.g_scan_ch_on[i + 8] = true;
                }
                else
                {
                    Global.g_scan_ch_on[i + 8] = false;
                }
                temp >>= 1;
            }
            #endregion
            #region 스캔 리스트 2
            // List 2 is kept only as raw bytes; its masks are not expanded into flags.
            Global.g_priority_scan_channel[1] = eeprom_data[16];
            Global.g_used_scan_list_number[1] = eeprom_data[17];
            Global.g_scan_list_part_1[1] = eeprom_data[18];
            Global.g_scan_list_part_2[1] = eeprom_data[19];
            #endregion
        }
        #endregion

        #region[[라디오] 설정 메뉴 X/Z 데이터 작성 함수(경로 : [라디오] - [설정])]
        /// <summary>
        /// Writes scan list 1 into bytes 0-3 of write_radio_wide_setting_parameter_data_2; bytes
        /// 16-19, where the reader finds list 2, are not set here. Priority and used-list values
        /// are copied back as they were read.
        /// </summary>
        protected void Set_Radio_Wide_Setting_Parameter_For_Write_Part2()
        {
            int scan_temp = 0;

            Global.write_radio_wide_setting_parameter_data_2[0] = (byte)Global.g_priority_scan_channel[0];
            Global.write_radio_wide_setting_parameter_data_2[1] = (byte)Global.g_used_scan_list_number[0];

            // Builds the mask from entry 7 down to entry 0, shifting after every entry except the
            // last, so entry 0 lands in bit 0, which mirrors the reader. Example: entries 0 and 2
            // on give 0x05.
            for (int i = 7; i >= 0; i--)
            {
                if (Global.g_scan_ch_on[i])
                {
                    scan_temp |= 0x01;
                }
                if (i != 0) scan_temp <<= 1;
            }
            Global.write_radio_wide_setting_parameter_data_2[2] = (byte)scan_temp;
            scan_temp = 0;

            // Same for entries 15 down to 8, so entry 8 lands in bit 0 of byte 3.
            for (int i = 15; i >= 8; i--)
            {
                if (Global.g_scan_ch_on[i])
                {
                    scan_temp |= 0x01;
                }
                if (i != 8) scan_temp <<= 1;
            }
            Global.write_radio_wide_setting_parameter_data_2[3] = (byte)scan_temp;
        }
        #endregion

        #region(2) [라디오] 설정 메뉴 X/Y 데이터 읽는 함수(경로 : [라디오] - [설정])
        /// <summary>
        /// Decodes the next block: scan list 3 raw at bytes 0-3, then eight PL code entries at
        /// bytes 16-31, two bytes each with the low byte first.
        /// </summary>
        protected void Check_Radio_Wide_Setting_Parameter_Part3()
        {
            int temp;
            #region 스캔 리스트 3
            Global.g_priority_scan_channel[2] = eeprom_data[0];
            Global.g_used_scan_list_number[2] = eeprom_data[1];
            Global.g_scan_list_part_1[2] = eeprom_data[2];
            Global.g_scan_list_part_2[2] = eeprom_data[3];
            #endregion

            #region PL code parameter
            // Codes 124-129 are stored in tenths. Example: bytes 0x9E, 0x02 give 670, shown as
            // "67.0". The formatting uses the current culture, as the parse in the writer does.
            temp = Convert.ToInt32(eeprom_data[16] | (eeprom_data[17] << 8));
            Global.g_pl_code_124_value = ((float)(Convert.ToSingle(temp) * 0.1)).ToString("0.0");

            temp = Convert.ToInt32(eeprom_data[18] | (eeprom_data[19] << 8));
            Global.g_pl_code_125_value = ((float)(Convert.ToSingle(temp) * 0.1)).ToString("0.0");

            temp = Convert.ToInt32(eeprom_data[20] | (eeprom_data[21] << 8));
            Global.g_pl_code_126_value = ((float)(Convert.ToSingle(temp) * 0.1)).ToString("0.0");

            temp = Convert.ToInt32(eeprom_data[22] | (eeprom_data[23] << 8));
            Global.g_pl_code_127_value = ((float)(Convert.ToSingle(temp) * 0.1)).ToString("0.0");

            temp = Convert.ToInt32(eeprom_data[24] | (eeprom_data[25] << 8));
            Global.g_pl_code_128_value = ((float)(Convert.ToSingle(temp) * 0.1)).ToString("0.0");

            temp = Convert.ToInt32(eeprom_data[26] | (eeprom_data[27] << 8));
            Global.g_pl_code_129_value = ((float)(Convert.ToSingle(temp) * 0.1)).ToString("0.0");

            // Codes 214 and 215 are shown as octal text. Example: bytes 0x13, 0x00 give 19, shown
            // as "23"; leading zeros are never produced.
            temp = Convert.ToInt32(eeprom_data[28] | (eeprom_data[29] << 8));
            Global.g_pl_code_214_value = Convert.ToString(Convert.ToInt32(temp), 8);

            temp = Convert.ToInt32(eeprom_data[30] | (eeprom_data[31] << 8));
            Global.g_pl_code_215_value = Convert.ToString(Convert.ToInt32(temp), 8);
            #endregion
        }
        #endregion

        #region[[라디오] 설정 메뉴 X/Z 데이터 작성 함수(경로 : [라디오] - [설정])]
        /// <summary>
        /// Writes only bytes 16-31 of write_radio_wide_setting_parameter_data_3; bytes 0-3, where
        /// the reader finds scan list 3, are not set here.
        /// </summary>
        protected void Set_Radio_Wide_Setting_Parameter_For_Write_Part3()
        {
            int write_temp;
            float ftemp;

            #region PL code parameter
            // The text is parsed with the current culture, multiplied by 10 and rounded up.
            // Example: "67.0" gives 670, stored as 0x9E, 0x02, while "67.05" would give 671.
            ftemp = (float)Convert.ToDouble(Global.g_pl_code_124_value);
            write_temp = (int)Math.Ceiling(ftemp * 10f);
            Global.write_radio_wide_setting_parameter_data_3[16] = (byte)(write_temp & 0xFF);
            // Only two bytes are kept, so values above 65535 lose their upper bits.
            Global.write_radio_wide_setting_parameter_data_3[17] = (byte)((write_temp & 0xFF00) >> 8);

            ftemp = (float)Convert.ToDouble(Global.g_pl_code_125_value);
            write_temp = (int)Math.Ceiling(ftemp * 10f);
            Global.write_radio_wide_setting_parameter_data_3[18] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_3[19] = (byte)((write_temp & 0xFF00) >> 8);

            ftemp = (float)Convert.ToDouble(Global.g_pl_code_126_value);
            write_temp = (int)Math.Ceiling(ftemp * 10f);
            Global.write_radio_wide_setting_parameter_data_3[20] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_3[21] = (byte)((write_temp & 0xFF00) >> 8);

            ftemp = (float)Convert.ToDouble(Global.g_pl_code_127_value);
            write_temp = (int)Math.Ceiling(ftemp * 10f);
            Global.write_radio_wide_setting_parameter_data_3[22] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_3[23] = (byte)((write_temp & 0xFF00) >> 8);

            ftemp = (float)Convert.ToDouble(Global.g_pl_code_128_value);
            write_temp = (int)Math.Ceiling(ftemp * 10f);
            Global.write_radio_wide_setting_parameter_data_3[24] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_3[25] = (byte)((write_temp & 0xFF00) >> 8);

            ftemp = (float)Convert.ToDouble(Global.g_pl_code_129_value);
            write_temp = (int)Math.Ceiling(ftemp * 10f);
            Global.write_radio_wide_setting_parameter_data_3[26] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_3[27] = (byte)((write_temp & 0xFF00) >> 8);

            // The text is parsed as octal: "023" gives 19, stored as 0x13, 0x00. A digit 8 or 9
            // makes Convert.ToInt32 throw a FormatException.
            write_temp = Convert.ToInt32(Global.g_pl_code_214_value, 8);
            Global.write_radio_wide_setting_parameter_data_3[28] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_3[29] = (byte)((write_temp & 0xFF00) >> 8);

            write_temp = Convert.ToInt32(Global.g_pl_code_215_value, 8);
            Global.write_radio_wide_setting_parameter_data_3[30] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_3[31] = (byte)((write_temp & 0xFF00) >> 8);
            #endregion
        }
        #endregion

        #region[[라디오] 설정 메뉴 X/Y 데이터 읽는 함수(경로 : [라디오] - [설정])]
        /// <summary>
        /// Decodes the block holding octal codes 216-219 at bytes 0-7, two bytes each with the low
        /// byte first, in the same way as codes 214 and 215.
        /// </summary>
        protected void Check_Radio_Wide_Setting_Parameter_Part4()
        {
            int temp;
            #region PL code parameter
            temp = Convert.ToInt32(eeprom_data[0] | (eeprom_data[1] << 8));
            Global.g_pl_code_216_value = Convert.ToString(Convert.ToInt32(temp), 8);

            temp = Convert.ToInt32(eeprom_data[2] | (eeprom_data[3] << 8));
            Global.g_pl_code_217_value = Convert.ToString(Convert.ToInt32(temp), 8);

            temp = Convert.ToInt32(eeprom_data[4] | (eeprom_data[5] << 8));
            Global.g_pl_code_218_value = Convert.ToString(Convert.ToInt32(temp), 8);

            temp = Convert.ToInt32(eeprom_data[6] | (eeprom_data[7] << 8));
            Global.g_pl_code_219_value = Convert.ToString(Convert.ToInt32(temp), 8);
            #endregion
        }
        #endregion

        #region[[라디오] 설정 메뉴 X/Z 데이터 작성 함수(경로 : [라디오] - [설정])]
        /// <summary>
        /// Mirror of Part4: parses each octal text and stores it low byte first at bytes 0-7 of
        /// write_radio_wide_setting_parameter_data_4.
        /// </summary>
        protected void Set_Radio_Wide_Setting_Parameter_For_Write_Part4()
        {
            int write_temp;

            #region PL code parameter
            write_temp = Convert.ToInt32(Global.g_pl_code_216_value, 8);
            Global.write_radio_wide_setting_parameter_data_4[0] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_4[1] = (byte)((write_temp & 0xFF00) >> 8);

            write_temp = Convert.ToInt32(Global.g_pl_code_217_value, 8);
            Global.write_radio_wide_setting_parameter_data_4[2] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_4[3] = (byte)((write_temp & 0xFF00) >> 8);

            write_temp = Convert.ToInt32(Global.g_pl_code_218_value, 8);
            Global.write_radio_wide_setting_parameter_data_4[4] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_4[5] = (byte)((write_temp & 0xFF00) >> 8);

            write_temp = Convert.ToInt32(Global.g_pl_code_219_value, 8);
            Global.write_radio_wide_setting_parameter_data_4[6] = (byte)(write_temp & 0xFF);
            Global.write_radio_wide_setting_parameter_data_4[7] = (byte)((write_temp & 0xFF00) >> 8);
            #endregion
        }
        #endregion

        #region[[사용자지정 음성안내] - [채널 01-40] ~ [사용자지정 음성안내] - [채널 41-80] : Customized Voice Prompts 텍스트 섹션 읽기
        /// <summary>
        /// Reads one 18-byte custom voice-prompt text from the start of eeprom_data into slot
        /// ch_num.
        /// </summary>
        protected void Check_User_Customized_Vp_Text_Section(int ch_num)
        {
            int increase_temp = 0;
            byte[] user_vp_text = new byte[18];

            for (int i = 0; i < 18; i++)
            {
                user_vp_text[i] = eeprom_data[i];
                // Counts erased bytes so that a fully blank slot can be recognised below.
                if (user_vp_text[i] == 0xFF)
                {
                    increase_temp++;
                }
            }

            // The text is decoded as UTF-8, and NUL padding is trimmed from both ends.
            Global.g_user_customized_vp_text[ch_num] = Encoding.UTF8.GetString(user_vp_text).Trim('\0');

            // Only a slot made of all 18 bytes of 0xFF counts as empty; this is the same fill the
            // writer produces for an import-voice channel with no text.
            if(increase_temp > 17)
            {
                Global.g_user_customized_vp_text[ch_num] = "";
            }
        }
        #endregion

        #region[[사용자지정 음성안내] - [채널 01-40] ~ [사용자지정 음성안내] - [채널 41-80] : Customized Voice Prompts 텍스트 섹션 쓰기
        /// <summary>
        /// Packs 16 text slots of 18 bytes each into write_user_vp_eeprom_data, with slot i at
        /// offset i * 18, so it covers bytes 0-287.
        /// </summary>
        protected void Set_User_Customized_Vp_Text_Section_For_Write()
        {
            int packet_size = 0;
            byte[] data = new byte[18];

            for (int i = 0; i < 16; i++)
            {
                // A slot is filled with 0xFF when the channel uses an imported voice file and has
                // no text, so the reader sees it as empty. Every other slot starts as zeros.
                if (Global.g_using_import_voice_file[i] && (Global.g_user_customized_vp_text[i] == ""))
                {
                    for (int j = 0; j < 18; j++)
                    {
                        Global.write_user_vp_eeprom_data[j + packet_size] = 0xFF;
                    }
                }
                else
                {
                    for (int j = 0; j < 18; j++)
                    {
                        Global.write_user_vp_eeprom_data[j + packet_size] = 0;
                    }
                }

                // The text is copied over the fill, and bytes after the text keep the fill value.
                // Each slot holds up to 18 bytes.
                if (Global.g_user_customized_vp_text[i] != "")
                {
                    //UTF-8 인코딩 시, 한글, 특수문자 등이 한글자 일때와 두글자 일때 바이트 수에 차이가 발생하여 추후 문제가 될 수 있음!! 따라서, ASCII 값으로 인코딩 변환
                    data = Encoding.ASCII.GetBytes(Global.g_user_customized_vp_text[i]);

                    for (int j = 0; j < data.Length; j++)
                    {
                        Global.write_user_vp_eeprom_data[j + packet_size] = data[j];
                    }
                }
                // Moves to the next 18-byte slot whether or not text was written.
                packet_size += 18;
            }
        }
        #endregion

        #region[[주파수] - [주파수 01-99] : EEPROM 주파수 설정 메뉴 섹션 읽기
        /// <summary>
        /// Decodes one 8-byte frequency record: cnt is the record's position inside the block in
        /// eeprom_data, and freq_num is its index in the 99-entry table.
        /// </summary>
        protected void Check_Rf_Frequency_Parameter_Section(int freq_num, int cnt)
        {
            // The table has entries 0-98, so any higher index is ignored.
            if (freq_num > 98) return;

            int packet_size = 0;
            int temp;

            packet_size = cnt * 8;

            // Bit 0 of record byte 1 marks the entry as used.
            if ((eeprom_data[packet_size + 1] & 0x01) == 1)
            {
                Global.g_entire_frequency_table_on[freq_num] = true;
            }
            else
            {
                Global.g_entire_frequency_table_on[freq_num] = false;
            }

            // The frequency is a 24-bit value stored low byte first in bytes 2-4 and divided by
            // 16000. Example: 0x64, 0xE3, 0x6C give 7136100, shown as "446.006250".
            temp = Convert.ToInt32(eeprom_data[packet_size + 2] | (eeprom_data[packet_size + 3] << 8) | (eeprom_data[packet_size + 4] << 16));
            double dTemp = temp / 16000d;

            Global.g_rf_frequency[freq_num] = dTemp.ToString("0.000000", CultureInfo.CreateSpecificCulture("en-US"));

            // For CLR446 the bandwidth is always 0, whatever the stored bits say.
            if (Global.g_model_name == "CLR446")
            {
                Global.g_selectable_bandwidth[freq_num] = 0;
            }
            else
            {
                Global.g_selectable_bandwidth[freq_num] = (eeprom_data[packet_size + 5] & 0x07);
            }

            // Record byte 5 also holds companding in bit 3 and power level in bits 4-5.
            if (((eeprom_data[packet_size + 5] & 0x08) >> 3) == 1)
            {
                Global.g_companding_enable[freq_num] = 1;
            }
            else
            {
                Global.g_companding_enable[freq_num] = 0;
            }

            Global.g_selectable_power_level[freq_num] = (eeprom_data[packet_size + 5] & 0x30) >> 4;
        }
        #endregion

        #region[[주파수] - [주파수 01-99] : EEPROM 주파수 설정 메뉴 섹션 쓰기
        /// <summary>
        /// Writes all 99 records into one array, with record i at i * 8. Only bytes 1-5 of each
        /// record are set.
        /// </summary>
        protected void Set_Rf_Frequency_Parameter_Section_For_Write()
        {
            int temp;
            double temp2;
            for (int i = 0; i < 99; i++)
            {
                if (Global.g_entire_frequency_table_on[i])
                {
                    Global.write_rf_frequency_parameter_eeprom_data[(1 + i * 8)] = 1;
                }
                else
                {
                    Global.write_rf_frequency_parameter_eeprom_data[(1 + i * 8)] = 0;
                }
                // Parsed with the invariant culture, which uses '.' like the en-US formatting the
                // reader uses.
                temp2 = Double.Parse(Global.g_rf_frequency[i], CultureInfo.InvariantCulture.NumberFormat);
                // The value is multiplied by 16000 and the fraction dropped. Example: 446.00625
                // gives 7136100 (0x6CE364), stored as 0x64, 0xE3, 0x6C.
                temp = (int)(temp2 * 16000d);
                Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 2)] = (byte)(temp & 0xFF);
                Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 3)] = (byte)((temp & 0xFF00) >> 8);
                // Only three bytes are stored, so values at or above 1048.576 lose their upper
                // bits.
                Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 4)] = (byte)((temp & 0xFF0000) >> 16);

                // For CLR446 the Global bandwidth value itself is reset to 0, not only the written
                // byte.
                if (Global.g_model_name == "CLR446")
                {
                    Global.g_selectable_bandwidth[i] = 0;
                }
                // Byte 5 starts with a plain assignment of the bandwidth, so bits left from an
                // earlier write are cleared.
                Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 5)] = (byte)(Global.g_selectable_bandwidth[i]);

                if (Global.g_companding_enable[i] == 1)
                {
                    Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 5)] = (byte)(Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 5)] | 0x08);
                }
                else
                {
                    // XOR with zero leaves the byte unchanged; only the set branch alters bit 3.
                    Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 5)] = (byte)(Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 5)] ^ 0x00);
                }

                // Power level goes in bits 4-5. Example: bandwidth 2, companding on and power 1
                // give 0x02 | 0x08 | 0x10 = 0x1A.
                Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 5)] = (byte)((Global.g_selectable_power_level[i] << 4) | Global.write_rf_frequency_parameter_eeprom_data[((i * 8) + 5)]);
            }
        }
        #endregion

        #region[[라디오] : 채널 메뉴 (경로 : [라디오] - [채널])
        /// <summary>
        /// Decodes one channel record from bytes 1-28 of eeprom_data into entry ch_num of the
        /// per-channel Global arrays. The writer below uses the same offsets.
        /// </summary>
        protected void Check_Channel_Parameter_Section(int ch_num)
        {
            #region STATUS, DISABLE CHANNEL
            // Record byte 1 holds status in bit 0 and disable-channel in bit 7.
            if ((eeprom_data[1] & 0x01) == 1)
            {
                Global.g_channel_on_off[ch_num] = true;
            }
            else
            {
                Global.g_channel_on_off[ch_num] = false;
            }

            if (((eeprom_data[1] & 0x80) >> 7) == 1)
            {
                Global.g_disable_channel[ch_num] = true;
            }
            else
            {
                Global.g_disable_channel[ch_num] = false;
            }
            #endregion

            #region CHANNEL NAME
            // The channel name takes 12 bytes at offsets 2-13, padded with NULs.
            byte[] tempData = new byte[12];

            for (int i = 0; i < 12; i++)
            {
                tempData[i] = eeprom_data[i + 2];
            }

            Global.g_channel_name[ch_num] = Encoding.UTF8.GetString(tempData).Trim('\0');
            #endregion

            #region VOICE PROMPT
            // Byte 14 holds user voice prompt in bit 0, the predefined prompt in bits 1-5 (0-31)
            // and import voice file in bit 7. Example: 0x8B gives user prompt 1, predefined 5 and
            // import on.
            Global.g_enable_user_customized_vp[ch_num] = eeprom_data[14] & 0x01;

            Global.g_pre_defined_vp[ch_num] = (eeprom_data[14] & 0x3E) >> 1;

            if (((eeprom_data[14] & 0x80) >> 7) == 1)
            {
                Global.g_using_import_voice_file[ch_num] = true;
            }
            else
            {
                Global.g_using_import_voice_file[ch_num] = false;
            }
            // The import voice file name starts as the channel name.
            Global.g_import_voice_file_name[ch_num] = Global.g_channel_name[ch_num];
            #endregion

            #region BUSY CH LOCKOUT, LED COLOR, SCRAMBLE
            // Busy lockout uses bits 0-1 of byte 15. Byte 16 holds LED color in bits 0-2 and
            // scramble in bits 4-5, so 0x23 gives color 3 and scramble 2.
            Global.g_busy_channel_lockout[ch_num] = eeprom_data[15] & 0x03;

            Global.g_led_color[ch_num] = eeprom_data[16] & 0x07;
            Global.g_scramble[ch_num] = (eeprom_data[16] & 0x30) >> 4;
            #endregion

            #region SCAN LIST, DYNAMIC TALKAROUND, REPEATER ENABLED, RECEIVE ONLY
            // Byte 17 holds scan list in bits 0-1, talkaround in bit 2, repeater in bit 3 and
            // receive-only in bit 4.
            Global.g_scan_list[ch_num] = eeprom_data[17] & 0x03;

            if (((eeprom_data[17] & 0x04) >> 2) == 1)
            {
                Global.g_dynamic_talkaround[ch_num] = true;
            }
            else
            {
                Global.g_dynamic_talkaround[ch_num] = false;
            }

            if (((eeprom_data[17] & 0x08) >> 3) == 1)
            {
                Global.g_repeater_enable[ch_num] = true;
            }
            else
            {
                Global.g_repeater_enable[ch_num] = false;
            }

            if (((eeprom_data[17] & 0x10) >> 4) == 1)
            {
                Global.g_receive_only[ch_num] = true;
            }
            else
            {
                Global.g_receive_only[ch_num] = false;
            }
            #endregion

            #region RX FREQUENCY, RX PL CODE, RX CH BANDWIDTH, TALKAROUND POWER LEVEL
            // Only the low 7 bits form the channel index (0-127).
            Global.g_used_rx_channel_index[ch_num] = (eeprom_data[21] & 0x7F);
            Global.g_rx_sub_tone_set[ch_num] = eeprom_data[22];

            // For CLR446 the receive bandwidth is always 1. Byte 23 also holds the talkaround
            // power flag in bit 4.
            if (Global.g_model_name == "CLR446")
            {
                Global.g_rx_switchable_channel_bandwidth[ch_num] = 1;
            }
            else
            {
                Global.g_rx_switchable_channel_bandwidth[ch_num] = (eeprom_data[23] & 0x03);
            }

            if (((eeprom_data[23] & 0x10) >> 4) == 1)
            {
                Global.g_talkaround_power_level[ch_num] = true;
            }
            else
            {
                Global.g_talkaround_power_level[ch_num] = false;
            }
            #endregion

            #region TX FREQUENCY, TX PL CODE, TX CH BANDWIDTH, REPEATER POWER LEVEL
            // Transmit uses the same layout at bytes 26-28, but with no CLR446 override.
            Global.g_used_tx_channel_index[ch_num] = (eeprom_data[26] & 0x7F);
            Global.g_tx_sub_tone_set[ch_num] = eeprom_data[27];
            Global.g_tx_switchable_channel_bandwidth[ch_num] = (eeprom_data[28] & 0x03);

            if (((eeprom_data[28] & 0x10) >> 4) == 1)
            {
                Global.g_repeater_power_level[ch_num] = true;
            }
            else
            {
                Global.g_repeater_power_level[ch_num] = false;
            }
            #endregion
        }
        #endregion

        #region[[라디오] : 채널 메뉴 (경로 : [라디오] - [채널])
        /// <summary>
        /// Builds row ch_num of write_channel_eeprom_data from the per-channel Global arrays, at
        /// the offsets the reader decodes.
        /// </summary>
        protected void Set_Channel_Parameter_For_Write(int ch_num)
        {
            #region STATUS, DISABLE CHANNEL
            // Byte 1 is assigned first so that an old disable bit is cleared before bit 7 is set
            // again.
            if (Global.g_channel_on_off[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 1] = 1;
            }
            else
            {
                Global.write_channel_eeprom_data[ch_num, 1] = 0;
            }

            if (Global.g_disable_channel[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 1] = (byte)(Global.write_channel_eeprom_data[ch_num, 1] | 0x80);
            }
            #endregion

            #region CHANNEL NAME
            byte[] data = new byte[12];

            // The name bytes are zeroed first, so a shorter name does not keep the tail of a
            // previous one.
            for (int i = 0; i < 12; i++)
            {
                Global.write_channel_eeprom_data[ch_num, (i + 2)] = 0x00;
            }

            if (Global.g_channel_name[ch_num] != "")
            {
                data = Encoding.ASCII.GetBytes(Global.g_channel_name[ch_num]);

                // Copies the ASCII name after the zeroing; names are expected to fit the 12 bytes
                // at offsets 2-13.
                for (int i = 0; i < data.Length; i++)
                {
                    Global.write_channel_eeprom_data[ch_num, (i + 2)] = data[i];
                }
            }
            #endregion

            #region VOICE PROMPT
            // Byte 14 is rebuilt from scratch: bit 0, then the predefined prompt shifted into bits
            // 1-5, then bit 7. Example: 1, 5 and import on give 0x8B.
            if (Global.g_enable_user_customized_vp[ch_num] == 1)
            {
                Global.write_channel_eeprom_data[ch_num, 14] = 1;
            }
            else
            {
                Global.write_channel_eeprom_data[ch_num, 14] = 0;
            }

            Global.write_channel_eeprom_data[ch_num, 14] = (byte)((Global.g_pre_defined_vp[ch_num] << 1) | Global.write_channel_eeprom_data[ch_num, 14]);

            if (Global.g_using_import_voice_file[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 14] = (byte)(Global.write_channel_eeprom_data[ch_num, 14] | 0x80);
            }
            #endregion

            #region BUSY CH LOCKOUT, LED COLOR, SCRAMBLE
            // Byte 16 starts as the LED color, and scramble is ORed in from bit 4; color 3 with
            // scramble 2 gives 0x23.
            Global.write_channel_eeprom_data[ch_num, 15] = (byte)Global.g_busy_channel_lockout[ch_num];

            Global.write_channel_eeprom_data[ch_num, 16] = (byte)Global.g_led_color[ch_num];
            Global.write_channel_eeprom_data[ch_num, 16] = (byte)((Global.g_scramble[ch_num] << 4) | Global.write_channel_eeprom_data[ch_num, 16]);
            #endregion

            #region SCAN LIST, DYNAMIC TALKAROUND, REPEATER ENABLED, RECEIVE ONLY
            // Byte 17 starts as the scan list value; each true flag then ORs in its bit, and the
            // XOR with zero in the other branches changes nothing.
            Global.write_channel_eeprom_data[ch_num, 17] = (byte)Global.g_scan_list[ch_num];

            if (Global.g_dynamic_talkaround[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 17] = (byte)(Global.write_channel_eeprom_data[ch_num, 17] | 0x04);
            }
            else
            {
                Global.write_channel_eeprom_data[ch_num, 17] = (byte)(Global.write_channel_eeprom_data[ch_num, 17] ^ 0x00);
            }

            if (Global.g_repeater_enable[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 17] = (byte)(Global.write_channel_eeprom_data[ch_num, 17] | 0x08);
            }
            else
            {
                Global.write_channel_eeprom_data[ch_num, 17] = (byte)(Global.write_channel_eeprom_data[ch_num, 17] ^ 0x00);
            }

            if (Global.g_receive_only[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 17] = (byte)(Global.write_channel_eeprom_data[ch_num, 17] | 0x10);
            }
            else
            {
                Global.write_channel_eeprom_data[ch_num, 17] = (byte)(Global.write_channel_eeprom_data[ch_num, 17] ^ 0x00);
            }
            #endregion

            #region RX FREQUENCY, RX PL CODE, RX CH BANDWIDTH, TALKAROUND POWER LEVEL
            // The receive index and sub-tone each take a whole byte.
            Global.write_channel_eeprom_data[ch_num, 21] = (byte)Global.g_used_rx_channel_index[ch_num];
            Global.write_channel_eeprom_data[ch_num, 22] = (byte)Convert.ToInt16(Global.g_rx_sub_tone_set[ch_num]);

            // For CLR446 the Global receive bandwidth is set to 1 before it is written, so the
            // stored setting changes too.
            if (Global.g_model_name == "CLR446")
            {
                Global.g_rx_switchable_channel_bandwidth[ch_num] = 1;
            }
            Global.write_channel_eeprom_data[ch_num, 23] = (byte)Convert.ToInt16(Global.g_rx_switchable_channel_bandwidth[ch_num]);
            if (Global.g_talkaround_power_level[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 23] = (byte)(Global.write_channel_eeprom_data[ch_num, 23] | 0x10);
            }
            else
            {
                Global.write_channel_eeprom_data[ch_num, 23] = (byte)(Global.write_channel_eeprom_data[ch_num, 23] ^ 0x00);
            }
            #endregion

            #region TX FREQUENCY, TX PL CODE, TX CH BANDWIDTH, REPEATER POWER LEVEL
            // Transmit uses the same layout at bytes 26-28, with the repeater power flag in bit 4
            // of byte 28.
            Global.write_channel_eeprom_data[ch_num, 26] = (byte)Global.g_used_tx_channel_index[ch_num];
            Global.write_channel_eeprom_data[ch_num, 27] = (byte)Convert.ToInt16(Global.g_tx_sub_tone_set[ch_num]);

            Global.write_channel_eeprom_data[ch_num, 28] = (byte)Convert.ToInt16(Global.g_tx_switchable_channel_bandwidth[ch_num]);
            if (Global.g_repeater_power_level[ch_num])
            {
                Global.write_channel_eeprom_data[ch_num, 28] = (byte)(Global.write_channel_eeprom_data[ch_num, 28] | 0x10);
            }
            else
            {
                Global.write_channel_eeprom_data[ch_num, 28] = (byte)(Global.write_channel_eeprom_data[ch_num, 28] ^ 0x00);
            }
            #endregion
        }
        #endregion

        #region[[라디오] : 채널 메뉴] 채널 정보 읽는 함수 (경로 : [라디오] - [채널])
        /// <summary>
        /// Decodes the channel information block: escalate channel in 5 bits (0-31), timer and tone
        /// in 4 bits each, and used frequency count in 7 bits.
        /// </summary>
        protected void Check_Channel_Parameter_Information_Section()
        {
            Global.g_escalate_call_channel = eeprom_data[1] & 0x1F;
            Global.g_escalate_call_timer = eeprom_data[2] & 0x0F;
            Global.g_escalate_call_tone = eeprom_data[3] & 0x0F;
            Global.g_used_frequency_number = eeprom_data[4] & 0x7F;
        }
        #endregion

        #region[[라디오] : 채널 메뉴] 채널 정보 쓰는 함수 (경로 : [라디오] - [채널])
        /// <summary>
        /// Values are written without masks, so they must fit the field widths the reader masks
        /// with if they are to read back the same.
        /// </summary>
        protected void Set_Channel_Parameter_Information_Section_For_Write()
        {
            Global.write_channel_information_eeprom_data[1] = (byte)Global.g_escalate_call_channel;
            Global.write_channel_information_eeprom_data[2] = (byte)Global.g_escalate_call_timer;
            Global.write_channel_information_eeprom_data[3] = (byte)Global.g_escalate_call_tone;
            Global.write_channel_information_eeprom_data[4] = (byte)Global.g_used_frequency_number;
        }
        #endregion

        #region[[라디오] 채널 설정 중 이스컬레이트 콜 채널 설정 메뉴 채널에 따른 채널명 가져오는 함수 (경로 : [라디오] - [채널])
        /// <summary>
        /// Sets the escalate-call channel name from a 1-based channel number; 0 leaves the previous
        /// name in place. Channel n normally uses name index n - 1, but when the entry at n - 1 is
        /// marked disabled, the name at index n is used.
        /// </summary>
        protected void Check_Escalate_Call_Channel_Name()
        {
            if (Global.g_escalate_call_channel != 0)
            {
                if (Global.g_disable_channel[Global.g_escalate_call_channel - 1])
                {
                    Global.g_escalate_call_channel_name = Global.g_channel_name[Global.g_escalate_call_channel];
                }
                else
                {
                    Global.g_escalate_call_channel_name = Global.g_channel_name[Global.g_escalate_call_channel - 1];
                }
            }
        }
        #endregion

        #region[[음성안내 데이터] - [채널 1-16] : Import Voice file 텍스트 섹션 읽기
        /// <summary>
        /// Reads a 12-byte imported voice file name at bytes 16-27 of the record into slot ch_num,
        /// and also copies it into the matching one of sixteen named fields.
        /// </summary>
        protected void Check_Import_Voice_Data_Text_Section(int ch_num)
        {
            byte[] tempData = new byte[12];
            for (int i = 0; i < 12; i++)
            {
                tempData[i] = eeprom_data[16 + i];
            }
            Global.g_import_voice_file_name[ch_num] = Encoding.UTF8.GetString(tempData).Trim('\0');

            // Slots 0-15 map to name fields 1-16; any other ch_num updates only the array.
            switch (ch_num)
            {
                case 0: Global.g_import_voice_file_data_name_1 = Global.g_import_voice_file_name[ch_num]; break;
                case 1: Global.g_import_voice_file_data_name_2 = Global.g_import_voice_file_name[ch_num]; break;
                case 2: Global.g_import_voice_file_data_name_3 = Global.g_import_voice_file_name[ch_num]; break;
                case 3: Global.g_import_voice_file_data_name_4 = Global.g_import_voice_file_name[ch_num]; break;
                case 4: Global.g_import_voice_file_data_name_5 = Global.g_import_voice_file_name[ch_num]; break;
                case 5: Global.g_import_voice_file_data_name_6 = Global.g_import_voice_file_name[ch_num]; break;
                case 6: Global.g_import_voice_file_data_name_7 = Global.g_import_voice_file_name[ch_num]; break;
                case 7: Global.g_import_voice_file_data_name_8 = Global.g_import_voice_file_name[ch_num]; break;
                case 8: Global.g_import_voice_file_data_name_9 = Global.g_import_voice_file_name[ch_num]; break;
                case 9: Global.g_import_voice_file_data_name_10 = Global.g_import_voice_file_name[ch_num]; break;
                case 10: Global.g_import_voice_file_data_name_11 = Global.g_import_voice_file_name[ch_num]; break;
                case 11: Global.g_import_voice_file_data_name_12 = Global.g_import_voice_file_name[ch_num]; break;
                case 12: Global.g_import_voice_file_data_name_13 = Global.g_import_voice_file_name[ch_num]; break;
                case 13: Global.g_import_voice_file_data_name_14 = Global.g_import_voice_file_name[ch_num]; break;
                case 14: Global.g_import_voice_file_data_name_15 = Global.g_import_voice_file_name[ch_num]; break;
                case 15: Global.g_import_voice_file_data_name_16 = Global.g_import_voice_file_name[ch_num]; break;
                default: break;
            }
        }
        #endregion

        #region[[음성안내 데이터] - [채널 1-16] : Import Voice file 텍스트 섹션 쓰기
        /// <summary>
        /// Clears the 256-byte row ch_num of write_import_voice_data_name_and_length, then writes
        /// the ASCII name from byte 16. Every other byte of the row stays zero here, and an empty
        /// name leaves the whole row zero.
        /// </summary>
        protected void Set_Check_Import_Voice_Data_Text_Section_For_Write(int ch_num)
        {
            byte[] data = new byte[12];

            for (int i = 0; i < 256; i++)
            {
                Global.write_import_voice_data_name_and_length[ch_num, i] = 0x00;
            }

            if (Global.g_import_voice_file_name[ch_num] != "")
            {
                data = Encoding.ASCII.GetBytes(Global.g_import_voice_file_name[ch_num]);
                for (int i = 0; i < data.Length; i++)
                {
                    Global.write_import_voice_data_name_and_length[ch_num, 16 + i] = data[i];
                }
            }
        }
        #endregion
    }
}
