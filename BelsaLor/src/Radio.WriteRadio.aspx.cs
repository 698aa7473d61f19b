/*
 * Two static web methods drive a radio over a serial port. Each call creates a throwaway Radio
 * page instance and uses its serial helper for the protocol. CheckRadioBeforeWrite reads the
 * radio's serial number and stored password, compares them with shared Global values, and answers
 * with a status word or the radio's password. SendWriteRadio enters read mode and checks the model
 * bit in the first EEPROM block against Global.g_model_name. It then switches to write mode and
 * writes the settings, frequency, channel and prompt-text EEPROM blocks in address order. Finally
 * it raises the port speed, rewrites the 16 voice prompt slots, resets the radio, and reports its
 * position through changeProgressPercent and the static progressPercent.
 */
using BelsaLor.Applications.serialProcess;
using BelsaLor.Applications.basepage;
using System;
using System.IO.Ports;
using System.Text;
using System.Web;
using System.Web.Services;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        /// <summary>
        /// Returns "fail_serial" when the port check fails or no serial number arrives. Returns
        /// "no_password" when the radio reports an empty password or one equal to
        /// Global.g_codeplug_password. Otherwise it returns the radio's own password string. Only
        /// comport_name of the first array element in Products is used.
        /// </summary>
        [WebMethod]
        public static string CheckRadioBeforeWrite(object Products)
        {
            // Index into the Global profile arrays for the radio just read. It stays 0 when
            // nothing matches, and a match at index 0 also leaves it 0, so both cases take the
            // same branches below.
            int read_password_num = 0;
            // Retry counter shared by both send loops and not reset between them, so tries spent
            // on the serial number reduce the tries left for the password.
            int max_num = 0;
            string ret_str = null;

            // Products arrives as an object graph from the ASP.NET AJAX deserializer. Serializing
            // it back to JSON and parsing it with Newtonsoft gives indexable access. The payload
            // has to be a JSON array, since JArray.Parse throws on anything else.
            var products = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            Newtonsoft.Json.Linq.JArray jObj = Newtonsoft.Json.Linq.JArray.Parse(products);

            // The page instance exists only so this static method can reach instance members such
            // as serial and CheckSerialPort.
            Radio p = new Radio();

           // An empty array makes jObj[0] throw. A missing comport_name key yields null through
           // the explicit string cast.
           string ret_comport_str = (string)jObj[0]["comport_name"];

            if (p.CheckSerialPort(ret_comport_str) == false)
            {
                p.serial.closeSerialPort();
                return "fail_serial";
            }

            // The limit is tested after each send, so sends are made with max_num at 0, 1, 2 and
            // 3, and after the fourth the port is closed and fail_serial returned. A null reply
            // means no answer; any string, including an empty one, ends the loop.
            do
            {
                ret_str = p.serial.Send_SerialNumber_String();
                if (max_num > 2)
                {
                    max_num = 0;
                    p.serial.closeSerialPort();
                    return "fail_serial";
                }
                max_num++;
            } while (ret_str == null);


            if (ret_str != null)
            {
                System.Console.WriteLine("Radio 연결 확인 완료!");
                // The serial number is stored globally and becomes the key for the profile lookup
                // below.
                Global.g_serial_number = ret_str;

                // A null name array skips the scan, leaving read_password_num at 0.
                if (Global.g_read_radio_profile_name != null)
                {
                    // Every entry is checked without breaking, so with duplicate names the last
                    // matching index wins. Example: names A, B, A with serial A give 2.
                    for (int i = 0; i < Global.g_read_radio_profile_name.Length; i++)
                    {
                        if (Global.g_read_radio_profile_name[i] == Global.g_serial_number)
                        {
                            read_password_num = i;
                        }
                    }
                }

            }
            // Asks the radio for its stored password. If the serial number came back on the first
            // try, max_num is 1 here, so this loop sends at most four times (max_num 1 to 4)
            // before breaking.
            do
            {
                ret_str = p.serial.Send_CheckPassword_String();
                if (max_num > 3)
                {
                    max_num = 0;
                    p.serial.closeSerialPort();
                    break;
                }
                max_num++;
            } while (ret_str == null);

            // A radio that never answered the password request has no password to report.
            if (ret_str == null)
            {
                return "fail_serial";
            }

            // The port is released before the reply is interpreted; no further serial traffic
            // follows in this method.
            p.serial.closeSerialPort();
            // An empty reply is treated as a radio with no password. Every branch here returns
            // "no_password", and only the inner compare decides whether the matched profile is
            // flagged.
            if (ret_str == "")
            {
                if(read_password_num == 0)
                {
                    return "no_password";
                } else
                {
                    // For a matched profile at index 1 or above, an empty password that differs
                    // from Global.g_codeplug_password marks that profile in
                    // Global.g_check_read_password before returning.
                    if(ret_str != Global.g_codeplug_password)
                    {
                        Global.g_check_read_password[read_password_num] = true;
                        return "no_password";
                    } else
                    {
                        return "no_password";
                    }
                    
                }
                
            }
            else
            {
                // A non-empty password equal to the codeplug password needs no prompt, so
                // "no_password" is returned. A different one is handed back to the caller, and a
                // matched profile at index 1 or above is flagged first.
                if (ret_str != Global.g_codeplug_password)
                {
                    if (read_password_num == 0)
                    {
                        return ret_str;
                    }
                    else
                    {
                        Global.g_check_read_password[read_password_num] = true;
                        return ret_str;
                    }
                }
                else
                {
                    return "no_password";
                }
            }

        }

        /// <summary>
        /// Writes the whole configuration and returns "Success", "Fail" or "NotMatchModel". Steps
        /// run in a fixed order: read mode, serial number, model check, codeplug version, write
        /// mode, EEPROM blocks at the normal speed, speed change, voice prompts, and a final reset.
        /// Each Set_..._For_Write call fills its Global buffer right before that buffer is sent.
        /// </summary>
        [WebMethod]
        public static string SendWriteRadio(object Products)
        {
            // Channel index 0 to 15. It is passed to both Set_Channel_Parameter_For_Write and
            // Send_WriteEepromFor2Arrange for the same block.
            int voice_prompt_num = 0;
            int ret_val = 0;
            // Shared retry counter for every send loop. Each loop resets it afterwards, so the
            // next command gets its full count of tries.
            int max_num = 0;
            // Byte offset into the Global source buffer of a multi-block section. It grows by 32
            // per block and is reset before the prompt-text section.
            int read_offset = 0;
            int model_name_ret = 0;
            string ret_str = null;

            byte high_address = 0;
            byte low_address = 0;
            // 32-byte scratch block reused for every slice of the frequency and prompt-text
            // buffers; its size equals the 0x20 address step of the write loops.
            byte[] radio_contact_write_data = new byte[32];
            // vp_text_buffer receives the ASCII bytes of a prompt label. add_vp_text_buffer is the
            // fixed 18-byte form sent to the radio, truncated or zero-padded.
            byte[] vp_text_buffer = new byte[18];
            byte[] add_vp_text_buffer = new byte[18];

            bool fast_mode_change = false;

            var products = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            Newtonsoft.Json.Linq.JArray jObj = Newtonsoft.Json.Linq.JArray.Parse(products);

            Radio p = new Radio();

            // The port is closed on every way out, also when a check fails or a step throws.
            try
            {
                string ret_comport_str = (string)jObj[0]["comport_name"];
                // Progress is reported as a position out of a total. This first call uses a total of
                // 1000, while every later call uses 70288.
                p.changeProgressPercent(0, 1000);

                // Fails before any radio command is sent.
                if (p.CheckSerialPort(ret_comport_str) == false)
                {
                    return "Fail";
                }

                // Retry pattern used by every command below. The count is tested after each send, so a
                // command that keeps failing is sent six times (max_num 0 to 5), then the port is
                // closed and the loop exits. A negative ret_val is the failure signal; zero or above
                // ends the loop.
                do
                {
                    ret_val = p.serial.Send_ReadCodeplugMode();
                    if (max_num > 4)
                    {
                        max_num = 0;
                        p.serial.closeSerialPort();
                        break;
                    }
                    max_num++;
                } while (ret_val < 0);
                max_num = 0;

                // progressPercent is static, so setting it to 100 changes a value shared by every
                // caller and marks the run as ended even though it failed.
                if (ret_val < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }


                System.Console.WriteLine("Radio 연결 확인 완료!");

                // Uses the limit max_num > 3, so the serial number is requested at most five times.
                // Running out of tries ends the write, as for the other commands.
                do
                {
                    ret_str = p.serial.Send_SerialNumber_String();
                    if (max_num > 3)
                    {
                        max_num = 0;
                        p.serial.closeSerialPort();
                        break;
                    }
                    max_num++;
                } while (ret_str == null);

                if (ret_str == null)
                {
                    progressPercent = 100;
                    return "Fail";
                }

                // The received serial number updates Global.g_serial_number.
                if (ret_str != null)
                {
                    System.Console.WriteLine("Radio 연결 확인 완료!");
                    Global.g_serial_number = ret_str;

                    // Every profile whose name equals the serial number is marked true in
                    // Global.g_read_radio_check_password. Unlike CheckRadioBeforeWrite, all matches are
                    // marked, not just the last.
                    if (Global.g_read_radio_profile_name != null)
                    {
                        for (int i = 0; i < Global.g_read_radio_profile_name.Length; i++)
                        {
                            if (Global.g_read_radio_profile_name[i] == Global.g_serial_number)
                            {
                                if (Global.g_read_radio_check_password[i] == false)
                                {
                                    Global.g_read_radio_check_password[i] = true;
                                }
                            }
                        }
                    }
                }

                max_num = 0;
                do
                {
                    // Reads EEPROM block (1, 0). The reply is fetched afterwards with GetReceiveData,
                    // so that call has to follow a successful read.
                    ret_val = p.serial.Send_ReadEeprom(1, 0);
                    if (max_num > 4)
                    {
                        max_num = 0;
                        p.serial.closeSerialPort();
                        break;
                    }
                    max_num++;
                } while (ret_val < 0);
                max_num = 0;

                if (ret_val < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }
                p.eeprom_data = p.serial.GetReceiveData();


                // Bit 0 of byte 6 of that block selects the model branch: 0 must pair with the first
                // model name below and 1 with the second. Example: byte 6 = 0x03 gives 1. The received
                // block needs at least 7 bytes.
                model_name_ret = 0x01 & p.eeprom_data[6];

                if (model_name_ret == 0)
                {
                    // A model mismatch stops the run before write mode is entered. The radio gets a
                    // reset command, progress is cleared, the port is closed and NotMatchModel is
                    // returned.
                    if (Global.g_model_name != "CLR446")
                    {
                        do
                        {
                            ret_val = p.serial.Send_ResetMode();
                            if (max_num > 4)
                            {
                                max_num = 0;
                                p.serial.closeSerialPort();
                                break;
                            }
                            max_num++;
                        } while (ret_val < 0);
                        max_num = 0;


                        if (ret_val < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }

                        // Position 0 out of 70288 clears the progress position, and progressPercent =
                        // 100 then marks the run as ended.
                        p.changeProgressPercent(0, 70288);
                        p.serial.closeSerialPort();
                        progressPercent = 100;
                        return "NotMatchModel";
                    }

                }
                else
                {
                    // Same sequence as the branch above, for a radio whose model bit is 1.
                    if (Global.g_model_name != "CLR PLUS")
                    {
                        do
                        {
                            ret_val = p.serial.Send_ResetMode();
                            if (max_num > 4)
                            {
                                max_num = 0;
                                p.serial.closeSerialPort();
                                break;
                            }
                            max_num++;
                        } while (ret_val < 0);
                        max_num = 0;


                        if (ret_val < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }

                        p.changeProgressPercent(0, 70288);
                        p.serial.closeSerialPort();
                        progressPercent = 100;
                        return "NotMatchModel";
                    }
                }

                do
                {
                    // The codeplug version is stored in Global.g_codeplug_version. With no reply after
                    // six sends, ret_str stays null and the else branch returns Fail.
                    ret_str = p.serial.Send_CodeplugVersion_String();
                    if (max_num > 4)
                    {
                        max_num = 0;
                        p.serial.closeSerialPort();
                        break;
                    }
                    max_num++;
                } while (ret_str == null);
                max_num = 0;

                if (ret_str != null)
                {
                    System.Console.WriteLine("Radio 연결 확인 완료!");
                    Global.g_codeplug_version = ret_str;
                } else
                {
                    progressPercent = 100;
                    return "Fail";
                }

                do
                {
                    // Write mode is entered only after the model check, so a radio of the wrong model
                    // never reaches it.
                    ret_val = p.serial.Send_WriteCodeplugMode();
                    if (max_num > 4)
                    {
                        max_num = 0;
                        p.serial.closeSerialPort();
                        break;
                    }
                    max_num++;
                } while (ret_val < 0);
                max_num = 0;

                if (ret_val < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }
                System.Console.WriteLine("Radio 연결 확인 완료!");


                // EEPROM loop over 0x200 to 0x6E0 in 32-byte steps, splitting each address into two
                // bytes. For 0x3A0, high_address = 0x03 and low_address = 0xA0. Only 0x200 to 0x260
                // and 0x3A0 upward have a branch; the nine addresses 0x280 to 0x380 send nothing but
                // still advance progress.
                for (int i = 0x200; i < 0x700; i += 0x20)
                {
                    high_address = (byte)(i >> 8);
                    low_address = (byte)(i & 0x00FF);
                    max_num = 0;

                    // The address doubles as the progress position, so this phase covers positions
                    // 0x200 to 0x6E0 of 70288.
                    p.changeProgressPercent(i, 70288);

                    // Each of the four radio-wide settings blocks, at 0x200, 0x220, 0x240 and 0x260,
                    // has its own encoder and Global buffer. The encoder is called just before its
                    // send.
                    if (i == 0x200)
                    {
                        p.Set_Radio_Wide_Setting_Parameter_For_Write_Part1();
                        do
                        {
                            ret_val = p.serial.Send_WriteEeprom(high_address, low_address, Global.write_radio_wide_setting_parameter_data_1);
                            if (max_num > 4)
                            {
                                max_num = 0;
                                p.serial.closeSerialPort();
                                break;
                            }
                            max_num++;
                        } while (ret_val < 0);
                        max_num = 0;

                        if (ret_val < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }
                        System.Console.WriteLine("Radio 연결 확인 완료!");


                    }
                    else if (i == 0x220)
                    {
                        p.Set_Radio_Wide_Setting_Parameter_For_Write_Part2();
                        do
                        {
                            ret_val = p.serial.Send_WriteEeprom(high_address, low_address, Global.write_radio_wide_setting_parameter_data_2);
                            if (max_num > 4)
                            {
                                max_num = 0;
                                p.serial.closeSerialPort();
                                break;
                            }
                            max_num++;
                        } while (ret_val < 0);
                        max_num = 0;

                        if (ret_val < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }
                        System.Console.WriteLine("Radio 연결 확인 완료!");

                    }
                    else if (i == 0x240)
                    {
                        p.Set_Radio_Wide_Setting_Parameter_For_Write_Part3();
                        do
                        {
                            ret_val = p.serial.Send_WriteEeprom(high_address, low_address, Global.write_radio_wide_setting_parameter_data_3);
                            if (max_num > 4)
                            {
                                max_num = 0;
                                p.serial.closeSerialPort();
                                break;
                            }
                            max_num++;
                        } while (ret_val < 0);
                        max_num = 0;

                        if (ret_val < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }
                        System.Console.WriteLine("Radio 연결 확인 완료!");

                    }
                    else if (i == 0x260)
                    {
                        p.Set_Radio_Wide_Setting_Parameter_For_Write_Part4();
                        do
                        {
                            ret_val = p.serial.Send_WriteEeprom(high_address, low_address, Global.write_radio_wide_setting_parameter_data_4);
                            if (max_num > 4)
                            {
                                max_num = 0;
                                p.serial.closeSerialPort();
                                break;
                            }
                            max_num++;
                        } while (ret_val < 0);
                        max_num = 0;

                        if (ret_val < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }
                        System.Console.WriteLine("Radio 연결 확인 완료!");

                    }
                    else if (i >= 0x3A0)
                    {
                        // The frequency section spans 27 blocks, 0x3A0 to 0x6E0, taken in order from
                        // Global.write_rf_frequency_parameter_eeprom_data. Its encoder runs once, at
                        // the first block. The source buffer must hold at least 27 × 32 = 864 bytes.
                        if (i == 0x3A0)
                        {
                            p.Set_Rf_Frequency_Parameter_Section_For_Write();

                        }
                        // Copies the current 32-byte slice. read_offset is 0 on entry to this section
                        // because no earlier branch advances it, so block 0x3C0 takes bytes 32 to 63.
                        for (int j = 0; j < 32; j++)
                        {
                            radio_contact_write_data[j] = Global.write_rf_frequency_parameter_eeprom_data[j + read_offset];
                        }

                        read_offset += 32;
                        do
                        {
                            ret_val = p.serial.Send_WriteEeprom(high_address, low_address, radio_contact_write_data);
                            if (max_num > 4)
                            {
                                max_num = 0;
                                p.serial.closeSerialPort();
                                break;
                            }
                            max_num++;
                        } while (ret_val < 0);
                        max_num = 0;

                        if (ret_val < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }
                        System.Console.WriteLine("Radio 연결 확인 완료!");
                    }

                }

                // Channel information goes to 0x0700 as one write of the whole Global buffer. This
                // sits after the frequency section, which ends at 0x6FF, and 16 bytes before the
                // channel blocks at 0x710.
                p.Set_Channel_Parameter_Information_Section_For_Write();
                do
                {
                    ret_val = p.serial.Send_WriteEeprom(0x07, 0x00, Global.write_channel_information_eeprom_data);
                    if (max_num > 4)
                    {
                        max_num = 0;
                        p.serial.closeSerialPort();
                        break;
                    }
                    max_num++;
                } while (ret_val < 0);
                max_num = 0;

                if (ret_val < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }

                System.Console.WriteLine("Radio 연결 확인 완료!");



                // Sixteen channel blocks, 0x710 to 0x8F0, one for each voice_prompt_num from 0 to 15.
                // The index is incremented only after a successful write, so address and index stay in
                // step. Example: 0x730 is written with index 1.
                for (int i = 0x710; i < 0x910; i += 0x20)
                {
                    high_address = (byte)(i >> 8);
                    low_address = (byte)(i & 0x00FF);

                    p.changeProgressPercent(i, 70288);
                    p.Set_Channel_Parameter_For_Write(voice_prompt_num);
                    do
                    {
                        // Unlike the plain EEPROM writes, this send takes the channel index as well as
                        // the address and the freshly encoded Global.write_channel_eeprom_data.
                        ret_val = p.serial.Send_WriteEepromFor2Arrange(high_address, low_address, voice_prompt_num, Global.write_channel_eeprom_data);
                        if (max_num > 4)
                        {
                            max_num = 0;
                            p.serial.closeSerialPort();
                            break;

                        }
                        max_num++;
                    } while (ret_val < 0);
                    max_num = 0;

                    if (ret_val < 0)
                    {
                        progressPercent = 100;
                        return "Fail";
                    }
                    voice_prompt_num += 1;
                    System.Console.WriteLine("Radio 연결 확인 완료!");


                }

                // Prompt-text section. read_offset restarts at 0 for Global.write_user_vp_eeprom_data,
                // which the encoder fills once before the nine blocks 0xAD0 to 0xBD0 are sent, 288
                // bytes in all.
                read_offset = 0;
                p.Set_User_Customized_Vp_Text_Section_For_Write();

                for (int i = 0xAD0; i < 0xBF0; i += 0x20)
                {
                    high_address = (byte)(i >> 8);
                    low_address = (byte)(i & 0x00FF);

                    p.changeProgressPercent(i, 70288);

                    for (int j = 0; j < 32; j++)
                    {
                        radio_contact_write_data[j] = Global.write_user_vp_eeprom_data[j + read_offset];
                    }
                    read_offset += 32;
                    do
                    {
                        ret_val = p.serial.Send_WriteEeprom(high_address, low_address, radio_contact_write_data);
                        if (max_num > 4)
                        {
                            max_num = 0;
                            p.serial.closeSerialPort();
                            break;
                        }
                        max_num++;
                    } while (ret_val < 0);
                    max_num = 0;

                    if (ret_val < 0)
                    {
                        progressPercent = 100;
                        return "Fail";
                    }

                    System.Console.WriteLine("Radio 연결 확인 완료!");



                }


                fast_mode_change = true;
                if (fast_mode_change == true)
                {
                    // Progress for the prompt phase starts at 0xBF0 (3056), just past the last
                    // prompt-text block, and grows per slot below.
                    int max_progress = 0xBF0;

                    do
                    {
                        // The radio is told to change its serial speed, then the current port is
                        // closed, then CheckFastSerialPort reopens p.selected_comport. The speed
                        // command has to go out over the port before it is closed.
                        ret_val = p.serial.Send_ChangeSerialBps();
                        if (max_num > 4)
                        {
                            max_num = 0;
                            p.serial.closeSerialPort();
                            break;
                        }
                        max_num++;
                    } while (ret_val < 0);
                    max_num = 0;

                    if (ret_val < 0)
                    {
                        progressPercent = 100;
                        return "Fail";
                    }
                    System.Console.WriteLine("Radio 연결 확인 완료!");
                    p.serial.closeSerialPort();

                    // All voice prompt traffic below uses the reopened port.
                    if (p.CheckFastSerialPort(p.selected_comport) == false)
                    {
                        return "Fail";
                    }
                    max_num = 0;

                    // Each of the 16 prompt slots takes at most one branch, in priority order. Custom
                    // text wins over an imported file or a removal, because the first two branches
                    // require empty text. Slots matching none are left untouched apart from progress.
                    // The radio numbers slots from 1, hence i + 1 in every prompt command.
                    for (int i = 0; i < 16; i++)
                    {
                        if ((Global.g_using_import_voice_file[i] == true) && (Global.g_user_customized_vp_text[i] == ""))
                        {
                            do
                            {
                                // Every branch erases the slot's area before writing anything to it.
                                ret_val = p.serial.Send_EraseVoicePromptArea(i + 1);
                                if (max_num > 4)
                                {
                                    max_num = 0;
                                    p.serial.closeSerialPort();
                                    break;
                                }
                                max_num++;
                            } while (ret_val < 0);
                            max_num = 0;

                            if (ret_val < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }

                            System.Console.WriteLine("Radio 연결 확인 완료!");

                            int check = 0x00;
                            string str = "";

                            // Fills all 0xFF00 bytes of the staging buffer with 0xFF first. Bytes past
                            // the converted data, or all of them when no stored name matches, then read
                            // as 0xFF for the blank-page test below.
                            for (int j = 0; j < 0xff00; j++)
                            {
                                Global.g_import_voice_file_data_real[j] = 0xFF;


                            }

                            // The slot's file name is looked up among the 16 stored imported files,
                            // and the first equal name selects the hex-string array to convert. If
                            // none matches, str stays empty: an all-zero label is sent, and the first
                            // page is all 0xFF, so no audio pages are written.
                            if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_1)
                            {
                                str = Global.g_import_voice_file_name[i];

                                // Each element is a hex string converted with Convert.ToByte(..., 16),
                                // so a malformed one throws FormatException. check counts the current
                                // run of 0xFF bytes, and the copy stops once that run exceeds 255, or
                                // after 0xFF00 elements. Example: after 0x12 come 256 bytes of 0xFF;
                                // check reaches 256 on the last one and the loop breaks.
                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_1[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_2)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_2[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }
                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_3)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_3[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }
                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_4)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_4[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_5)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_5[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }

                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_6)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_6[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_7)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_7[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_8)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_8[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }


                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_9)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_9[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_10)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_10[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_11)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_11[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_12)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_12[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_13)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_13[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_14)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_14[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_15)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_15[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }
                            }
                            else if (Global.g_import_voice_file_name[i] == Global.g_import_voice_file_data_name_16)
                            {
                                str = Global.g_import_voice_file_name[i];

                                for (int j = 0; j < 0xff00; j++)
                                {
                                    Global.g_import_voice_file_data_real[j] = Convert.ToByte(Global.g_import_voice_file_data_16[j], 16);
                                    if (Global.g_import_voice_file_data_real[j] == 0xFF)
                                        check++;
                                    else
                                        check = 0x00;
                                    if (check > 0xFF)
                                    {
                                        check = 0x00;
                                        break;
                                    }

                                }

                            }
                            // Encoding.ASCII maps characters outside ASCII to '?'. The bytes are then
                            // cut or zero-padded to exactly 18. Example: a 20-character name keeps its
                            // first 18 bytes; a 5-character name gets 13 zero bytes.
                            vp_text_buffer = Encoding.ASCII.GetBytes(str);
                            if (vp_text_buffer != null)
                            {
                                for (int j = 0; j < 18; j++)
                                {
                                

                                    if (j < vp_text_buffer.Length)
                                    {
                                        add_vp_text_buffer[j] = vp_text_buffer[j];
                                    }
                                    else
                                    {
                                        add_vp_text_buffer[j] = 0;
                                    }
                                }

                                do
                                {
                                    // The label is sent before the audio pages and the head update
                                    // comes last, so the slot header is written only after its data.
                                    ret_val = p.serial.Send_UpdateVoicePromptText((i + 1), add_vp_text_buffer);
                                    if (max_num > 4)
                                    {
                                        max_num = 0;
                                        p.serial.closeSerialPort();
                                        break;
                                    }
                                    max_num++;
                                } while (ret_val < 0);
                                max_num = 0;

                                if (ret_val < 0)
                                {
                                    progressPercent = 100;
                                    return "Fail";
                                }
                                System.Console.WriteLine("Radio 연결 확인 완료!");
                                // Audio is sent in 256-byte pages from offset 0. check is reset per
                                // page, so it counts the 0xFF bytes of that page alone. A page of 256
                                // bytes of 0xFF (check 256 > 255) ends the transfer. Example: a page
                                // with 255 bytes of 0xFF and one 0x00 has check 255 and is still sent.
                                check = 0x00;
                                for (int j = 0; j < 0xff00; j += 0x100)
                                {
                                    for (int k = 0; k < 0x100; k++)
                                    {
                                        if (Global.g_import_voice_file_data_real[k + j] == 0xFF)
                                            check++;
                                    }
                                    if (check > 0xFF)
                                    {
                                        break;
                                    }
                                    // write_data_buffer is reused for every page and must hold at
                                    // least 256 bytes.
                                    for (int k = 0; k < 0x100; k++)
                                    {
                                        p.write_data_buffer[k] = Global.g_import_voice_file_data_real[k + j];

                                    }


                                    do
                                    {
                                        ret_val = p.serial.Send_WriteVoicePromptData((i + 1), p.write_data_buffer);
                                        if (max_num > 4)
                                        {
                                            max_num = 0;
                                            p.serial.closeSerialPort();
                                            break;
                                        }
                                        max_num++;
                                    } while (ret_val < 0);
                                    check = 0x00;
                                    max_num = 0;

                                    if (ret_val < 0)
                                    {
                                        progressPercent = 100;
                                        return "Fail";
                                    }
                                    System.Console.WriteLine("Radio 연결 확인 완료!");
                                }
                                do
                                {
                                    // The head update closes the slot after its pages; max_progress
                                    // then gains 0x100 for a written prompt.
                                    ret_val = p.serial.Send_UpdateVoicePromptHead((i + 1));
                                    if (max_num > 4)
                                    {
                                        max_num = 0;
                                        p.serial.closeSerialPort();
                                        break;
                                    }
                                    max_num++;
                                } while (ret_val < 0);
                                max_num = 0;

                                if (ret_val < 0)
                                {
                                    progressPercent = 100;
                                    return "Fail";
                                }
                                System.Console.WriteLine("Radio 연결 확인 완료!");
                                max_progress += 0x100;
                            }
                        }
                        else if ((Global.g_remove_import_voice_file[i] == true) && (Global.g_user_customized_vp_text[i] == ""))
                        {
                            // Removal branch: an imported file marked for removal, with no custom
                            // text, only gets its area erased. No label, data or head is sent.
                            do
                            {
                                ret_val = p.serial.Send_EraseVoicePromptArea(i + 1);
                                if (max_num > 4)
                                {
                                    max_num = 0;
                                    p.serial.closeSerialPort();
                                    break;
                                }
                                max_num++;
                            } while (ret_val < 0);
                            max_num = 0;

                            if (ret_val < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }
                            System.Console.WriteLine("Radio 연결 확인 완료!");
                        }
                        else if (Global.g_user_customized_vp_text[i] != "")
                        {
                            // Custom text branch. After erasing, the text is sent as the label, then
                            // OutputWavFile is called with the slot and text.
                            // p.write_voice_prompt_data is read right after that call, so
                            // OutputWavFile has to fill it before the page loop.
                            do
                            {
                                ret_val = p.serial.Send_EraseVoicePromptArea(i + 1);
                                if (max_num > 4)
                                {
                                    max_num = 0;
                                    p.serial.closeSerialPort();
                                    break;
                                }
                                max_num++;
                            } while (ret_val < 0);
                            max_num = 0;

                            if (ret_val < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }
                            System.Console.WriteLine("Radio 연결 확인 완료!");

                            // The slot's own custom text becomes the label, with the same ASCII
                            // conversion and 18-byte padding as an imported file name.
                            vp_text_buffer = Encoding.ASCII.GetBytes(Global.g_user_customized_vp_text[i]);
                            if (vp_text_buffer != null)
                            {
                                for (int j = 0; j < 18; j++)
                                {
                        

                                    if (j < vp_text_buffer.Length)
                                    {
                                        add_vp_text_buffer[j] = vp_text_buffer[j];
                                    }
                                    else
                                    {
                                        add_vp_text_buffer[j] = 0;
                                    }
                                }
                                do
                                {
                                    ret_val = p.serial.Send_UpdateVoicePromptText((i + 1), add_vp_text_buffer);
                                    if (max_num > 4)
                                    {
                                        max_num = 0;
                                        p.serial.closeSerialPort();
                                        break;
                                    }
                                    max_num++;
                                } while (ret_val < 0);
                                max_num = 0;

                                if (ret_val < 0)
                                {
                                    progressPercent = 100;
                                    return "Fail";
                                }
                                System.Console.WriteLine("Radio 연결 확인 완료!");


                                p.OutputWavFile(i, Global.g_user_customized_vp_text[i]);

                                // Unlike imported audio, every page is sent, with no blank-page stop.
                                // Each page copies 256 bytes, so the data length has to be a multiple
                                // of 0x100, or the last copy indexes past its end.
                                for (int j = 0; j < p.write_voice_prompt_data.Length; j += 0x100)
                                {
                                    for (int k = 0; k < 0x100; k++)
                                    {
                                        p.write_data_buffer[k] = p.write_voice_prompt_data[k + j];

                                    }


                                    do
                                    {
                                        ret_val = p.serial.Send_WriteVoicePromptData((i + 1), p.write_data_buffer);
                                        if (max_num > 4)
                                        {
                                            max_num = 0;
                                            p.serial.closeSerialPort();
                                            break;
                                        }
                                        max_num++;
                                    } while (ret_val < 0);
                                    max_num = 0;

                                    if (ret_val < 0)
                                    {
                                        progressPercent = 100;
                                        return "Fail";
                                    }
                                    System.Console.WriteLine("Radio 연결 확인 완료!");

                                }

                                // Clearing the imported-file flag means a later write of this slot
                                // skips the imported-file branch unless the flag is set again.
                                Global.g_using_import_voice_file[i] = false;
                                do
                                {
                                    ret_val = p.serial.Send_UpdateVoicePromptHead((i + 1));
                                    if (max_num > 4)
                                    {
                                        max_num = 0;
                                        p.serial.closeSerialPort();
                                        break;
                                    }
                                    max_num++;
                                } while (ret_val < 0);
                                max_num = 0;

                                if (ret_val < 0)
                                {
                                    progressPercent = 100;
                                    return "Fail";
                                }
                                System.Console.WriteLine("Radio 연결 확인 완료!");

                                max_progress += 0x100;

                            }
                        }

                        // Every slot adds 0xBF0 (3056), written or not, plus 0x100 for each written
                        // prompt. Example: slot 0 with audio moves the position from 3056 to 3056 +
                        // 256 + 3056 = 6368. Sixteen slots end between 51952 and 56048, below the
                        // total.
                        max_progress += 0xBF0;
                        p.changeProgressPercent(max_progress, 70288);

                    }
                }

                // Progress is set to the full total, 70288 of 70288, before the closing reset, since
                // the prompt phase alone stops short of it.
                p.changeProgressPercent(70288, 70288);

                do
                {
                    // The reset follows all writes. A failure here still returns Fail, although the
                    // configuration and prompts have already been sent.
                    ret_val = p.serial.Send_ResetMode();
                    if (max_num > 4)
                    {
                        max_num = 0;
                        p.serial.closeSerialPort();
                        break;
                    }
                    max_num++;
                } while (ret_val < 0);
                max_num = 0;

                if (ret_val < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }
                p.serial.closeSerialPort();
                // Position 0 clears the progress for the next run after a successful write.
                p.changeProgressPercent(0, 70288);

                return "Success";
            }
            finally
            {
                p.serial.closeSerialPort();
            }
        }
    }
}
