/*
 * Reads a radio's memory over a serial link into one byte image, saves it and returns a list entry
 * for the page. SendReadRadio opens the requested port, checks the serial number, firmware and
 * codeplug versions, and switches the radio to read mode. It then reads settings, channels, prompt
 * texts and a general area by address, storing each block in Global arrays and at a moving cursor
 * in Global.g_radio_data. It reopens the port through CheckFastSerialPort for sixteen voice prompt
 * files, resets the radio's mode, writes the image to a file named by serial number and records
 * that number in SQLite. Each exchange is retried, and a final failure ends the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Web.Services;
using BelsaLor.Applications.basepage;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using System.Data;


namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        /// <summary>
        /// Runs the whole read in one call and returns object. Usually that is an array holding one
        /// read_radio_data whose status is "Fail", "SerialNumberFail" or "Success", but after a
        /// failed speed change or fast reopen it is the bare string "Fail". The data read is kept
        /// in static Global members rather than returned, so each call overwrites the previous
        /// radio's data. The stages must run in this order: the radio is put in read mode before
        /// any address read and reset only at the end.
        /// </summary>
        [WebMethod]
        public static object SendReadRadio(object Products)
        {
            // Result of each address or mode command. A negative value means that attempt failed;
            // zero or more means the radio answered.
            int receiveByte;
            // Attempt counter shared by every retry loop below. Each loop starts from zero, so
            // failures in one stage never shorten the retries of the next.
            int tryReceiveCount;
            // Running base index for Check_Rf_Frequency_Parameter_Section. It grows by four for
            // each block read at address 928 or above.
            int rx700ReadCount = 0;
            // Write cursor into Global.g_radio_data. Every address read stores its bytes here, and
            // the cursor stays 48 above the radio address: block 256 lands at 304, block 1808 at
            // 1856 and block 3056 at 3104.
            int settingParameterStartAddress = 304;
            // Holds the string replies for the serial number and the two versions. Null means the
            // radio gave no usable answer.
            string receiveCheckVersion;

            // Products arrives as whatever the page's JSON was deserialized into. Serializing it
            // again and parsing it as a JArray gives indexed access. If the payload is not a JSON
            // array, JArray.Parse throws, and the method ends with an exception rather than a
            // status.
            string products_json = new JavaScriptSerializer().Serialize(Products);
            List<read_radio_data> check_radio_list_data = new List<read_radio_data>();
            JArray products_array = JArray.Parse(products_json);
            // A fresh page instance supplies the instance members this static web method cannot
            // reach otherwise: serial, eeprom_data, the Check_ methods and the SQLite helpers.
            Radio start_page = new Radio();

            // Only the first element's comport_name is used; any further elements of the array are
            // ignored.
            string comport_name = (String)products_array[0]["comport_name"];


            //1. 포트 찾기
            if (!start_page.CheckSerialPort(comport_name))
            {
                // Failure reply shape used throughout: one read_radio_data with a status word and
                // an empty read_radio_div, returned as an array so the client receives a list.
                read_radio_data read_info = new read_radio_data();
                read_info.read_radio_status = "Fail";
                read_info.read_radio_div = "";

                check_radio_list_data.Add(read_info);

                return check_radio_list_data.ToArray();
            }

            // This first progress call uses 1000 as the total, while every later call uses 12288.
            start_page.changeProgressPercent(0, 1000);

            //2.시리얼번호 확인
            tryReceiveCount = 0;
            // The limit check runs after each send, so Send_SerialNumber_String is called at most
            // five times (counter 0 to 4). On the fifth attempt the loop closes the port and
            // leaves, keeping that attempt's reply.
            do
            {
                receiveCheckVersion = start_page.serial.Send_SerialNumber_String();

                if (tryReceiveCount > 3)
                {
                    tryReceiveCount = 0;
                    start_page.serial.closeSerialPort();
                    break;
                }

                tryReceiveCount++;

            } while (receiveCheckVersion == null);


            // A non-null reply becomes both the serial number and the open profile name. Later it
            // names the image file and the database entry.
            if (receiveCheckVersion != null)
            {
                Console.WriteLine("Radio 연결 확인 완료!");
                // g_open_profile_name receives the same string as g_serial_number.
                Global.g_serial_number = receiveCheckVersion;
                Global.g_open_profile_name = receiveCheckVersion;

                // An empty reply counts as a failed serial number. The port is closed and progress
                // set to 100 before returning SerialNumberFail.
                if (Global.g_serial_number == "")
                {
                    progressPercent = 100;
                    start_page.serial.closeSerialPort();
                    read_radio_data read_info = new read_radio_data();
                    read_info.read_radio_status = "SerialNumberFail";
                    read_info.read_radio_div = "";

                    check_radio_list_data.Add(read_info);

                    return check_radio_list_data.ToArray();
                }
            }
            else
            {
                // With no reply, the status depends on what Global.g_serial_number already holds
                // from an earlier call: empty gives SerialNumberFail, and any other value gives
                // Fail. The retry loop has already closed the port before this branch is reached.
                if (Global.g_serial_number == "")
                {
                    progressPercent = 100;
                    start_page.serial.closeSerialPort();
                    read_radio_data read_info = new read_radio_data();
                    read_info.read_radio_status = "SerialNumberFail";
                    read_info.read_radio_div = "";

                    check_radio_list_data.Add(read_info);

                    return check_radio_list_data.ToArray();
                }

                // Reached only when an earlier call left a serial number in Global. That value is
                // left unchanged here.
                progressPercent = 100;
                read_radio_data read_infos = new read_radio_data();
                read_infos.read_radio_status = "Fail";
                read_infos.read_radio_div = "";

                check_radio_list_data.Add(read_infos);

                return check_radio_list_data.ToArray();
            }


            //3.펌웨어버전 확인
            tryReceiveCount = 0;
            // This loop and the ones after it test the counter against 4, so each allows up to six
            // sends (counter 0 to 5) before closing the port and giving up.
            do
            {
                receiveCheckVersion = start_page.serial.Send_CheckVersion_String();

                if (tryReceiveCount > 4)
                {
                    tryReceiveCount = 0;
                    start_page.serial.closeSerialPort();
                    break;
                }

                tryReceiveCount++;

            } while (receiveCheckVersion == null);

            tryReceiveCount = 0;

            if (receiveCheckVersion != null)
            {
                Console.WriteLine("Radio 연결 확인 완료!");
                // The firmware version reply is kept in Global.g_firmware_version. The codeplug
                // version below is handled the same way and kept in g_codeplug_version.
                Global.g_firmware_version = receiveCheckVersion;
            }
            else
            {
                progressPercent = 100;
                read_radio_data read_infos = new read_radio_data();
                read_infos.read_radio_status = "Fail";
                read_infos.read_radio_div = "";

                check_radio_list_data.Add(read_infos);

                return check_radio_list_data.ToArray();
            }


            //4.플러그버전 확인
            tryReceiveCount = 0;
            do
            {
                receiveCheckVersion = start_page.serial.Send_CodeplugVersion_String();

                if (tryReceiveCount > 4)
                {
                    tryReceiveCount = 0;
                    start_page.serial.closeSerialPort();
                    break;
                }

                tryReceiveCount++;

            } while (receiveCheckVersion == null);

            tryReceiveCount = 0;

            if (receiveCheckVersion != null)
            {
                Console.WriteLine("Radio 연결 확인 완료!");
                Global.g_codeplug_version = receiveCheckVersion;
            }
            else
            {
                progressPercent = 100;
                read_radio_data read_infos = new read_radio_data();
                read_infos.read_radio_status = "Fail";
                read_infos.read_radio_div = "";

                check_radio_list_data.Add(read_infos);

                return check_radio_list_data.ToArray();
            }


            //5.리드모드 변경 확인
            tryReceiveCount = 0;
            do
            {
                // Switches the radio into codeplug read mode. The address reads below are only
                // sent after this command answers with zero or more.
                receiveByte = start_page.serial.Send_ReadCodeplugMode();

                if (tryReceiveCount > 4)
                {
                    tryReceiveCount = 0;
                    start_page.serial.closeSerialPort();
                    break;
                }

                tryReceiveCount++;

            } while (receiveByte < 0);

            tryReceiveCount = 0;

            if (receiveByte >= 0)
            {
                Console.WriteLine("Radio 연결 확인 완료!");
            }
            else
            {
                progressPercent = 100;
                read_radio_data read_infos = new read_radio_data();
                read_infos.read_radio_status = "Fail";
                read_infos.read_radio_div = "";

                check_radio_list_data.Add(read_infos);

                return check_radio_list_data.ToArray();
            }

            //6.eeprom 읽기
            byte bHigh, bLow;
            // The first area covers radio addresses 256 to 1791, read as 48 blocks of 32 bytes and
            // stored at image offsets 304 to 1839.
            settingParameterStartAddress = 304;    // 기본 설정 시작주소
            for (int i = 256; i < 1792; i += 32)
            {
                // Each address is sent as two bytes. For example, 1808 is 0x0710, giving bHigh
                // 0x07 and bLow 0x10. Every address read here stays below 0x10000, so two bytes
                // are enough.
                bHigh = (byte)(i >> 8);
                bLow = (byte)(i & 0xff);

                tryReceiveCount = 0;
                // Progress is measured against 12288. The address reads cover positions up to
                // 8192, and the voice prompt files fill the rest, reaching exactly 12288.
                start_page.changeProgressPercent(i, 12288);
                do
                {
                    receiveByte = start_page.serial.Send_ReadEeprom(bHigh, bLow);

                    if (tryReceiveCount > 4)
                    {
                        tryReceiveCount = 0;
                        start_page.serial.closeSerialPort();
                        break;
                    }

                    tryReceiveCount++;

                } while (receiveByte < 0);

                // The retry loop only exits with a negative result after giving up and closing the
                // port. So this branch ends the whole read at the first block that never answers.
                if (receiveByte < 0)
                {
                    progressPercent = 100;

                    read_radio_data read_infos = new read_radio_data();
                    read_infos.read_radio_status = "Fail";
                    read_infos.read_radio_div = "";

                    check_radio_list_data.Add(read_infos);

                    return check_radio_list_data.ToArray();
                }

                // Block 256 describes the model. eeprom_data is refreshed before
                // Check_Model_Definition, which takes no block argument. The same bytes are then
                // passed to Set_Model_Definition_For_Write and copied into the image.
                if (i == 256)
                {
                    start_page.eeprom_data = start_page.serial.GetReceiveData();
                    start_page.Check_Model_Definition();
                    start_page.Set_Model_Definition_For_Write(start_page.eeprom_data);

                    for (int j = 0; j < 32; j++)
                    {
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }
                }
                else if (i == 512)
                {
                    // Blocks 512, 544, 576 and 608 are the four radio-wide setting parts. Each
                    // goes into its own write_radio_wide_setting_parameter_data array and into the
                    // image, and the matching Check_ part method runs after the copy.
                    start_page.eeprom_data = start_page.serial.GetReceiveData();
                    for (int j = 0; j < 32; j++)
                    {
                        Global.write_radio_wide_setting_parameter_data_1[j] = start_page.eeprom_data[j];
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }

                    start_page.Check_Radio_Wide_Setting_Parameter_Part1();
                }
                else if (i == 544)
                {
                    start_page.eeprom_data = start_page.serial.GetReceiveData();
                    for (int j = 0; j < 32; j++)
                    {
                        Global.write_radio_wide_setting_parameter_data_2[j] = start_page.eeprom_data[j];
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }
                    start_page.Check_Radio_Wide_Setting_Parameter_Part2();
                }
                else if (i == 576)
                {
                    start_page.eeprom_data = start_page.serial.GetReceiveData();
                    for (int j = 0; j < 32; j++)
                    {
                        Global.write_radio_wide_setting_parameter_data_3[j] = start_page.eeprom_data[j];
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }
                    start_page.Check_Radio_Wide_Setting_Parameter_Part3();
                }
                else if (i == 608)
                {
                    start_page.eeprom_data = start_page.serial.GetReceiveData();
                    for (int j = 0; j < 32; j++)
                    {
                        Global.write_radio_wide_setting_parameter_data_4[j] = start_page.eeprom_data[j];
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }
                    start_page.Check_Radio_Wide_Setting_Parameter_Part4();
                }
                else if (i >= 928)
                {
                    // Every block from 928 to 1760 (27 blocks) is read into the same
                    // write_rf_frequency_parameter_eeprom_data buffer. Each block overwrites it
                    // before its four sections are checked.
                    start_page.eeprom_data = start_page.serial.GetReceiveData();
                    for (int j = 0; j < 32; j++)
                    {
                        Global.write_rf_frequency_parameter_eeprom_data[j] = start_page.eeprom_data[j];
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }

                    for (int j = 0; j < 4; j++)
                    {
                        // Sections are numbered as rx700ReadCount plus the slot j. For block 960
                        // the count is already 4, so slots 0 to 3 become sections 4 to 7. The last
                        // block, 1760, yields sections 104 to 107.
                        start_page.Check_Rf_Frequency_Parameter_Section(j + rx700ReadCount, j);
                    }

                    rx700ReadCount += 4;
                }
                else
                {
                    // Blocks 288 to 480 and 640 to 896 have no decoder call and are only copied
                    // into the image.
                    start_page.eeprom_data = start_page.serial.GetReceiveData();
                    for (int j = 0; j < 32; j++)
                    {
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }
                }

                // The cursor moves 32 per block whichever branch ran, keeping each image offset
                // equal to its address plus 48.
                settingParameterStartAddress += 32;
            }


            //7.채널 정보 읽기
            settingParameterStartAddress = 1840;
            // Next comes the 16-byte channel information record. Its command carries 7 and 0, the
            // high and low bytes of 1792, which is the address where the first area stopped. Its
            // bytes go to image offsets 1840 to 1855.
            tryReceiveCount = 0;
            do
            {
                receiveByte = start_page.serial.Send_ReadChannelInformation(7, 0);

                // Like the other retry loops, this one closes the port when it gives up.
                if (tryReceiveCount > 4)
                {
                    tryReceiveCount = 0;
                    start_page.serial.closeSerialPort();
                    break;
                }

                tryReceiveCount++;

            } while (receiveByte < 0);

            if (receiveByte < 0)
            {
                progressPercent = 100;

                read_radio_data read_infos = new read_radio_data();
                read_infos.read_radio_status = "Fail";
                read_infos.read_radio_div = "";

                check_radio_list_data.Add(read_infos);

                return check_radio_list_data.ToArray();
            }
            else
            {
                start_page.eeprom_data = start_page.serial.GetReceiveData();

                // Only the first 16 bytes of the reply are used, both as
                // write_channel_information_eeprom_data and in the image.
                for (int i = 0; i < 16; i++)
                {
                    Global.write_channel_information_eeprom_data[i] = start_page.eeprom_data[i];
                    Global.g_radio_data[i + settingParameterStartAddress] = start_page.eeprom_data[i];
                }

                // Decodes the channel information after the copy and before any channel rows are
                // read.
                start_page.Check_Channel_Parameter_Information_Section();

                //8.채널 정보 읽기
                settingParameterStartAddress = 1856;
                // Sixteen channel rows of 32 bytes follow, at addresses 1808 to 2319, stored at
                // image offsets 1856 to 2367. Image offsets 2368 to 2815 are not written by this
                // method.
                for (int i = 1808; i < 1808 + 512; i += 32)
                {
                    bHigh = (byte)(i >> 8);
                    bLow = (byte)(i & 0xff);

                    tryReceiveCount = 0;
                    start_page.changeProgressPercent(i, 12288);
                    do
                    {
                        receiveByte = start_page.serial.Send_ReadEeprom(bHigh, bLow);

                        if (tryReceiveCount > 4)
                        {
                            tryReceiveCount = 0;
                            start_page.serial.closeSerialPort();
                            break;
                        }

                        tryReceiveCount++;

                    } while (receiveByte < 0);

                    tryReceiveCount = 0;

                    if (receiveByte < 0)
                    {
                        progressPercent = 100;

                        read_radio_data read_infos = new read_radio_data();
                        read_infos.read_radio_status = "Fail";
                        read_infos.read_radio_div = "";

                        check_radio_list_data.Add(read_infos);

                        return check_radio_list_data.ToArray();
                    }


                    // Each row address maps to row n = (i - 1808) / 32. For example, 1904 gives
                    // row 3, stored in row 3 of write_channel_eeprom_data and checked with
                    // Check_Channel_Parameter_Section(3).
                    if (i == 1808)//채널정보의 채널값 읽기
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[0, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                        start_page.Check_Channel_Parameter_Section(0);
                    }
                    else if (i == 1840)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[1, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                        start_page.Check_Channel_Parameter_Section(1);

                    }
                    else if (i == 1872)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        // For rows 2 to 15, Check_Channel_Parameter_Section is called before the
                        // row is copied into write_channel_eeprom_data. Rows 0 and 1 do the
                        // reverse.
                        start_page.Check_Channel_Parameter_Section(2);

                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[2, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 1904)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(3);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[3, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 1936)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(4);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[4, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 1968)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(5);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[5, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2000)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(6);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[6, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2032)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(7);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[7, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2064)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(8);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[8, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2096)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(9);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[9, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2128)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(10);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[10, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2160)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(11);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[11, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2192)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(12);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[12, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2224)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(13);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[13, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2256)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(14);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[14, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }
                    else if (i == 2288)
                    {
                        start_page.eeprom_data = start_page.serial.GetReceiveData();
                        start_page.Check_Channel_Parameter_Section(15);
                        for (int j = 0; j < 32; j++)
                        {
                            Global.write_channel_eeprom_data[15, j] = start_page.eeprom_data[j];
                            Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                        }
                    }

                    // The cursor advances by 32 for every row, so row n sits at 1856 + 32n in the
                    // image.
                    settingParameterStartAddress += 32;

                }

                // Runs only after all sixteen channel rows have been read and stored.
                start_page.Check_Escalate_Call_Channel_Name();

                //9.vp 읽기
                settingParameterStartAddress = 2816;
                tryReceiveCount = 0;
                // The prompt text area is read as 16 blocks of 18 bytes, at addresses 2768 to
                // 3055. It uses Send_ReadEeprom_VP and GetReceiveDataVp, and fills image offsets
                // 2816 to 3103.
                for (int i = 2768; i < 2768 + 288; i += 18)
                {
                    bHigh = (byte)(i >> 8);
                    bLow = (byte)(i & 0xff);

                    tryReceiveCount = 0;
                    start_page.changeProgressPercent(i, 12288);
                    do
                    {
                        receiveByte = start_page.serial.Send_ReadEeprom_VP(bHigh, bLow);

                        if (tryReceiveCount > 4)
                        {
                            tryReceiveCount = 0;
                            start_page.serial.closeSerialPort();
                            break;
                        }

                        tryReceiveCount++;

                    } while (receiveByte < 0);

                    tryReceiveCount = 0;

                    if (receiveByte < 0)
                    {
                        progressPercent = 100;
                        read_radio_data read_infos = new read_radio_data();
                        read_infos.read_radio_status = "Fail";
                        read_infos.read_radio_div = "";

                        check_radio_list_data.Add(read_infos);

                        return check_radio_list_data.ToArray();
                    }
                    else
                    {
                        // Block n = (i - 2768) / 18 goes to write_user_vp_eeprom_data starting at
                        // 18n and to Check_User_Customized_Vp_Text_Section(n). For example, 2822
                        // is block 3, stored from index 54.
                        if (i == 2768)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(0);
                        }
                        else if (i == 2786)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 18] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(1);
                        }
                        else if (i == 2804)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 36] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(2);
                        }
                        else if (i == 2822)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 54] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(3);
                        }
                        else if (i == 2840)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 72] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(4);
                        }
                        else if (i == 2858)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 90] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(5);
                        }
                        else if (i == 2876)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 108] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(6);
                        }
                        else if (i == 2894)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 126] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(7);
                        }
                        else if (i == 2912)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 144] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(8);
                        }
                        else if (i == 2930)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 162] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(9);
                        }
                        else if (i == 2948)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 180] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(10);
                        }
                        else if (i == 2966)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 198] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(11);
                        }
                        else if (i == 2984)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 216] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(12);
                        }
                        else if (i == 3002)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 234] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(13);
                        }
                        else if (i == 3020)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 252] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(14);
                        }
                        else if (i == 3038)
                        {
                            start_page.eeprom_data = start_page.serial.GetReceiveDataVp();
                            for (int j = 0; j < 18; j++)
                            {
                                Global.write_user_vp_eeprom_data[j + 270] = start_page.eeprom_data[j];
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                            }
                            start_page.Check_User_Customized_Vp_Text_Section(15);
                        }

                        // Advances by the 18-byte block size rather than 32, so the image stays 48
                        // above the address.
                        settingParameterStartAddress += 18;
                    }
                }

                settingParameterStartAddress = 3104;
                tryReceiveCount = 0;
                // The general area from 3056 to 8175 is read as 160 blocks of 32 bytes. No
                // decoding runs; each block is only placed in the image, at offsets 3104 to 8223.
                for (int i = 3056; i < 8176; i += 32)
                {
                    bHigh = (byte)(i >> 8);
                    bLow = (byte)(i & 0xff);

                    tryReceiveCount = 0;
                    start_page.changeProgressPercent(i, 12288);
                    do
                    {
                        receiveByte = start_page.serial.Send_ReadEeprom(bHigh, bLow);//(3056 ~ 8176) eeprom 읽기

                        if (tryReceiveCount > 4)
                        {
                            tryReceiveCount = 0;
                            start_page.serial.closeSerialPort();
                            break;
                        }

                        tryReceiveCount++;

                    } while (receiveByte < 0);

                    tryReceiveCount = 0;

                    if (receiveByte < 0)
                    {
                        progressPercent = 100;
                        read_radio_data read_infos = new read_radio_data();
                        read_infos.read_radio_status = "Fail";
                        read_infos.read_radio_div = "";

                        check_radio_list_data.Add(read_infos);

                        return check_radio_list_data.ToArray();
                    }

                    start_page.eeprom_data = start_page.serial.GetReceiveData(); //(3056 ~ 8176) 가변데이터 

                    for (int j = 0; j < 32; j++)
                    {
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }

                    settingParameterStartAddress += 32;
                }

                settingParameterStartAddress = 8224;
                tryReceiveCount = 0;
                // One final 16-byte block at 8176 uses Send_ReadEeprom_16 and lands at image
                // offsets 8224 to 8239, ending the address reads at 8192.
                for (int i = 8176; i < 8192; i += 16)
                {
                    bHigh = (byte)(i >> 8);
                    bLow = (byte)(i & 0xff);

                    tryReceiveCount = 0;
                    start_page.changeProgressPercent(i, 12288);
                    do
                    {
                        receiveByte = start_page.serial.Send_ReadEeprom_16(bHigh, bLow);

                        if (tryReceiveCount > 4)
                        {
                            tryReceiveCount = 0;
                            start_page.serial.closeSerialPort();
                            break;
                        }

                        tryReceiveCount++;

                    } while (receiveByte < 0);

                    tryReceiveCount = 0;

                    if (receiveByte < 0)
                    {
                        read_radio_data read_infos = new read_radio_data();
                        read_infos.read_radio_status = "Fail";
                        read_infos.read_radio_div = "";

                        check_radio_list_data.Add(read_infos);

                        return check_radio_list_data.ToArray();
                    }

                    start_page.eeprom_data = start_page.serial.GetReceiveData(); //(8176 ~ 8192) 가변데이터 

                    for (int j = 0; j < 16; j++)
                    {
                        Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                    }

                    // After this the cursor stands at 8240, where the first voice prompt header is
                    // written.
                    settingParameterStartAddress += 16;
                }

                tryReceiveCount = 0;
                do
                {
                    // Asks the radio to change its serial speed. Once it answers, the port is
                    // closed and reopened through CheckFastSerialPort, so all address reads must
                    // finish before this step.
                    receiveByte = start_page.serial.Send_ChangeSerialBps();

                    if (tryReceiveCount > 4)
                    {
                        tryReceiveCount = 0;
                        start_page.serial.closeSerialPort();
                        break;
                    }

                    tryReceiveCount++;

                } while (receiveByte < 0);

                tryReceiveCount = 0;

                // This failure and the failed reopen below return the string "Fail" itself rather
                // than the one-element array, so the caller receives two different shapes.
                if (receiveByte < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }
                else
                {
                    Console.WriteLine("Radio 연결 확인 완료!");
                    // The port is closed and then reopened using the page's selected_comport
                    // field, not the comport_name taken from the request.
                    start_page.serial.closeSerialPort();

                    //10. Step:2.1(보이스 프롬프트 데이터 읽기)---------------

                    if (start_page.CheckFastSerialPort(start_page.selected_comport) == false)
                    {
                        progressPercent = 100;
                        return "Fail";
                    }

                    tryReceiveCount = 0;

                    // Index of the next free hex slot in the current file's
                    // g_import_voice_file_data array. It grows by 256 per chunk and returns to
                    // zero for each file.
                    int read_voice_file_value_length = 0;
                    // Counts how many bytes of the current chunk are 0xFF.
                    int file_data_length_value = 0;
                    int read_offset_value_index = 0;
                    // Progress base for the prompt files. It starts at 8192, just past the last
                    // address read, and grows by 256 per file, so sixteen files reach 12288.
                    int read_progress_percent = 8192;
                    // While true, chunks are requested from the radio. Once a chunk comes back
                    // entirely 0xFF it turns false, and the rest of that file is filled locally.
                    bool temp_check = true;

                    // 보이스 프롬프트 데이터 파일 지정
                    byte selectedfile_data = 0x64;

                    // Sixteen files are read, selected by the code in selectedfile_data. The code
                    // starts at 0x64 and rises by one per file, so file i uses 0x64 + i, ending at
                    // 0x73.
                    for (int i = 0; i < 16; i++)
                    {
                        // 보이스 등록 파일 에구간별 이름 읽어오기.
                        do
                        {
                            // Offset 0 of each file is its 256-byte header. It is fetched through
                            // GetReceiveImportText and decoded by
                            // Check_Import_Voice_Data_Text_Section(i) before being copied.
                            receiveByte = start_page.serial.Send_ReadVoicePrompt(selectedfile_data, 0x00);

                            if (tryReceiveCount > 4)
                            {
                                tryReceiveCount = 0;
                                start_page.serial.closeSerialPort();
                                break;
                            }

                            tryReceiveCount++;

                        } while (receiveByte < 0);

                        tryReceiveCount = 0;

                        if (receiveByte < 0)
                        {
                            progressPercent = 100;
                            read_radio_data read_infos = new read_radio_data();
                            read_infos.read_radio_status = "Fail";
                            read_infos.read_radio_div = "";

                            check_radio_list_data.Add(read_infos);

                            return check_radio_list_data.ToArray();
                        }

                        start_page.eeprom_data = start_page.serial.GetReceiveImportText();

                        start_page.Check_Import_Voice_Data_Text_Section(i);

                        // Every branch performs the same two copies, and the code is always
                        // between 0x64 and 0x73, so one branch always runs. The header goes to row
                        // i of write_import_voice_data_name_and_length and to the image at the
                        // cursor.
                        for (int j = 0; j < 256; j++)
                        {
                            if (selectedfile_data == 0x64)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x65)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x66)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x67)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x68)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x69)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x6A)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x6B)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x6C)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x6D)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x6E)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x6F)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x70)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x71)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x72)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                            else if (selectedfile_data == 0x73)
                            {
                                Global.g_radio_data[j + settingParameterStartAddress] = start_page.eeprom_data[j];
                                Global.write_import_voice_data_name_and_length[i, j] = start_page.eeprom_data[j];
                            }
                        }

                        // The header takes 256 image bytes, and the file's data follows
                        // immediately. For file 0 the header sits at 8240 to 8495 and the data
                        // starts at 8496.
                        settingParameterStartAddress += 256;

                        //보이스 프롬프트 읽어들이기 데이터 진행부.
                        for (int j = 1; j < 256; j++)
                        {

                            // Chunk offsets 1 to 255 follow the header. Progress is the file's
                            // base plus the chunk number: chunk 10 of file 1 reports 8192 + 256 +
                            // 10 = 8458.
                            start_page.changeProgressPercent((read_progress_percent + j), 12288);
                            // 보이스 등록 데이터 읽어오기.                       
                            read_offset_value_index = (byte)(j & 0xff);

                            // Decides per chunk whether to ask the radio or to pad with FF. It can
                            // switch from true to false only once per file.
                            if (temp_check)
                            {
                                do
                                {
                                    // The chunk offset travels as the second command byte, which
                                    // is why offsets stay within one byte.
                                    receiveByte = start_page.serial.Send_ReadVoicePrompt(selectedfile_data, (byte)read_offset_value_index);

                                    if (tryReceiveCount > 4)
                                    {
                                        tryReceiveCount = 0;
                                        start_page.serial.closeSerialPort();
                                        break;
                                    }

                                    tryReceiveCount++;

                                } while (receiveByte < 0);

                                tryReceiveCount = 0;

                                if (receiveByte < 0)
                                {
                                    read_radio_data read_infos = new read_radio_data();
                                    read_infos.read_radio_status = "Fail";
                                    read_infos.read_radio_div = "";

                                    check_radio_list_data.Add(read_infos);

                                    return check_radio_list_data.ToArray();
                                }

                                // Each chunk is 256 bytes from GetReceiveImportData. Each byte is
                                // stored as a two-digit uppercase hex string, so 10 becomes "0A",
                                // in this file code's array starting at
                                // read_voice_file_value_length.
                                start_page.eeprom_data = start_page.serial.GetReceiveImportData();

                                for (int k = 0; k < 256; k++)
                                {
                                    string tempdata = start_page.eeprom_data[k].ToString("X2");

                                    if (selectedfile_data == 0x64)
                                    {
                                        Global.g_import_voice_file_data_1[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x65)
                                    {
                                        Global.g_import_voice_file_data_2[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x66)
                                    {
                                        Global.g_import_voice_file_data_3[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x67)
                                    {
                                        Global.g_import_voice_file_data_4[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x68)
                                    {
                                        Global.g_import_voice_file_data_5[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x69)
                                    {
                                        Global.g_import_voice_file_data_6[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x6A)
                                    {
                                        Global.g_import_voice_file_data_7[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x6B)
                                    {
                                        Global.g_import_voice_file_data_8[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x6C)
                                    {
                                        Global.g_import_voice_file_data_9[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x6D)
                                    {
                                        Global.g_import_voice_file_data_10[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x6E)
                                    {
                                        Global.g_import_voice_file_data_11[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x6F)
                                    {
                                        Global.g_import_voice_file_data_12[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x70)
                                    {
                                        Global.g_import_voice_file_data_13[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x71)
                                    {
                                        Global.g_import_voice_file_data_14[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x72)
                                    {
                                        Global.g_import_voice_file_data_15[k + read_voice_file_value_length] = tempdata;
                                    }
                                    else if (selectedfile_data == 0x73)
                                    {
                                        Global.g_import_voice_file_data_16[k + read_voice_file_value_length] = tempdata;
                                    }

                                    // Counts 0xFF bytes so an empty chunk can be detected once all
                                    // 256 bytes are examined.
                                    if (tempdata == "FF")
                                    {
                                        file_data_length_value++;
                                    }
                                }

                                // Moves to the next chunk position, so chunk j fills slots (j - 1)
                                // * 256 onward; for example, chunk 3 starts at slot 512.
                                read_voice_file_value_length += 256;

                                // Only a chunk whose 256 bytes are all 0xFF gives a count above
                                // 255. From then on, no further chunks of this file are requested,
                                // and the remaining positions are padded without radio traffic.
                                if (file_data_length_value > 255)
                                {
                                    temp_check = false;
                                }

                                // The count is per chunk, so a chunk with 255 FF bytes and one
                                // other byte keeps the reads going.
                                file_data_length_value = 0;
                            }
                            else
                            {
                                // Writes FF into the 256 slots this chunk would have occupied, so
                                // the hex array looks as if the empty chunks had been read.
                                for (int k = 0; k < 256; k++)
                                {
                                    if ((read_voice_file_value_length + k) > 65279)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (selectedfile_data == 0x64)
                                        {
                                            Global.g_import_voice_file_data_1[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x65)
                                        {
                                            Global.g_import_voice_file_data_2[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x66)
                                        {
                                            Global.g_import_voice_file_data_3[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x67)
                                        {
                                            Global.g_import_voice_file_data_4[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x68)
                                        {
                                            Global.g_import_voice_file_data_5[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x69)
                                        {
                                            Global.g_import_voice_file_data_6[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x6A)
                                        {
                                            Global.g_import_voice_file_data_7[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x6B)
                                        {
                                            Global.g_import_voice_file_data_8[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x6C)
                                        {
                                            Global.g_import_voice_file_data_9[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x6D)
                                        {
                                            Global.g_import_voice_file_data_10[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x6E)
                                        {
                                            Global.g_import_voice_file_data_11[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x6F)
                                        {
                                            Global.g_import_voice_file_data_12[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x70)
                                        {
                                            Global.g_import_voice_file_data_13[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x71)
                                        {
                                            Global.g_import_voice_file_data_14[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x72)
                                        {
                                            Global.g_import_voice_file_data_15[k + read_voice_file_value_length] = "FF";
                                        }
                                        else if (selectedfile_data == 0x73)
                                        {
                                            Global.g_import_voice_file_data_16[k + read_voice_file_value_length] = "FF";
                                        }
                                    }
                                }

                                // Advances exactly as the read branch does, so padded and read
                                // chunks share one slot layout.
                                read_voice_file_value_length += 256;
                            }
                        }

                        // Parses the hex strings back to bytes and copies 65280 entries into the
                        // image directly after the header. As before, the file code picks which
                        // array is read.
                        for (int k = 0; k < 65280; k++)
                        {
                            if (selectedfile_data == 0x64)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_1[k], 16);
                            }
                            else if (selectedfile_data == 0x65)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_2[k], 16);
                            }
                            else if (selectedfile_data == 0x66)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_3[k], 16);
                            }
                            else if (selectedfile_data == 0x67)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_4[k], 16);
                            }
                            else if (selectedfile_data == 0x68)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_5[k], 16);
                            }
                            else if (selectedfile_data == 0x69)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_6[k], 16);
                            }
                            else if (selectedfile_data == 0x6A)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_7[k], 16);
                            }
                            else if (selectedfile_data == 0x6B)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_8[k], 16);
                            }
                            else if (selectedfile_data == 0x6C)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_9[k], 16);
                            }
                            else if (selectedfile_data == 0x6D)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_10[k], 16);
                            }
                            else if (selectedfile_data == 0x6E)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_11[k], 16);
                            }
                            else if (selectedfile_data == 0x6F)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_12[k], 16);
                            }
                            else if (selectedfile_data == 0x70)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_13[k], 16);
                            }
                            else if (selectedfile_data == 0x71)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_14[k], 16);
                            }
                            else if (selectedfile_data == 0x72)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_15[k], 16);
                            }
                            else if (selectedfile_data == 0x73)
                            {
                                Global.g_radio_data[k + settingParameterStartAddress] = Convert.ToByte(Global.g_import_voice_file_data_16[k], 16);
                            }
                        }

                        // Each file takes 256 + 65280 = 65536 image bytes, so file i's header
                        // starts at 8240 + 65536i, and the last file ends at index 1056815. The
                        // slot index, empty flag, progress base and file code are then set up for
                        // the next file.
                        settingParameterStartAddress += 65280;
                        read_progress_percent += 256;
                        selectedfile_data += 0x01;
                        read_voice_file_value_length = 0;
                        temp_check = true;
                    }



                    //여기서 모드 초기화
                    //11.
                    tryReceiveCount = 0;
                    // Progress is set to the full 12288 before the mode reset.
                    start_page.changeProgressPercent(12288, 12288);
                    do
                    {
                        // Takes the radio out of read mode. If this fails after all retries, the
                        // call returns Fail without saving the file, even though every byte has
                        // already been read.
                        receiveByte = start_page.serial.Send_ResetMode();

                        if (tryReceiveCount > 4)
                        {
                            tryReceiveCount = 0;
                            start_page.serial.closeSerialPort();
                            break;
                        }

                        tryReceiveCount++;

                    } while (receiveByte < 0);

                    tryReceiveCount = 0;
                    // The port is closed here on both outcomes, before the result is checked.
                    start_page.serial.closeSerialPort();

                    if (receiveByte < 0)
                    {
                        progressPercent = 100;

                        read_radio_data read_infos = new read_radio_data();
                        read_infos.read_radio_status = "Fail";
                        read_infos.read_radio_div = "";

                        check_radio_list_data.Add(read_infos);

                        return check_radio_list_data.ToArray();
                    }

                    Console.WriteLine("Radio 연결 확인 완료!");

                    // The image file goes into the folder that Server.MapPath(".") resolves to,
                    // named by the serial number plus .cpg. The prefix with a trailing separator
                    // stops a sibling folder whose name merely begins the same way from passing
                    // the check.
                    string baseFolder = Path.GetFullPath(start_page.Server.MapPath("."));
                    string baseFolderPrefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
                    string filePath = Path.GetFullPath(Path.Combine(baseFolder, Global.g_serial_number + ".cpg"));

                    // Both paths are fully resolved first. A serial number containing parts such
                    // as .. or a rooted path that lands outside the folder makes the read end with
                    // Fail, after all radio data was read.
                    if (!filePath.StartsWith(baseFolderPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        progressPercent = 100;

                        read_radio_data read_infos = new read_radio_data();
                        read_infos.read_radio_status = "Fail";
                        read_infos.read_radio_div = "";

                        check_radio_list_data.Add(read_infos);

                        return check_radio_list_data.ToArray();
                    }

                    // FileMode.Create replaces any earlier image for the same serial number. Every
                    // byte of g_radio_data is written, including the ranges this method does not
                    // set.
                    using (FileStream fs = new FileStream(filePath, FileMode.Create))
                    {
                        for (int index = 0; index < Global.g_radio_data.Length; index++)
                        {
                            fs.WriteByte(Global.g_radio_data[index]);
                        }

                        fs.Close();
                    }

                    Global.g_click_profile_list = false;
                    Global.g_click_read_radio = true;

                    // Stays empty unless the serial number is new. A radio already in the list
                    // therefore returns Success with an empty read_radio_div.
                    string profile_list = "";

                    // True means the serial number is not yet in the in-memory list and must be
                    // inserted; it turns false on a match.
                    bool check_duplication = true;

                    //read radio list

                    if (Global.g_read_radio_profile_name != null)
                    {
                        // The list is only scanned when it exists. A null list counts as no match,
                        // so the number is inserted.
                        int name_length = Global.g_read_radio_profile_name.Length;


                        for (int temp_index = 0; temp_index < name_length; temp_index++)
                        {
                            if (Global.g_read_radio_profile_name[temp_index] == Global.g_serial_number)
                            {
                                check_duplication = false;
                                break;
                            }
                        }
                    }

                    if (check_duplication)
                    {
                        // Single quotes in the serial number are doubled so it stays one SQL
                        // string literal inside the insert.
                        start_page.SqliteExecuteNonQuery("insert into read_radio_info values('" + Global.g_serial_number.Replace("'", "''") + "')");

                        // The new entry is an anchor whose id and text are the serial number and
                        // whose click calls openReadRadioList. Only this single entry is returned,
                        // not the whole list.
                        profile_list += "<div class ='profile-value'><a href = \"javascript:void(0);\" id=\"" + HttpUtility.HtmlEncode(Global.g_serial_number)
                        + "\"  onclick = \"openReadRadioList(this)\" >" + HttpUtility.HtmlEncode(Global.g_serial_number) + "</a></div>";


                        // After the insert, the whole table is read back to rebuild the in-memory
                        // list.
                        DataSet ds = start_page.SqliteQuery("select read_radio_name from read_radio_info ");

                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            // The array is one longer than the row count because names are stored
                            // from index 1, leaving index 0 null. With three rows, names go to
                            // indexes 1 to 3 of a four-slot array.
                            Int32 profile_array_length = (ds.Tables[0].Rows.Count + 1);
                            Global.g_read_radio_profile_name = new string[profile_array_length];

                            for (int index = 0; index < ds.Tables[0].Rows.Count; index++)
                            {
                                string profile_name = ds.Tables[0].Rows[index][0].ToString();
                                Global.g_read_radio_profile_name[index + 1] = profile_name;
                                // g_read_radio_check_password and g_check_read_password are not
                                // resized here, so each must already hold at least rows + 1
                                // entries or this indexing throws. Both flags are cleared for
                                // every listed name.
                                Global.g_read_radio_check_password[index + 1] = false;
                                Global.g_check_read_password[index + 1] = false;
                            }
                        }
                        else
                        {
                            // With no rows returned, the list becomes a single null slot, which
                            // matches no serial number on the next check.
                            Global.g_read_radio_profile_name = new string[1];
                        }
                    }
                    else
                    {
                        // For a known radio nothing is inserted or rebuilt. Only its
                        // g_check_read_password flag is cleared, at every index whose name matches.
                        for (int i = 0; i < Global.g_read_radio_profile_name.Length; i++)
                        {
                            if (Global.g_read_radio_profile_name[i] == Global.g_serial_number)
                            {
                                if (Global.g_check_read_password[i] == true)
                                {
                                    Global.g_check_read_password[i] = false;
                                }
                            }
                        }
                    }

                    // Progress is set back to zero before the success reply.
                    start_page.changeProgressPercent(0, 12288);
                    read_radio_data read_info = new read_radio_data();
                    read_info.read_radio_status = "Success";
                    read_info.read_radio_div = profile_list;

                    check_radio_list_data.Add(read_info);

                    return check_radio_list_data.ToArray();
                }
            }
        }
    }
}
