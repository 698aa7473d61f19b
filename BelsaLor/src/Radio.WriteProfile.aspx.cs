/*
 * A static web method writes a saved radio profile file to the radio on a given serial port. It
 * answers with a status string: "NoFile", "Fail", "NotMatchModel" or "Success". It first reads the
 * whole profile file into a byte array, then talks to the radio in a fixed order: enter read mode,
 * read the serial number, read a block to compare the model bit with the file, enter write mode,
 * and write the settings area in 32-byte sections. After opening a second connection, it erases
 * and rewrites a voice prompt for each of 16 channels; named channels get audio from OutputWavFile
 * and blank ones get audio copied from the file. Progress goes through changeProgressPercent and
 * the static progressPercent field, which all requests share, and the nested classes after the
 * method are plain property bags.
 */
using BelsaLor.Applications.basepage;
using BelsaLor.Applications.serialProcess;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography;
using System.Speech.Synthesis;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.UI;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        /// <summary>
        /// Static, so the method holds no page state of its own; it builds a fresh Radio, and with
        /// it a fresh SerialProcess, on every call. Most serial steps use the same retry loop:
        /// repeat while the call returns a negative value. After five failed tries, one more call
        /// is made and the port is closed after it, so a sixth negative result becomes "Fail".
        /// </summary>
        [WebMethod]
        public static string SendWriteProfileListOnModal(object Products)
        {
            // k first selects the profile slot and is later reused as a byte counter in the voice
            // copy loop. index walks file offsets. indexNumber first counts 0xFF bytes in channel
            // names and later carries the progress value.
            int count, i,j,k, index,indexNumber;
            byte write_high_address, write_low_address;
            // Eighteen zero bytes, sent as the voice prompt text for every channel in both the
            // named and the blank branch.
            byte[] blankVoiceData = new byte[18];

            string modelValue,comPort,json_conf_file;
            byte[] writeEepromData;

            string serialNumber;

            // Products arrives already deserialized by ASP.NET. It is serialized back to JSON and
            // parsed as a JArray so its first element can be read by key. Only element 0 is used,
            // and it must carry both "id" and "comport".
            JArray jsonData = JArray.Parse(new JavaScriptSerializer().Serialize(Products));

            byte i_model;

            Radio radio = new Radio();

            modelValue = (string)jsonData[0]["id"];
            // Everything from character 14 of the id onward must be a decimal integer, which picks
            // the slot in the Global profile arrays. An id of 14 other characters followed by "7"
            // gives k = 7. A shorter id makes Substring throw, and a non-numeric tail makes
            // Int32.Parse throw.
            modelValue = modelValue.Substring(14);
            k = Int32.Parse(modelValue);
            comPort = (string)jsonData[0]["comport"];
            // The path is the slot's folder, a backslash, the slot's name and the ".cpg"
            // extension; a slot with no entries in the Global arrays throws here.
            json_conf_file = Global.g_profile_data_address[k] + "\\" + Global.g_profile_data_name[k] + ".cpg";

            FileInfo file1 = new FileInfo(json_conf_file);
            if (file1.Exists)   //파일이 존재하면
            {
                FileStream FileStream = new FileStream(json_conf_file, FileMode.Open, FileAccess.Read);

                try
                {
                    int readCount;

                    int writeIndex = 0;

                    // The buffer is exactly the file length, so every later offset read from
                    // writeEepromData must fall inside the file or it throws
                    // IndexOutOfRangeException.
                    int allocSize = (int)FileStream.Length;
                    count = allocSize;

                    writeEepromData = new byte[allocSize];
                    // FileStream.Read may return fewer bytes than asked, so the loop keeps reading
                    // from writeIndex until Read returns 0 and the buffer is full.
                    while ((readCount = FileStream.Read(writeEepromData, writeIndex, allocSize - writeIndex)) > 0)
                    {
                        writeIndex += readCount;
                    }
                }
                finally
                {
                    // Runs even when a read throws, so the file handle is released before the
                    // exception leaves the method.
                    FileStream.Close();
                }
            }
            else
            {
                // With no file on disk, the profile's row is deleted from my_profile_info_data.
                // Single quotes in the name are doubled so the name stays one SQL string literal,
                // and a null name becomes an empty string.
                radio.SqliteExecuteNonQuery("delete from my_profile_info_data WHERE name = '" + (Global.g_profile_data_name[k] ?? "").Replace("'", "''") + "'");
                radio.SqliteExecuteNonQuery("select* from my_profile_info_data order by id asc");
                // Progress goes back to zero before "NoFile" is returned; no serial traffic has
                // happened yet.
                radio.changeProgressPercent(0, Constants.writeCodeplugMax);
                return "NoFile";

            }

            // The file's model byte sits at offset 0x0136 (0x0130 + 6); it is compared with the
            // radio's model bit after the radio has been read.
            index = 0x0130;
            i_model = writeEepromData[index + 6];


            // This call uses 1000 as the total, while every later progress call in this method
            // uses 70288.
            radio.changeProgressPercent(0, 1000);

            // A false result skips all radio traffic and ends in the outer "Fail" branch with
            // progress reset.
            bool result = radio.CheckSerialPort(comPort);


            if (result)
            {
                count = 0;
                do
                {
                    // First exchange with the radio; a negative return counts as failure and the
                    // loop retries it.
                    i = radio.serial.Send_ReadCodeplugMode();

                    if (count > 4)
                    {
                        count = 0;
                        radio.serial.closeSerialPort();
                        break;
                    }
                    count++;
                } while (i < 0);

                if (i < 0)
                {
                    progressPercent = 100;
                    radio.changeProgressPercent(0, Constants.writeCodeplugMax);
                    return "Fail";
                }

                Console.WriteLine("Radio 연결 확인 완료!");

                count = 0;
                // This loop tests count > 3 instead of count > 4, so after four null answers a
                // fifth call is made and the port is closed: at most five calls.
                do
                {
                    serialNumber = radio.serial.Send_SerialNumber_String();

                    if (count > 3)
                    {
                        count = 0;
                        radio.serial.closeSerialPort();
                        break;
                    }
                    count++;
                } while (serialNumber == null);

                // A null serial number does not stop the write; only the Global updates below are
                // skipped.
                if (serialNumber != null)
                {
                    Console.WriteLine("Radio 연결 확인 완료!");
                    // The serial number is kept globally. Then every entry of
                    // g_read_radio_profile_name equal to it has the flag at the same position in
                    // g_read_radio_check_password set to true. That second array must be at least
                    // as long as the first.
                    Global.g_serial_number = serialNumber;
                    if (Global.g_read_radio_profile_name != null)
                    {
                        for (int o = 0; o < Global.g_read_radio_profile_name.Length; o++)
                        {
                            if (Global.g_read_radio_profile_name[o] == Global.g_serial_number)
                            {
                                if(Global.g_read_radio_check_password[o] == false)
                                {
                                    Global.g_read_radio_check_password[o] = true;
                                }
                                
                            }
                        }
                    }
                }

                count = 0;
                do
                {
                    // Reads from the radio with arguments 1 and 0. The reply is taken with
                    // GetReceiveData only after a non-negative result.
                    i = radio.serial.Send_ReadEeprom(1, 0);

                    if (count > 4)
                    {
                        count = 0;
                        radio.serial.closeSerialPort();
                        break;
                    }
                    count++;
                } while (i < 0);

                count = 0;

                if (i < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }

                radio.eeprom_data = radio.serial.GetReceiveData();

                int k_model = radio.eeprom_data[6]; // 6번 배열이 radio 연결해서 읽어온 데이터에 모델 정보

                // Only the lowest bit of the radio's byte counts, so k_model is 0 or 1. The file
                // byte i_model is compared whole, so it can match only when it is exactly 0 or 1.
                // Radio byte 0x03 gives 1 and matches file byte 0x01, but a file byte of 0x03
                // never matches.
                k_model = k_model & 1;

                // Both branches act the same way. On a mismatch they reset the radio, reset
                // progress, close the port and return "NotMatchModel"; if the reset itself keeps
                // failing, they return "Fail" instead.
                if (k_model == 0)
                {
                    if (i_model != k_model)
                    {
                        count = 0;
                        do
                        {
                            i = radio.serial.Send_ResetMode();

                            if (count > 4)
                            {
                                count = 0;
                                radio.serial.closeSerialPort();
                                break;
                            }
                            count++;
                        } while (i < 0);

                        count = 0;

                        if (i < 0)
                        {
                            progressPercent = 100;
                            return "Fail";

                        }

                        // Progress is reset before the port is closed, so the page does not keep a
                        // half-filled bar after a model mismatch.
                        progressPercent = 100;
                        radio.changeProgressPercent(0, Constants.writeCodeplugMax);
                        radio.serial.closeSerialPort();
                        return "NotMatchModel";
                    }
                }
                else
                {
                    if (i_model != k_model)
                    {
                        count = 0;
                        do
                        {
                            i = radio.serial.Send_ResetMode();

                            if (count > 4)
                            {
                                count = 0;
                                radio.serial.closeSerialPort();
                                break;
                            }
                            count++;
                        } while (i < 0);

                        count = 0;

                        if (i < 0)
                        {
                            progressPercent = 100;
                            return "Fail";
                        }

                        progressPercent = 100;
                        radio.changeProgressPercent(0, Constants.writeCodeplugMax);
                        radio.serial.closeSerialPort();
                        return "NotMatchModel";
                    }
                }

                count = 0;
                do
                {
                    // Write mode is entered only after the model check has passed, because a
                    // mismatch returns before reaching this point.
                    i = radio.serial.Send_WriteCodeplugMode();

                    if (count > 4)
                    {
                        count = 0;
                        radio.serial.closeSerialPort();
                        break;
                    }
                    count++;
                } while (i < 0);

                count = 0;

                if (i < 0)
                {
                    progressPercent = 100;
                    return "Fail";
                }
                Console.WriteLine("Radio 연결 확인 완료!");

                // Writes file offsets 0x0200 to 0x0CFF as 88 sections of 32 bytes; the last start
                // is 0x0CE0, since 0x0D00 is not below 0x0CF0. The same wa yields both address
                // bytes and the offset passed with the array. For wa = 0x0A40 the high byte is
                // 0x0A and the low byte 0x40.
                for (int wa = 0x0200; wa < 0x0CF0; wa += 32)
                {
                    write_high_address = (byte)(wa >> 8);
                    write_low_address = (byte)(wa & 0xFF);
                    count = 0;

                    // Progress here is the address itself over 70288, so this stage moves the bar
                    // only up to 3296.
                    radio.changeProgressPercent(wa, Constants.writeCodeplugMax);

                    do
                    {

                        i = radio.serial.Send_WriteEepromForSection(write_high_address, write_low_address, writeEepromData, wa);


                        if (count > 4)
                        {
                            count = 0;
                            radio.serial.closeSerialPort();
                            break;
                        }

                        count++;
                    } while (i < 0);

                    count = 0;

                    // A section that still fails after the retries aborts the whole write.
                    // Sections already sent stay written, and no voice prompt is touched.
                    if (i < 0)
                    {
                        progressPercent = 100;
                        radio.changeProgressPercent(0, Constants.writeCodeplugMax);
                        return "Fail";
                    }

                    Console.WriteLine("Radio 연결 확인 완료!");


                }

                // Channel names come from the file's bytes in 0x0B00 to 0x0C1F, which lie inside
                // the settings area just written; they are not read back from the radio.
                // ch_name_temp is fully overwritten for each slot, so reusing it is fine.
                byte[] ch_name_temp = new byte[18];
                string[] ch_name_arr = new string[16];

                // 채널이름
                for (int kd = 0x0B00; kd < 0x0C20; kd += 18)
                {
                    // kd steps 18 bytes from 0x0B00 to 0x0C0E, giving sixteen slots; each branch
                    // below handles one and stores it at (kd - 0x0B00) / 18. For kd = 0x0B48 that
                    // is 72 / 18 = 4. indexNumber counts the slot's 0xFF bytes and starts again
                    // from zero for every slot.
                    indexNumber = 0;


                    // The 18 bytes are decoded as UTF-8 and NUL characters are trimmed from both
                    // ends. If all 18 are 0xFF (a count above 17), the slot is blank and gets "",
                    // which later sends that channel down the copy-from-file voice branch.
                    if (kd == 0x0B00)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        // A name shorter than 18 bytes padded with zeros loses the padding here;
                        // 0xFF padding is not trimmed and stays in the string.
                        ch_name_arr[0] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[0] = "";
                        }
                    }
                    else if (kd == 0x0B12)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[1] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[1] = "";
                        }
                    }
                    else if (kd == 0x0B24)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[2] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[2] = "";
                        }
                    }
                    else if (kd == 0x0B36)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[3] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[3] = "";
                        }
                    }
                    else if (kd == 0x0B48)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[4] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[4] = "";
                        }
                    }
                    else if (kd == 0x0B5A)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[5] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[5] = "";
                        }
                    }
                    else if (kd == 0x0B6C)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[6] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[6] = "";
                        }
                    }
                    else if (kd == 0x0B7E)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[7] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[7] = "";
                        }
                    }
                    else if (kd == 0x0B90)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[8] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[8] = "";
                        }
                    }
                    else if (kd == 0x0BA2)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[9] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[9] = "";
                        }
                    }
                    else if (kd == 0x0BB4)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[10] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[10] = "";
                        }
                    }
                    else if (kd == 0x0BC6)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[11] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[11] = "";
                        }
                    }
                    else if (kd == 0x0BD8)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[12] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[12] = "";
                        }
                    }
                    else if (kd == 0x0BEA)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[13] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[13] = "";
                        }
                    }
                    else if (kd == 0x0BFC)
                    {
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[14] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[14] = "";
                        }
                    }
                    else if (kd == 0x0C0E)
                    {
                        // Last slot, bytes 0x0C0E to 0x0C1F; the next kd, 0x0C20, ends the loop,
                        // so every ch_name_arr entry has been set.
                        for (int kdi = 0; kdi < 18; kdi++)
                        {
                            ch_name_temp[kdi] = writeEepromData[kd + kdi];
                            if (ch_name_temp[kdi] == 0xff)
                            {
                                indexNumber += 1;
                            }
                        }

                        ch_name_arr[15] = Encoding.UTF8.GetString(ch_name_temp).Trim('\0');

                        if (indexNumber > 17)
                        {
                            ch_name_arr[15] = "";
                        }
                    }
                }

                // 녹음 파일 쓰기
                if (radio.TryConnectSerial240000Bps(comPort))
                {
                    // Each channel owns 0x10000 bytes of the file starting at 0x2030: the first
                    // 0x100 are skipped and the next 0xFF00 hold audio. Channel 2's audio
                    // therefore starts at 0x2030 + 2 * 0x10000 + 0x100 = 0x22130. Both branches
                    // advance index by the same 0x10000 total, which keeps later channels aligned.
                    index = 0x2030;
                    // indexNumber now holds the progress value. It starts at 0xBF0 (3056) and
                    // grows by 0xBF0 after each channel, reaching 0xBF0 * 17 = 51952 after the
                    // sixteenth, all over 70288.
                    indexNumber = 0xbf0;
                    // Every voice command gets j + 1, so the 16 channels go to the radio as 1 to
                    // 16.
                    for (j = 0; j < 16; j++)
                    {
                        // A named channel gets new audio, sent in the order erase, blank text,
                        // data in 256-byte chunks, then head update.
                        if (ch_name_arr[j] != "")
                        {
                            count = 0;
                            do
                            {
                                i = radio.serial.Send_EraseVoicePromptArea(j + 1);

                                if (count > 4)
                                {
                                    count = 0;
                                    radio.serial.closeSerialPort();
                                    break;
                                }
                                count++;
                            } while (i < 0);

                            count = 0;

                            if (i < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }

                            Console.WriteLine("Radio 연결 확인 완료!");

                            count = 0;
                            do
                            {
                                i = radio.serial.Send_UpdateVoicePromptText(j + 1, blankVoiceData);

                                if (count > 4)
                                {
                                    count = 0;
                                    radio.serial.closeSerialPort();
                                    break;
                                }
                                count++;
                            } while (i < 0);

                            count = 0;

                            if (i < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }

                            Console.WriteLine("Radio 연결 확인 완료!");

                            index += 0x0100;

                            // After this call, write_voice_prompt_data is read in 256-byte steps.
                            // The inner copy reads up to index a + 255, so the array's length must
                            // be a multiple of 256 or the last chunk throws
                            // IndexOutOfRangeException.
                            radio.OutputWavFile(j, ch_name_arr[j]);
                            
                            for (int a = 0; a < radio.write_voice_prompt_data.Length; a += 256)
                            {
                                for (int b = 0; b < 256; b++)
                                {
                                    // write_data_buffer is reused for every chunk and fully
                                    // overwritten each time before it is sent.
                                    radio.write_data_buffer[b] = radio.write_voice_prompt_data[b + a];
                                }

                                count = 0;
                                do
                                {
                                    i = radio.serial.Send_WriteVoicePromptData(j + 1, radio.write_data_buffer);

                                    if (count > 4)
                                    {
                                        count = 0;
                                        radio.serial.closeSerialPort();
                                        break;
                                    }
                                    count++;
                                } while (i < 0);

                                count = 0;

                                if (i < 0)
                                {
                                    progressPercent = 100;
                                    return "Fail";
                                }
                            }

                            // This branch reads nothing from the file, but index still moves past
                            // the channel's audio area so the next blank channel reads its own
                            // offsets.
                            index += 0xFF00;

                            count = 0;
                            do
                            {
                                i = radio.serial.Send_UpdateVoicePromptHead(j + 1);

                                if (count > 4)
                                {
                                    count = 0;
                                    radio.serial.closeSerialPort();
                                    break;
                                }
                                count++;
                            } while (i < 0);

                            count = 0;

                            if (i < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }

                            Console.WriteLine("Radio 연결 확인 완료!");
                        }
                        else
                        {
                            // A blank channel keeps the audio stored in the profile file. It goes
                            // through the same erase and blank-text steps, then sends this
                            // channel's 0xFF00 file bytes.
                            count = 0;
                            do
                            {
                                i = radio.serial.Send_EraseVoicePromptArea(j + 1);

                                if (count > 4)
                                {
                                    count = 0;
                                    radio.serial.closeSerialPort();
                                    break;
                                }
                                count++;
                            } while (i < 0);

                            count = 0;

                            if (i < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }

                            Console.WriteLine("Radio 연결 확인 완료!");

                            byte[] blankCheck = new byte[18];

                            for (int l = 0; l < 18; l++)
                            {
                                blankCheck[l] = writeEepromData[index + l];
                            }

                            count = 0;
                            do
                            {
                                i = radio.serial.Send_UpdateVoicePromptText(j + 1, blankVoiceData);

                                if (count > 4)
                                {
                                    count = 0;
                                    radio.serial.closeSerialPort();
                                    break;
                                }
                                count++;
                            } while (i < 0);

                            count = 0;

                            if (i < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }

                            Console.WriteLine("Radio 연결 확인 완료!");

                            index += 0x0100;
                            // For channel 15 this copy reads up to offset 0x10202F (0x2030 + 15 *
                            // 0x10000 + 0x100 + 0xFEFF). The file must therefore be at least
                            // 0x102030 bytes long whenever that channel's name is blank.
                            byte[] writeVoicedata = new byte[0xFF00];
                            // ff_count is reset per chunk, so it counts the 0xFF bytes of that
                            // chunk alone.
                            int ff_count = 0;

                            for (int l = 0; l < 0xFF00; l++)
                            {
                                writeVoicedata[l] = writeEepromData[index + l];
                            }

                            index += 0xFF00;

                            for (int l = 0; l < writeVoicedata.Length; l += 256)
                            {
                                // k, the profile slot, is reused here as a byte counter; it is no
                                // longer read after the path was built.
                                for (k = 0; k < 256; k++)
                                {
                                    radio.write_data_buffer[k] = writeVoicedata[k + l];
                                }

                                ff_count = 0;
                                for (int m = 0; m < 256; m++)
                                {
                                    if (radio.write_data_buffer[m] == 0xFF)
                                    {
                                        ff_count += 1;
                                    }
                                }

                                // Sending stops at the first chunk made entirely of 0xFF bytes
                                // (256 of them), and that chunk is not sent. Chunks with 200 and
                                // then 60 such bytes are both sent.
                                if (ff_count > 255) break;

                                count = 0;
                                    do
                                    {
                                        i = radio.serial.Send_WriteVoicePromptData(j + 1, radio.write_data_buffer);

                                        if (count > 4)
                                        {
                                            count = 0;
                                            radio.serial.closeSerialPort();
                                            break;
                                        }
                                        count++;
                                    } while (i < 0);

                                count = 0;

                                    if (i < 0)
                                    {
                                        progressPercent = 100;
                                        return "Fail";
                                    }

                            }

                            count = 0;
                            do
                            {
                                // The head update is sent even when the loop above sent no chunk
                                // at all.
                                i = radio.serial.Send_UpdateVoicePromptHead(j + 1);

                                if (count > 4)
                                {
                                    count = 0;
                                    radio.serial.closeSerialPort();
                                    break;
                                }
                                count++;
                            } while (i < 0);

                            count = 0;

                            if (i < 0)
                            {
                                progressPercent = 100;
                                return "Fail";
                            }
                        }

                        // Progress is reported once per channel, after both branches, so a failed
                        // channel returns before its step is counted.
                        indexNumber += 0xbf0;
                        radio.changeProgressPercent(indexNumber, Constants.writeCodeplugMax);
                    }

                    // Progress returns to zero before the radio is reset and the port is closed.
                    radio.changeProgressPercent(0, 70288);

                    // Reset mode is sent once here and its result is not checked; "Success"
                    // follows once the port is closed.
                    radio.serial.Send_ResetMode();
                    radio.serial.closeSerialPort();

                    return "Success";
                }
                else
                {
                    // By this point the settings area has already been written; only the voice
                    // prompt stage is skipped.
                    radio.changeProgressPercent(0, Constants.writeCodeplugMax);
                    return "Fail";
                }
            }
            else
            {
                // CheckSerialPort failed, so nothing was sent to the radio.
                radio.changeProgressPercent(0, Constants.writeCodeplugMax);
                return "Fail";
            }
        }

        /// <summary>
        /// Holds the reply of the last Send_ReadEeprom; its byte 6 carries the model bit tested
        /// above.
        /// </summary>
        private byte[] eeprom_data = null;
        /// <summary>
        /// Shared chunk buffer for voice data; the copy loops fill exactly indices 0 to 255, so its
        /// size must stay 256.
        /// </summary>
        private byte[] write_data_buffer = new byte[256];
        /// <summary>
        /// Read in chunks after OutputWavFile; the chunk loop would throw if it were still null at
        /// that point.
        /// </summary>
        private byte[] write_voice_prompt_data = null;
        private byte[] import_voice_prompt_data = null;

        public string selected_language = null;

        public bool isRegister = false;

        /// <summary>
        /// Each Radio creates its own SerialProcess, and the web method makes a new Radio per call,
        /// so each call works through its own instance.
        /// </summary>
        SerialProcess serial = new SerialProcess();

        /// <summary>
        /// writeCodeplugMax, 70288, is the progress total during a write. The final progress call
        /// of the write method passes 70288 as a literal, so a change to this constant alone would
        /// leave that call on the old value.
        /// </summary>
        private static class Constants
        {
            public const double Pi = 3.14159;
            public const int SpeedOfLight = 300000;
            public const int codeplugMax = 12288;
            public const int writeCodeplugMax = 70288;

            public static byte[] saveFileHeader = { 0x32, 0x30, 0x32, 0x30, 0x20, 0x43, 0x4C, 0x52, 0x20, 0x41, 0x20, 0x42, 0x55, 0x53, 0x49, 0x4E, 0x45, 0x53, 0x53, 0x20, 0x52, 0x41, 0x44, 0x49, 0x4F, 0x20, 0x43, 0x50, 0x20, 0x30, 0x78, 0x31, 0x46, 0x46, 0x46, 0x20, 0x56, 0x45, 0x52, 0x20, 0x3A, 0x30, 0x31, 0x2E, 0x30, 0x30, 0x20, 0x20 };

        }

        /// <summary>
        /// This class and every class after it have only public auto-properties, so JSON libraries
        /// such as Newtonsoft.Json or JavaScriptSerializer can fill them by property name.
        /// </summary>
        public class channel_use_frequency
        {
            public bool channel_disable { get; set; }
            public bool repeater_on { get; set; }
            public int use_rx_frequency { get; set; }
            public int use_tx_frequency { get; set; }
        }

        /// <summary>
        /// Static, so every request and every Radio sees the same value; each failure path in the
        /// write method sets it to 100.
        /// </summary>
        private static int progressPercent = 0;

        /// <summary>
        /// The two tables are inverse permutations of 0 to 5, so get_band_data[send_band_data[x]]
        /// equals x for each x. For example, send_band_data[2] is 3 and get_band_data[3] is 2.
        /// Changing one table without the other breaks that round trip.
        /// </summary>
        public static int[] send_band_data = new int[] { 0, 1, 3, 4, 2, 5 };
        public static int[] get_band_data = new int[] { 0, 1, 4, 2, 3, 5 };

        /// <summary>
        /// File content travels as a base64 string next to its content type and file name. Every
        /// property here is a string, so channelNumber must be parsed before it can be used as a
        /// number.
        /// </summary>
        public class FileModel
        {
            public string channelNumber { get; set; }
            public string contentType { get; set; }
            public string contentAsBase64String { get; set; }
            public string fileName { get; set; }
            public string channelName { get; set; }

        }

        public class read_radio_data
        {
            public string read_radio_status { get; set; }
            public string read_radio_div { get; set; }
        }

        /// <summary>
        /// Status, path and name are all strings; nothing here checks that the path exists.
        /// </summary>
        public class save_to_profile_data
        {
            public string save_to_profile_status { get; set; }
            public string save_to_profile_path { get; set; }
            public string save_to_profile_name { get; set; }
        }

        public class save_as_data
        {
            public string save_as_status { get; set; }
            public string save_as_file_path { get; set; }
            public string save_as_file_name { get; set; }
            public string save_as_div { get; set; }
            public string profile_name_title { get; set; }
        }

        public class update_profile_name_data
        {
            public string update_profile_name_data_status { get; set; }
            public string update_profile_name_data_id { get; set; }
            public string update_profile_name { get; set; }
        }

        public class import_voice_file_data
        {
            public string import_voice_file_name { get; set; }
            public string import_voice_file_type { get; set; }
            public int import_voice_file_size { get; set; }
        }

        /// <summary>
        /// Holds values as a mix of string, int and bool. The twelve set_pl_code properties are all
        /// strings, and set_codeplug_password and set_confirm_password are separate fields with no
        /// check between them in this class.
        /// </summary>
        public class set_data
        {
            public bool set_click_read_radio { get; set; }
            public bool set_click_profile_list { get; set; }
            public bool set_help_pane { get; set; }
            public string set_model_name { get; set; }
            public string set_profile_name { get; set; }
            public string set_regional_code { get; set; }
            public string set_serial_number { get; set; }
            public string set_firmware_version { get; set; }
            public string set_codeplug_version { get; set; }
            public string set_frequency_range { get; set; }
            public string set_maximum_channel { get; set; }
            public string set_codeplug_password { get; set; }
            public string set_confirm_password { get; set; }
            public string set_enable_restore_factory_default { get; set; }
            public string set_battery_save_value { get; set; }
            /// <summary>
            /// Numeric settings such as this one are int, while set_battery_save_value above is a
            /// string, so check each property's type before mapping a value onto it.
            /// </summary>
            public int set_codeplug_reset_delay_value { get; set; }
            public int set_transmit_timeout_timer_value { get; set; }
            public int set_pl_reverse_burst_value { get; set; }
            public int set_led_pattern_value { get; set; }
            public int set_auto_power_off_value { get; set; }
            public bool set_low_battery_alert_tone_value { get; set; }
            public string set_talk_permit_tone_value { get; set; }
            public string set_keypad_tone_value { get; set; }
            public string set_roger_beep_tone_value { get; set; }
            public string set_accessory_sidetone_value { get; set; }
            public int set_accessory_microphone_gain_value { get; set; }
            public int set_internal_microphone_gain_value { get; set; }
            public int set_accessory_vox_level_value { get; set; }
            public int set_vox_level_value { get; set; }
            public int set_mute_headset_volume_value { get; set; }
            public int set_language_value { get; set; }
            public int set_call_tone_value { get; set; }
            public int set_channel_announcement_offset_value { get; set; }
            public int set_power_up_audio_value { get; set; }
            public int set_power_down_audio_value { get; set; }
            public int set_menu_item_1_value { get; set; }
            public int set_menu_item_2_value { get; set; }
            public int set_menu_item_3_value { get; set; }
            public int set_menu_item_4_value { get; set; }
            public string set_pl_code_124_value { get; set; }
            public string set_pl_code_125_value { get; set; }
            public string set_pl_code_126_value { get; set; }
            public string set_pl_code_127_value { get; set; }
            public string set_pl_code_128_value { get; set; }
            public string set_pl_code_129_value { get; set; }
            public string set_pl_code_214_value { get; set; }
            public string set_pl_code_215_value { get; set; }
            public string set_pl_code_216_value { get; set; }
            public string set_pl_code_217_value { get; set; }
            public string set_pl_code_218_value { get; set; }
            public string set_pl_code_219_value { get; set; }

            /// <summary>
            /// set_channel_count is the only count in this class; nothing here ties it to the
            /// number of channel entries held elsewhere.
            /// </summary>
            public int set_channel_count { get; set; }

        }

        public class all_profiles_data
        {
            public string profile_name { get; set; }


        }

        public class new_profiles_data
        {
            public string profile_name { get; set; }
            public string profile_id { get; set; }
            public string profile_address { get; set; }
            public string profile_type { get; set; }
        }

        public class rf_data
        {
            public string model_name { get; set; }
            public string rf_frequency { get; set; }
            public int rf_bandwidth { get; set; }
            public int rf_powerlevel { get; set; }

            public int rf_compander { get; set; }

        }

        /// <summary>
        /// Flags use both int and bool, for example ch_scramble is int while ch_disable_on is bool.
        /// Check each property's type when filling it from JSON or the file.
        /// </summary>
        public class ch_data
        {
            public int ch_on_number { get; set; }
            public string ch_name { get; set; }
            public int ch_user_vp { get; set; }
            public string ch_user_text { get; set; }
            public int ch_rx_frequency { get; set; }
            public int ch_rx_bandwidth { get; set; }
            public int ch_rx_switch_bandwidth { get; set; }
            public int ch_rx_subtone { get; set; }
            public int ch_tx_frequency { get; set; }
            public int ch_tx_bandwidth { get; set; }
            public int ch_tx_switch_bandwidth { get; set; }
            public int ch_tx_subtone { get; set; }
            public int ch_enable_user_vp { get; set; }
            public int ch_pre_defined_vp { get; set; }
            public int ch_busy_channel_lockout { get; set; }
            public int ch_led_color { get; set; }
            public int ch_scramble { get; set; }
            public bool ch_disable_on { get; set; }
            public int ch_escalate_call_channel { get; set; }
            public int ch_escalate_call_timer { get; set; }
            public int ch_escalate_call_tone { get; set; }


            public bool ch_scan_on_off { get; set; }
            public bool ch_repeater_on_off { get; set; }
            public int ch_busy_lock { get; set; }
            public bool ch_dynamic_talkaround_scan { get; set; }
            public bool ch_tx_repeater_power { get; set; }
            public bool ch_rx_talkaround_power { get; set; }
            public int ch_rx_selectable_power { get; set; }
            public int ch_tx_selectable_power { get; set; }
            /// <summary>
            /// The only bool here that names imported voice data; it sits beside ch_user_vp and
            /// ch_enable_user_vp, which are ints.
            /// </summary>
            public bool ch_using_import_voice_file_data { get; set; }

            public string ch_previous_ch_name { get; set; }

        }

        /// <summary>
        /// Holds both the escalation channel number and its name; nothing ties the two together, so
        /// a caller must set both.
        /// </summary>
        public class escalate_ch_data
        {
            public int ch_count { get; set; }
            public string ch_name { get; set; }
            public int ch_escalate_call_channel { get; set; }
            public int ch_escalate_call_timer { get; set; }
            public int ch_escalate_call_tone { get; set; }
            public string ch_escalate_call_channel_name { get; set; }
        }

        public class rf_frequency_data
        {
            public string rf_frequency { get; set; }
            public int rf_bandwidth { get; set; }
            public int rf_power { get; set; }
        }

        public class ch_name_data
        {
            public int ch_count { get; set; }
            public string ch_name { get; set; }
        }

        /// <summary>
        /// The two scan classes differ only in the names of their last two properties; the first
        /// two are the same.
        /// </summary>
        public class scan_available_ch_data
        {
            public int priority_scan_channel { get; set; }
            public int used_scan_list_number { get; set; }
            public int scan_available_channel_number { get; set; }
            public string scan_available_channel_name { get; set; }
        }

        public class scan_list_member_ch_data
        {
            public int priority_scan_channel { get; set; }
            public int used_scan_list_number { get; set; }
            public int scan_list_member_channel_number { get; set; }
            public string scan_list_member_channel_name { get; set; }
        }

        /// <summary>
        /// Status and file name are both plain strings; the class holds no list, so a report for
        /// several files needs one instance each.
        /// </summary>
        public class delete_all_profiles_data
        {
            public string delete_status { get; set; }
            public string delete_file_name { get; set; }
        }
    }


}
