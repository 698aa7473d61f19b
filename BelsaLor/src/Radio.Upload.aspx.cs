/*
 * Static page methods called from the browser manage per-channel imported voice prompts, channel
 * frequency choices, serial-port reset and discovery, and the help-pane setting, mostly through
 * shared fields on Global. Web methods are static, so each one that needs instance members builds
 * its own Radio object and uses its serial link, converter or SQLite helper for that call only.
 * UploadFile writes the decoded upload to a temp file, converts it, and copies the converted bytes
 * as hex strings into one of sixteen channel buffers; RemoveVoiceData resets the same buffers to
 * "FF". Channel frequency indexes go out through Send_ChannelUseFrequency and come back through
 * GetUseChannelFrequency as one 32-element array. Serial work checks a port through
 * CheckSerialPort, retries a command while it returns a negative code, then closes the port.
 */
using System;
using System.IO.Ports;
using System.Management;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Web.Services;
using System.IO;
using Newtonsoft.Json.Linq;
using BelsaLor.Applications.serialProcess;
using BelsaLor.Applications.basepage;
using System.Web.Script.Serialization;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        /// <summary>
        /// Decodes the base64 upload and converts it. On "SUCCESS" it marks channel ch_index as
        /// using an imported voice file with the given channelName. Returns "Fail" for an unusable
        /// file name, the converter's own result string when conversion does not succeed, and
        /// "SUCCESS" otherwise. A malformed or null base64 string throws before any temp file
        /// exists. A non-numeric channelNumber throws inside the try, so the temp file is still
        /// deleted.
        /// </summary>
        [WebMethod]
        public static string UploadFile(FileModel Products)
        {
            // The copy loops below read import_voice_prompt_data from this same instance after
            // ConvertWavFile has run on it, so conversion and copying must share one Radio object.
            Radio radio = new Radio();

            string channelNumber = Products.channelNumber;
            string contentAsBase64String = Products.contentAsBase64String;
            string contentType = Products.contentType;
            string fileName = Products.fileName;
            string channelName = Products.channelName;
            byte[] file_raw_data = Convert.FromBase64String(contentAsBase64String);

            int bytes_index = 0;

            // Only the last path segment of the client name is checked, and empty, "." and ".."
            // are rejected. The saved path comes from GetTempFileName, not from this name, so the
            // check only decides whether the upload proceeds.
            string baseFileName = Path.GetFileName(fileName ?? "");
            if (string.IsNullOrEmpty(baseFileName) || baseFileName == "." || baseFileName == "..")
            {
                return "Fail";
            }

            // The upload is kept outside the served folder while it is converted, and removed after.
            string savedPath = Path.GetTempFileName();
            // FileMode.Create truncates the empty file that GetTempFileName already created, then
            // the whole decoded byte array is written into it.
            using (FileStream fileStream = new FileStream(savedPath, FileMode.Create))
            {
                fileStream.Write(file_raw_data, 0, file_raw_data.Length);
                fileStream.Close();
            }

            try
            {
                // Convert.ToInt32 turns a null channelNumber into 0 and throws on non-numeric
                // text; in both cases the finally block still removes the temp file.
                int ch_index = Convert.ToInt32(channelNumber);
                string converterSuccess = radio.ConvertWavFile(savedPath);

                // Only the exact string "SUCCESS" counts. Any other converter result is passed
                // back unchanged by the else branch, and no Global channel state is touched.
                if(converterSuccess == "SUCCESS"){
                    Global.g_using_import_voice_file[ch_index] = true;
                    Global.g_import_voice_file_name[ch_index] = channelName;
                    Global.g_user_customized_vp_text[ch_index] = "";
                
                    // Each of the sixteen branches does the same work on its own Global buffer:
                    // channel 0 maps to the _1 fields and channel 15 to the _16 fields. A ch_index
                    // outside 0–15 matches no branch, so no buffer is filled. The three indexed
                    // assignments above still run for that index, as far as those arrays allow,
                    // and "SUCCESS" is returned.
                    if (ch_index == 0)
                    {
                        Global.g_import_voice_file_data_name_1 = Global.g_import_voice_file_name[ch_index];

                        // All 0xff00 (65280) entries are first reset to "FF", so bytes from a
                        // longer earlier file do not survive. The next loop overwrites only the
                        // first import_voice_prompt_data.Length entries with two-digit uppercase
                        // hex. For 1000 converted bytes, entries 0–999 hold values such as "0A"
                        // and entries 1000–65279 stay "FF".
                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_1[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_1[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 1)
                    {
                        Global.g_import_voice_file_data_name_2 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_2[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_2[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 2)
                    {
                        Global.g_import_voice_file_data_name_3 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_3[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_3[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 3)
                    {

                        Global.g_import_voice_file_data_name_4 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_4[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_4[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 4)
                    {

                        Global.g_import_voice_file_data_name_5 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_5[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_5[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 5)
                    {
                        Global.g_import_voice_file_data_name_6 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_6[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_6[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 6)
                    {
                        Global.g_import_voice_file_data_name_7 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_7[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_7[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 7)
                    {
                        Global.g_import_voice_file_data_name_8 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_8[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_8[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 8)
                    {
                        Global.g_import_voice_file_data_name_9 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_9[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_9[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 9)
                    {
                        Global.g_import_voice_file_data_name_10 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_10[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_10[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 10)
                    {
                        Global.g_import_voice_file_data_name_11 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_11[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_11[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 11)
                    {
                        Global.g_import_voice_file_data_name_12 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_12[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_12[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 12)
                    {
                        Global.g_import_voice_file_data_name_13 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_13[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_13[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 13)
                    {
                        Global.g_import_voice_file_data_name_14 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_14[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_14[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 14)
                    {
                        Global.g_import_voice_file_data_name_15 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_15[i] = "FF";
                        }

                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_15[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    else if (ch_index == 15)
                    {
                        Global.g_import_voice_file_data_name_16 = Global.g_import_voice_file_name[ch_index];

                        for (int i = 0; i < 0xff00; i++)
                        {
                            Global.g_import_voice_file_data_16[i] = "FF";
                        }
                    
                        for (int i = 0; i < radio.import_voice_prompt_data.Length; i++)
                        {
                            Global.g_import_voice_file_data_16[i] = radio.import_voice_prompt_data[i].ToString("X2");
                        }
                    }
                    // SUCCESS is returned only after the channel's buffer has been rewritten, and
                    // the finally block still runs before the caller sees it.
                    return "SUCCESS";
                }
                else
                {
                    return converterSuccess;
                }
            }
            finally
            {
                // Runs on every exit from the try: a successful return, a converter failure, or an
                // exception from the channel index or the conversion.
                File.Delete(savedPath);
            }

        }

        /// <summary>
        /// Undoes an import for one channel. It flags the channel for removal, clears its use flag,
        /// name and data length, fills its 256-entry row of write_import_voice_data_name_and_length
        /// with 0xFF, and resets its 0xff00-entry hex buffer to "FF". It always returns "Success".
        /// A non-numeric channelNumber throws from Convert.ToInt32 before anything changes.
        /// </summary>
        [WebMethod]
        public static string RemoveVoiceData(FileModel Products)
        {
            string channelNumber = Products.channelNumber;
            int ch_index = Convert.ToInt32(channelNumber);

            // g_remove_import_voice_file is set while g_using_import_voice_file is cleared, so the
            // two flags together describe a removed channel. The per-channel _N name fields that
            // UploadFile sets are not changed here.
            Global.g_remove_import_voice_file[ch_index] = true;

            Global.g_using_import_voice_file[ch_index] = false;
            Global.g_import_voice_file_name[ch_index] = "";
            Global.g_import_voice_file_data_length[ch_index] = 0;

            int i = 0;
            while (i < 256)
            {
                // Row ch_index of the two-dimensional array is reset across its 256 columns; rows
                // of other channels keep their values.
                Global.write_import_voice_data_name_and_length[ch_index, i] = 0xFF;
                i += 1;
            }

            // The channel test sits inside the loop, so the same branch is chosen on each of the
            // 65280 passes. For a ch_index outside 0–15 the loop runs but writes nothing.
            for (int j = 0; j < 0xff00; j++)
            {
                if (ch_index == 0)
                {
                    Global.g_import_voice_file_data_1[j] = "FF";
                }
                else if (ch_index == 1)
                {
                    Global.g_import_voice_file_data_2[j] = "FF";
                }
                else if (ch_index == 2)
                {
                    Global.g_import_voice_file_data_3[j] = "FF";
                }
                else if (ch_index == 3)
                {
                    Global.g_import_voice_file_data_4[j] = "FF";
                }
                else if (ch_index == 4)
                {
                    Global.g_import_voice_file_data_5[j] = "FF";
                }
                else if (ch_index == 5)
                {
                    Global.g_import_voice_file_data_6[j] = "FF";
                }
                else if (ch_index == 6)
                {
                    Global.g_import_voice_file_data_7[j] = "FF";
                }
                else if (ch_index == 7)
                {
                    Global.g_import_voice_file_data_8[j] = "FF";
                }
                else if (ch_index == 8)
                {
                    Global.g_import_voice_file_data_9[j] = "FF";
                }
                else if (ch_index == 9)
                {
                    Global.g_import_voice_file_data_10[j] = "FF";
                }
                else if (ch_index == 10)
                {
                    Global.g_import_voice_file_data_11[j] = "FF";
                }
                else if (ch_index == 11)
                {
                    Global.g_import_voice_file_data_12[j] = "FF";
                }
                else if (ch_index == 12)
                {
                    Global.g_import_voice_file_data_13[j] = "FF";
                }
                else if (ch_index == 13)
                {
                    Global.g_import_voice_file_data_14[j] = "FF";
                }
                else if (ch_index == 14)
                {
                    Global.g_import_voice_file_data_15[j] = "FF";
                }
                else if (ch_index == 15)
                {
                    Global.g_import_voice_file_data_16[j] = "FF";
                }
            }

            return "Success";
        }
        /// <summary>
        /// Returns sixteen objects, one per channel index 0–15. Each pairs the disable and repeater
        /// flags with the rx and tx frequency indexes in use, and the object array is serialized by
        /// the web method as a JSON array.
        /// </summary>
        [WebMethod]
        public static object[] Send_ChannelUseFrequency()
        {
            System.Collections.Generic.List<channel_use_frequency> data = new System.Collections.Generic.List<channel_use_frequency>();

            
            for (int i = 0; i < 16; i++)
            {
                data.Add(new channel_use_frequency() { channel_disable = Global.g_disable_channel[i], repeater_on = Global.g_repeater_enable[i], use_rx_frequency = Global.g_used_rx_channel_index[i], use_tx_frequency = Global.g_used_tx_channel_index[i] });
            }

            object[] channel_use_frequencys = data.ToArray();

            return channel_use_frequencys;
        }

        /// <summary>
        /// Turns the deserialized client payload back into JSON with JavaScriptSerializer and
        /// parses it as a JArray. The array must hold at least 32 integer values. Elements 0–15 are
        /// the rx indexes of channels 0–15 and elements 16–31 are the tx indexes, so element 17
        /// sets the tx index of channel 1. Too few elements or a non-integer value throws, after
        /// the earlier channels have already been written.
        /// </summary>
        [WebMethod]
        public static string GetUseChannelFrequency(object Products)
        {

            System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            string JsonArray = ser.Serialize(Products);

            JArray Response_Products = JArray.Parse(JsonArray);

            for (int i = 0; i < 16; i++)
            {
                Global.g_used_rx_channel_index[i] = (int)Response_Products[i];
            } 
            for (int i = 0; i < 16; i++)
            {
                Global.g_used_tx_channel_index[i] = (int)Response_Products[(i+16)];
            }
            return "Sueccss";
        }

        /// <summary>
        /// Reads comport_name from the first payload element, checks that port through
        /// CheckSerialPort, then asks the radio to reset. Returns "Fail" if the port check fails or
        /// every reset attempt fails, and "Success" otherwise.
        /// </summary>
        [WebMethod]
        public static string SendResetRadio(object Products)
        {
            int code;
            int retryCount;

            string JsonArray = new JavaScriptSerializer().Serialize(Products);

            JArray Response_Products = JArray.Parse(JsonArray);
            Radio fileResult = new Radio();

            string g_comport_name = (string)Response_Products[0]["comport_name"];

            if (!fileResult.CheckSerialPort(g_comport_name))
            {
                return "Fail";
            }

            retryCount = 0;
            retryCount = 0;

            // Send_ResetMode is called with retryCount 0, 1, 2 and 3, so at most four times, and a
            // negative code means failure. After the fourth call the loop closes the port and
            // breaks before its code is looked at, so even a success on that last try leaves the
            // port closed.
            do
            {
                code = fileResult.serial.Send_ResetMode();
                if (retryCount > 2)
                {
                    retryCount = 0;
                    fileResult.serial.closeSerialPort();
                    break;
                }
                retryCount++;

            } while (code < 0);

            retryCount = 0;

            // A negative code can only reach this point through the break branch, which has
            // already closed the port. progressPercent is set to 100 before "Fail" is returned.
            if (code < 0)
            {
                progressPercent = 100;
                return "Fail";
            }

            // Reached after a non-negative code; the port is closed whichever way the loop ended.
            fileResult.serial.closeSerialPort();
            return "Success";
        }
        /// <summary>
        /// Builds the COM port list for the page. Index 0 is always the auto-detect label in the
        /// current Global.g_base_language, with English for unlisted languages. One "name -
        /// caption" entry follows for each port from SerialPort.GetPortNames. The same strings are
        /// stored in Global.g_search_comport in the same order.
        /// </summary>
        [WebMethod]
        public static object[] RefreshComport()
        {
            ArrayList aryTmp = new ArrayList();
            Radio fileResult = new Radio();

            if(Global.g_base_language == "en-US")
            {
                aryTmp.Add("Auto Detect COM Port");
            }
            else if (Global.g_base_language == "es-ES")
            {
                aryTmp.Add("Puerto COM de detección automática");
            }
            else if (Global.g_base_language == "it-IT")
            {
                aryTmp.Add("Rilevamento automatico porta COM");
            }
            else if (Global.g_base_language == "ru-RU")
            {
                aryTmp.Add("Автоматическое распознавание COM-порта");
            }
            else if (Global.g_base_language == "nl")
            {
                aryTmp.Add("COM-poort automatisch detecteren");
            }
            else if (Global.g_base_language == "fr-FR")
            {
                aryTmp.Add("Détection automatique du port COM");
            }
            else if (Global.g_base_language == "pt-PT")
            {
                aryTmp.Add("Detecção automática da porta COM");
            }
            else if (Global.g_base_language == "de-DE")
            {
                aryTmp.Add("COM-Port automatich erkennen");
            }
            else if (Global.g_base_language == "pl-PL")
            {
                aryTmp.Add("Automatyczne wykrywanie portów COM");
            }
            else if (Global.g_base_language == "tr")
            {
                aryTmp.Add("Otomatik Algılama COM Bağlantı Noktası");
            }
            else if (Global.g_base_language == "uk-UA")
            {
                aryTmp.Add("Автоматичне визначення COM-порту");
            }
            else
            {
                aryTmp.Add("Auto Detect COM Port");
            }

            // WMI Plug and Play entities whose caption contains "(COM" supply the readable device
            // names that are matched to the bare port names.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
            {
                string[] ports = SerialPort.GetPortNames();

                IEnumerable<string> PList = PortCaptions(searcher);

                // Each port name is paired with the first caption that contains it in parentheses;
                // the closing parenthesis keeps "COM1" from matching "(COM10)". For port COM3 with
                // caption "USB Serial Port (COM3)" the entry is "COM3 - USB Serial Port (COM3)".
                // With no match, FirstOrDefault yields null and the entry ends in " - ".
                var tList = ports.Select(n => n + " - " + PList.FirstOrDefault(s => s.Contains("(" + n + ")"))).ToList();

                foreach (var s in tList)
                {
                    aryTmp.Add(String.Format(s));
                }
            }
            // The global array is replaced rather than appended to, so it mirrors the list this
            // call returns.
            Global.g_search_comport = new string[aryTmp.Count];
            for (int i = 0; i < aryTmp.Count; i++)
            {
                Global.g_search_comport[i] = aryTmp[i].ToString();
            }
            object[] RefreshComports = aryTmp.ToArray();

            return RefreshComports;
        }
        /// <summary>
        /// Device captions of the serial ports from WMI; where WMI is missing (Mono) each USB serial
        /// device that SerialPort.GetPortNames lists (/dev/ttyUSB*) gets the caption WMI gives such a
        /// device, "USB Serial Port (<name>)", so auto-detect tries it. ToList runs the WMI query
        /// once; the Select that reads each Caption is enumerated again for every port name.
        /// </summary>
        static IEnumerable<string> PortCaptions(ManagementObjectSearcher searcher)
        {
            try { return searcher.Get().Cast<ManagementBaseObject>().ToList().Select(p => p["Caption"].ToString()); }
            catch (NotImplementedException)
            {
                return SerialPort.GetPortNames().Where(n => n.StartsWith("/dev/ttyUSB")).Select(n => "USB Serial Port (" + n + ")").ToList();
            }
        }
        /// <summary>
        /// Takes help_pane_option from the first payload element, stores it in Global.g_help_pane,
        /// and saves it as "YES" or "NO" together with the current language.
        /// </summary>
        [WebMethod]
        public static string ChangeHelpPaneSetting(object Products)
        {
            string ChangeHelpPane;
            string JsonArray = new JavaScriptSerializer().Serialize(Products);

            JArray Response_Products = JArray.Parse(JsonArray);

            Radio dbResult = new Radio();

            Global.g_help_pane = (bool)Response_Products[0]["help_pane_option"];

            if (Global.g_help_pane == true)
            {
                ChangeHelpPane = "YES";
            }
            else
            {
                ChangeHelpPane = "NO";
            }

            // The UPDATE has no WHERE clause, so every row of user_info gets these values. Single
            // quotes in the language code are doubled to keep the string literal intact, and a
            // null language is written as an empty string. ChangeHelpPane can only be "YES" or
            // "NO".
            dbResult.SqliteExecuteNonQuery("update user_info set Language = '" + (Global.g_base_language ?? "").Replace("'", "''")
                + "', HelpPane = '" + ChangeHelpPane +
                "'");

            return "Success";
        }
        /// <summary>
        /// Uses this instance's serial field as it stands (nothing here opens it) to ask the radio
        /// to change its bit rate, then reopens the same port name through CheckFastSerialPort.
        /// Send_ChangeSerialBps is tried with retryCount 0 to 5, so at most six calls. As in
        /// SendResetRadio, the port is closed after the sixth call before its code is checked.
        /// Returns false, with progressPercent set to 100, when every attempt fails, and also when
        /// CheckFastSerialPort fails.
        /// </summary>
        public bool TryConnectSerial240000Bps(string comport)
        {
            int code;
            int retryCount;

            retryCount = 0;

            do
            {
                code = serial.Send_ChangeSerialBps();
                if(retryCount>4)
                {
                    retryCount = 0;
                    serial.closeSerialPort();
                    break;
                }
                retryCount++;

            } while (code < 0);

            if (code < 0)
            {
                progressPercent = 100;
                return false;
            }

            // The port is released here so that CheckFastSerialPort can take the same port name
            // afresh.
            serial.closeSerialPort();

            if (!CheckFastSerialPort(comport))
            {
                return false;
            }

            return true;
        }
    }
}
