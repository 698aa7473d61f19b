/*
 * Runs the radio programming page: the first load lists serial ports with their device captions
 * and shows a register link when the licence check fails, and later calls open a radio port,
 * decode bytes held in eeprom_data into Global settings, and assemble a save image. Data passes
 * through Global: the Check_ methods unpack eeprom_data bit fields into Global values, and
 * Save_To_File calls Set_..._For_Write helpers to rebuild each byte section from Global before
 * copying it to a fixed offset in Global.g_radio_data. Port auto-detect relies on Page_Load having
 * filled Global.g_search_comport. Progress is exposed through progressPercent for polling.
 */
using BelsaLor.Applications.basepage;
using BelsaLor.Applications.serialProcess;
using System;
using System.Management;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;
using System.Web.Services;
using System.Threading;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Data.SQLite;
using System.Collections;
using System.IO;
using System.Speech.Synthesis;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        public string my_profile_id;
        public string my_profile_name;

        /// <summary>
        /// Copied from Global.g_voice_selection on every request in Page_Load.
        /// </summary>
        public string voice_selection;
        /// <summary>
        /// Port name such as COM5, recorded by CheckSerialPort: either the first auto-detected port
        /// that passed checkSerialNumber or the first token of a manually chosen entry.
        /// CheckFastSerialPort leaves it unchanged.
        /// </summary>
        public string selected_comport;

        #region Variables for Wave file reader
        FileInfo m_fInfo;
        FileStream m_fStream;
        BinaryReader m_binReader;
        private byte[] chunkID;
        private UInt32 chunkSize;
        private byte[] format;
        private byte[] fmtChunkID;
        private UInt32 fmtChunkSize;
        private UInt16 audioFormat;
        private UInt16 numChannels;
        private UInt32 sampleRate;
        private UInt32 byteRate;
        private UInt16 blockAssign;
        private UInt16 BitsPerSample;
        private UInt16 extraPamSize;
        private byte[] dataChunkID;
        private UInt32 dataChunkSize;
        private byte[] data8L;
        private byte[] data8R;
        private Int16[] data16L;
        private Int16[] data16R;
        private Int32 numSamples;
        #endregion

        /// <summary>
        /// Server controls declared in the page markup; Page_Load fills comportdropdownlist and the
        /// register menu, and the file-browser handlers below write the four path and name text
        /// boxes.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlImage radio_type_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage set_comport_img;
        protected global::System.Web.UI.WebControls.DropDownList comportdropdownlist;
        protected global::System.Web.UI.HtmlControls.HtmlImage refresh_comport;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl menu_register;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl menu_register_ul;

        protected global::System.Web.UI.HtmlControls.HtmlImage read_radio_list_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl read_radio_ul;
        protected global::System.Web.UI.HtmlControls.HtmlImage profiles_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl myprofilesul;
        protected global::System.Web.UI.HtmlControls.HtmlImage help_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage radio_information_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage general_setting_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage audio_settings_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage menu_settings_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage rf_frequency_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage channels_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage scan_list_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage customized_pl_img;
        protected global::System.Web.UI.HtmlControls.HtmlImage customized_dpl_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl help_url;
        protected global::System.Web.UI.WebControls.Label register_serial_number;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::BelsaLor.UserControls.FileBrowser OpenFileBrowser;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.TextBox OpenFilePath;
        protected global::System.Web.UI.WebControls.TextBox OpenFileName;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::BelsaLor.UserControls.SaveFileBrowser SaveFileBrowser;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.TextBox SaveFilePath;
        protected global::System.Web.UI.WebControls.TextBox SaveFileName;


        /// <summary>
        /// Runs on every request. The language defaults to en-US when unset, and the register flag
        /// and a fresh SynchronizationContext are applied each time. The port list, licence check
        /// and profile lists are built only on the first, non-postback load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Collects the dropdown's port entries so they can be copied into
            // Global.g_search_comport after the WMI block.
            ArrayList asc = new ArrayList();
            voice_selection = Global.g_voice_selection;
            selected_language = Global.g_base_language;
            // A null language falls back to en-US both locally and in Global, so the language
            // checks in CheckSerialPort and CheckFastSerialPort see the same value.
            if (selected_language == null)
            {
                Global.g_base_language = "en-US";
                selected_language = "en-US";
            }
            if (!Page.IsPostBack)
            {
                // Clearing first keeps the localized auto-detect text as item 0, with every real
                // port entry following it.
                comportdropdownlist.Items.Clear();


                string LABEL_REGISTER;

                // Each branch's auto-detect text must stay identical to the matching branch in
                // CheckSerialPort and CheckFastSerialPort, because those methods recognise
                // auto-detect only by string equality with the selected item. An unknown language
                // uses the English text here and there alike.
                if (Global.g_base_language == "en-US")
                {
                    comportdropdownlist.Items.Add("Auto Detect COM Port");
                    LABEL_REGISTER = "Register";
                }
                else if (Global.g_base_language == "es-ES")
                {
                    comportdropdownlist.Items.Add("Puerto COM de detección automática");
                    LABEL_REGISTER = "Registrar";
                }
                else if (Global.g_base_language == "it-IT")
                {
                    comportdropdownlist.Items.Add("Rilevamento automatico porta COM");
                    LABEL_REGISTER = "Registra";
                }
                else if (Global.g_base_language == "ru-RU")
                {
                    comportdropdownlist.Items.Add("Автоматическое распознавание COM-порта");
                    LABEL_REGISTER = "Зарегистрировать";
                }
                else if (Global.g_base_language == "nl")
                {
                    comportdropdownlist.Items.Add("COM-poort automatisch detecteren");
                    LABEL_REGISTER = "Registreren";
                }
                else if (Global.g_base_language == "fr-FR")
                {
                    comportdropdownlist.Items.Add("Détection automatique du port COM");
                    LABEL_REGISTER = "Enregistrer";
                }
                else if (Global.g_base_language == "pt-PT")
                {
                    comportdropdownlist.Items.Add("Detecção automática da porta COM");
                    LABEL_REGISTER = "Registrar";
                }
                else if (Global.g_base_language == "de-DE")
                {
                    comportdropdownlist.Items.Add("COM-Port automatich erkennen");
                    LABEL_REGISTER = "kasse";
                }
                else if (Global.g_base_language == "pl-PL")
                {
                    comportdropdownlist.Items.Add("Automatyczne wykrywanie portów COM");
                    LABEL_REGISTER = "Zarejestruj się";
                }
                else if (Global.g_base_language == "tr")
                {
                    comportdropdownlist.Items.Add("Otomatik Algılama COM Bağlantı Noktası");
                    LABEL_REGISTER = "Kaydet";
                }
                else if (Global.g_base_language == "uk-UA")
                {
                    comportdropdownlist.Items.Add("Автоматичне визначення COM-порту");
                    LABEL_REGISTER = "Реєстрація";
                }
                else
                {
                    comportdropdownlist.Items.Add("Auto Detect COM Port");
                    LABEL_REGISTER = "Register";
                }

                // Device entries whose caption contains (COM supply the friendly names, so a
                // caption ending in (COM5) is paired with port COM5.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
                {
                    string[] portnames = System.IO.Ports.SerialPort.GetPortNames();
                    var ports = PortCaptions(searcher);

                    // Builds entries like "COM5 - <caption>". The closing parenthesis in the
                    // search keeps COM1 from matching a (COM10) caption. When no caption matches,
                    // FirstOrDefault gives null and the entry is just "COM5 - ". The dash is what
                    // the port checks later split on.
                    var portList = portnames.Select(n => n + " - " + ports.FirstOrDefault(s => s.Contains("(" + n + ")"))).ToList();

                    foreach (string str in portList)
                    {
                        comportdropdownlist.Items.Add(string.Format(str));
                        asc.Add((string.Format(str)));
                    }
                }
                // Copies the entries into a string array for CheckSerialPort and
                // CheckFastSerialPort to scan. Postbacks skip this and leave
                // Global.g_search_comport unchanged.
                Global.g_search_comport = new string[asc.Count];
                for (int i = 0; i < asc.Count; i++)
                {
                    Global.g_search_comport[i] = asc[i].ToString();
                }

                // A valid licence hides the register menu. Otherwise the register dialog shows the
                // value from RegLience.Load_SerialNum, and a link that opens #modalRegister is
                // injected with the localized label.
                if (RegLience.CheckLicense())
                {
                    Global.g_register = true;
                    menu_register.Style.Add("display", "none");
                }
                else
                {
                    Global.g_register = false;
                    register_serial_number.Text = RegLience.Load_SerialNum();
                    string script = "<a class='nav-link-serial' href='#' data-toggle='modal' data-target='#modalRegister'><div class='menu-title'>" + LABEL_REGISTER + "</div></a>";
                    menu_register_ul.InnerHtml = script;
                }
                // These three list builders run only on the first load.
                searchSaveProfileAddressList();
                searchMyprofileList();
                searchReadRadioList();
            }

            // Copied on every request, postbacks included, from the value the first load stored in
            // Global.g_register.
            isRegister = Global.g_register;
            // Sets the current thread's context to a base SynchronizationContext, whose Post
            // queues work on the thread pool rather than on the ASP.NET request context.
            AsyncOperationManager.SynchronizationContext = new SynchronizationContext();
        }

        /// <summary>
        /// Records the picked file's name and folder in Global, where other code reads the open
        /// path, and mirrors them into the two text boxes.
        /// </summary>
        protected void OpenFileBrowser_SelectedFileChanged(object sender, EventArgs e)
        {
            string FileName = OpenFileBrowser.SelectedFile.Name;
            string DirectoryName = OpenFileBrowser.SelectedFile.DirectoryName;

            Global.g_open_file_name = FileName;
            Global.g_open_file_path = DirectoryName;

            OpenFilePath.Text = DirectoryName;
            OpenFileName.Text = FileName;
        }

        /// <summary>
        /// Only the folder changes here; Global.g_open_file_name keeps whatever file was picked
        /// before.
        /// </summary>
        protected void OpenFileBrowser_SelectedFolderChanged(object sender, EventArgs e)
        {
            string DirectoryName = OpenFileBrowser.CurrentFolder;

            Global.g_open_file_path = DirectoryName;

            OpenFilePath.Text = DirectoryName;
        }

        /// <summary>
        /// Same as the open handler but for the save target, filling Global.g_save_file_name and
        /// Global.g_save_file_path.
        /// </summary>
        protected void SaveFileBrowser_SelectedFileChanged(object sender, EventArgs e)
        {
            string FileName = SaveFileBrowser.SelectedFile.Name;
            string DirectoryName = SaveFileBrowser.SelectedFile.DirectoryName;

            Global.g_save_file_name = FileName;
            Global.g_save_file_path = DirectoryName;

            SaveFilePath.Text = DirectoryName;
            SaveFileName.Text = FileName;
        }

        /// <summary>
        /// Updates only the save folder; the earlier save file name stays in
        /// Global.g_save_file_name.
        /// </summary>
        protected void SaveFileBrowser_SelectedFolderChanged(object sender, EventArgs e)
        {
            string DirectoryName = SaveFileBrowser.CurrentFolder;

            Global.g_save_file_path = DirectoryName;

            SaveFilePath.Text = DirectoryName;
        }

        /// <summary>
        /// Fills Global.g_radio_data in place. It writes the header first, then each section,
        /// rebuilt from Global by its Set_..._For_Write helper just before being copied, so each
        /// helper must run before its copy loop. Offsets are fixed. The voice area alone spans 16
        /// blocks of 256 + 65280 = 65536 bytes from 8240, so the buffer must hold at least 8240 +
        /// 16 × 65536 = 1,056,816 bytes. Nothing is written to disk here.
        /// </summary>
        public void Save_To_File()
        {
            int write_eeprom_address;

            /* Write Save File Header to Save File Adress */
            for (int i = 0; i < Constants.saveFileHeader.Length; i++)
            {
                // Header bytes start at offset 0; the sections below begin at 304 and later.
                Global.g_radio_data[i] = Constants.saveFileHeader[i];
            }

            /* Write Model Definition Parameter Section Data into Save File at 0x0130 */
            write_eeprom_address = 304;
            // Copies the 32 bytes stored by Set_Model_Definition_For_Write.
            for (int eeprom_address = 0; eeprom_address < 32; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_radio_model_definition[eeprom_address];
            }

            /* Write Wide Setting Parameter Section Data into Save File at 0x0230 */
            write_eeprom_address = 560;
            // The four wide-setting parts are contiguous 32-byte blocks at 560, 592, 624 and 656
            // (0x0230 to 0x0290), ending at 688.
            Set_Radio_Wide_Setting_Parameter_For_Write_Part1();
            for (int eeprom_address = 0; eeprom_address < 32; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_radio_wide_setting_parameter_data_1[eeprom_address];
            }

            // Advances to the next 32-byte block after each copy.
            write_eeprom_address += 32;
            Set_Radio_Wide_Setting_Parameter_For_Write_Part2();
            for (int eeprom_address = 0; eeprom_address < 32; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_radio_wide_setting_parameter_data_2[eeprom_address];
            }

            write_eeprom_address += 32;
            Set_Radio_Wide_Setting_Parameter_For_Write_Part3();
            for (int eeprom_address = 0; eeprom_address < 32; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_radio_wide_setting_parameter_data_3[eeprom_address];
            }

            write_eeprom_address += 32;
            Set_Radio_Wide_Setting_Parameter_For_Write_Part4();
            for (int eeprom_address = 0; eeprom_address < 32; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_radio_wide_setting_parameter_data_4[eeprom_address];
            }

            /* Write Frequency Parameter Section Data into Save File at 0x03D0 */
            write_eeprom_address = 976;
            Set_Rf_Frequency_Parameter_Section_For_Write();
            // Copies the 864 bytes of frequency data built by the preceding call (27 blocks of 32,
            // as written to the radio), ending at 1840 where the channel information starts.
            for (int eeprom_address = 0; eeprom_address < 864; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_rf_frequency_parameter_eeprom_data[eeprom_address];
            }

            /* Write Channel Information Parameter Section Data into Save File at 0x0730 */
            write_eeprom_address = 1840;
            // The 16-byte channel information block at 1840 (0x0730) is directly followed by the
            // channel records at 1856.
            Set_Channel_Parameter_Information_Section_For_Write();
            for (int eeprom_address = 0; eeprom_address < 16; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_channel_information_eeprom_data[eeprom_address];
            }

            /* Write Channel Parameter(16 Channel) into Save File at 0x0740 */
            write_eeprom_address = 1856;
            // Each channel is rebuilt, then copied as 32 bytes. Channel n lands at 1856 + 32n, so
            // channel 15 starts at 2336 and the table ends at 2368.
            for (int channel = 0; channel < 16; channel++)
            {
                Set_Channel_Parameter_For_Write(channel);
                for (int eeprom_address = 0; eeprom_address < 32; eeprom_address++)
                {
                    Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_channel_eeprom_data[channel, eeprom_address];
                }
                write_eeprom_address += 32;
            }

            /* Write User Customized VP Text Data Section Data into Save File at 0x0B00 */
            write_eeprom_address = 2816;
            // Covers 288 bytes of user prompt text, from 2816 (0x0B00) through 3103.
            Set_User_Customized_Vp_Text_Section_For_Write();
            for (int eeprom_address = 0; eeprom_address < 288; eeprom_address++)
            {
                Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_user_vp_eeprom_data[eeprom_address];
            }

            /* Write Imported Voice Prompt Length and Name parameter into Save File at 0x2030 */
            write_eeprom_address = 8240;
            // Each of the 16 blocks is a 256-byte name-and-length header, built by
            // Set_Check_Import_Voice_Data_Text_Section_For_Write(block), followed by 65280 bytes
            // of voice data. For block 1 the header starts at 8240 + 65536 = 73776 and its data at
            // 74032.
            for (int block = 0; block < 16; block++)
            {
                Set_Check_Import_Voice_Data_Text_Section_For_Write(block);
                for (int eeprom_address = 0; eeprom_address < 256; eeprom_address++)
                {
                    Global.g_radio_data[eeprom_address + write_eeprom_address] = Global.write_import_voice_data_name_and_length[block, eeprom_address];
                }
                write_eeprom_address += 256;

                // Each source element is a hex string parsed in base 16, so "7F" becomes 127. A
                // non-hex string or a value above FF makes Convert.ToByte throw and stops the save
                // partway. Every source array must have at least 65280 entries.
                for (int import_address = 0; import_address < 65280; import_address++)
                {
                    // The block index selects which of the 16 Global voice arrays feeds this
                    // block, with block 0 using g_import_voice_file_data_1.
                    if (block == 0)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_1[import_address], 16);
                    }
                    else if (block == 1)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_2[import_address], 16);
                    }
                    else if (block == 2)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_3[import_address], 16);
                    }
                    else if (block == 3)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_4[import_address], 16);
                    }
                    else if (block == 4)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_5[import_address], 16);
                    }
                    else if (block == 5)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_6[import_address], 16);
                    }
                    else if (block == 6)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_7[import_address], 16);
                    }
                    else if (block == 7)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_8[import_address], 16);
                    }
                    else if (block == 8)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_9[import_address], 16);
                    }
                    else if (block == 9)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_10[import_address], 16);
                    }
                    else if (block == 10)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_11[import_address], 16);
                    }
                    else if (block == 11)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_12[import_address], 16);
                    }
                    else if (block == 12)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_13[import_address], 16);
                    }
                    else if (block == 13)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_14[import_address], 16);
                    }
                    else if (block == 14)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_15[import_address], 16);
                    }
                    else if (block == 15)
                    {
                        Global.g_radio_data[import_address + write_eeprom_address] = Convert.ToByte(Global.g_import_voice_file_data_16[import_address], 16);
                    }
                }
                // Skips past the data just written, so the next block's header follows directly.
                write_eeprom_address += 65280;
            }
        }

        /// <summary>
        /// Opens a port for the page's serial object and returns whether it is ready. With the
        /// auto-detect entry, it tries each scanned entry whose text contains "USB Serial Port" and
        /// keeps open the first port where checkSerialNumber succeeds. Otherwise it takes the first
        /// space-separated token of the chosen entry and only prepares that port, with no
        /// serial-number check.
        /// </summary>
        protected bool CheckSerialPort(string comport)
        {
            string check_comport;
            bool ret = false;

            string auto_detect_comport;
            if (Global.g_base_language == "en-US")
            {
                auto_detect_comport = "Auto Detect COM Port";
            }
            else if (Global.g_base_language == "es-ES")
            {
                auto_detect_comport = "Puerto COM de detección automática";
            }
            else if (Global.g_base_language == "it-IT")
            {
                auto_detect_comport = "Rilevamento automatico porta COM";
            }
            else if (Global.g_base_language == "ru-RU")
            {
                auto_detect_comport = "Автоматическое распознавание COM-порта";
            }
            else if (Global.g_base_language == "nl")
            {
                auto_detect_comport = "COM-poort automatisch detecteren";
            }
            else if (Global.g_base_language == "fr-FR")
            {
                auto_detect_comport = "Détection automatique du port COM";
            }
            else if (Global.g_base_language == "pt-PT")
            {
                auto_detect_comport = "Detecção automática da porta COM";
            }
            else if (Global.g_base_language == "de-DE")
            {
                auto_detect_comport = "COM-Port automatich erkennen";
            }
            else if (Global.g_base_language == "pl-PL")
            {
                auto_detect_comport = "Automatyczne wykrywanie portów COM";
            }
            else if (Global.g_base_language == "tr")
            {
                auto_detect_comport = "Otomatik Algılama COM Bağlantı Noktası";
            }
            else if (Global.g_base_language == "uk-UA")
            {
                auto_detect_comport = "Автоматичне визначення COM-порту";
            }
            else
            {
                auto_detect_comport = "Auto Detect COM Port";
            }

            // Auto-detect is recognised purely by text equality, so the label above must match the
            // dropdown item added in Page_Load for the same language.
            if (comport == auto_detect_comport)
            {
                // The result reflects the last entry examined. The loop breaks on the first
                // success, and later non-USB entries or failed checks leave false. An empty list
                // returns false.
                foreach (var element in Global.g_search_comport)
                {
                    var exist_serial = element.Contains("USB Serial Port");
                    var pattern = "-";
                    if (exist_serial)
                    {
                        var t = element.IndexOf(pattern);
                        // For "COM5 - USB Serial Port (COM5)", IndexOf finds the dash at 5 and
                        // Substring(0, 4) gives "COM5"; the minus one drops the space before the
                        // dash.
                        check_comport = element.Substring(0, t - 1);
                        Boolean portResult = serial.setPort(check_comport);
                        // prepareSerialPort runs before portResult is looked at, so the
                        // serial-number check happens only when both setPort and prepareSerialPort
                        // reported success.
                        if (serial.prepareSerialPort())
                        {
                            if (portResult)
                            {
                                var result = checkSerialNumber();
                                if (result)
                                {
                                    selected_comport = check_comport;
                                    ret = true;
                                    break;
                                }
                                else
                                {
                                    // A port that opens but fails the serial-number check is
                                    // closed before the next entry is tried.
                                    serial.closeSerialPort();
                                    ret = false;
                                }

                            }
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            else
            {
                // For "COM3 - USB Serial Port (COM3)" the first token is "COM3"; that port is
                // prepared without any serial-number check.
                check_comport = comport.Split(' ')[0];
                selected_comport = check_comport;
                serial.setPort(check_comport);
                ret = serial.prepareSerialPort();
            }

            return ret;
        }

        /// <summary>
        /// Picks a port the same way as CheckSerialPort but goes through serial.searchFastPort, and
        /// waits one second after preparing an auto-detected port before calling checkSerialNumber.
        /// It does not record selected_comport. For a manual choice it passes the entry's first
        /// token, the port name, to searchFastPort, as CheckSerialPort does.
        /// </summary>
        protected bool CheckFastSerialPort(string comport)
        {
            string check_comport;
            bool ret = false;

            string auto_detect_comport;
            if (Global.g_base_language == "en-US")
            {
                auto_detect_comport = "Auto Detect COM Port";
            }
            else if (Global.g_base_language == "es-ES")
            {
                auto_detect_comport = "Puerto COM de detección automática";
            }
            else if (Global.g_base_language == "it-IT")
            {
                auto_detect_comport = "Rilevamento automatico porta COM";
            }
            else if (Global.g_base_language == "ru-RU")
            {
                auto_detect_comport = "Автоматическое распознавание COM-порта";
            }
            else if (Global.g_base_language == "nl")
            {
                auto_detect_comport = "COM-poort automatisch detecteren";
            }
            else if (Global.g_base_language == "fr-FR")
            {
                auto_detect_comport = "Détection automatique du port COM";
            }
            else if (Global.g_base_language == "pt-PT")
            {
                auto_detect_comport = "Detecção automática da porta COM";
            }
            else if (Global.g_base_language == "de-DE")
            {
                auto_detect_comport = "COM-Port automatich erkennen";
            }
            else if (Global.g_base_language == "pl-PL")
            {
                auto_detect_comport = "Automatyczne wykrywanie portów COM";
            }
            else if (Global.g_base_language == "tr")
            {
                auto_detect_comport = "Otomatik Algılama COM Bağlantı Noktası";
            }
            else if (Global.g_base_language == "uk-UA")
            {
                auto_detect_comport = "Автоматичне визначення COM-порту";
            }
            else
            {
                auto_detect_comport = "Auto Detect COM Port";
            }

            // Uses the same label matching as CheckSerialPort, so these strings must stay in step
            // with Page_Load.
            if (comport == auto_detect_comport)
            {
                foreach (var element in Global.g_search_comport)
                {
                    var exist_serial = element.Contains("USB Serial Port");
                    var pattern = "-";
                    if (exist_serial)
                    {
                        var t = element.IndexOf(pattern);
                        check_comport = element.Substring(0, t - 1);
                        Boolean portResult = serial.searchFastPort(check_comport);

                        if (serial.prepareSerialPort())
                        {
                            if (portResult)
                            {
                                // Blocks the request thread for one second per USB candidate
                                // before the serial-number query, so auto-detect over n candidates
                                // takes at least n seconds.
                                System.Threading.Thread.Sleep(1000);
                                var result = checkSerialNumber();
                                if (result)
                                {
                                    ret = true;
                                    break;
                                }
                                else
                                {
                                    // A failed candidate is closed so the next one can be opened.
                                    serial.closeSerialPort();
                                    ret = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            else
            {
                // The result here comes from prepareSerialPort alone.
                serial.searchFastPort(comport.Split(' ')[0]);
                ret = serial.prepareSerialPort();
            }
            return ret;
        }

        /// <summary>
        /// Page method polled from the browser; it returns the percentage last set by
        /// changeProgressPercent. Because progressPercent is read from a static method, it is
        /// shared by all requests to the page rather than held per user.
        /// </summary>
        [WebMethod]
        public static int UpdateProgress_Tick()
        {
            return progressPercent;
        }

        /// <summary>
        /// Gives an integer percentage with truncation: 3 of 8 gives 300 / 8 = 37. A max of zero
        /// throws DivideByZeroException, and a progressi above max gives more than 100.
        /// </summary>
        protected void changeProgressPercent(int progressi, int max)
        {
            progressPercent = (progressi * 100) / max;
        }

        /// <summary>
        /// Builds an "NNN.NN" string from the five bytes at 0x1A-0x1E, with a dot after the third;
        /// the bytes '1','0','2','0','5' give "102.05". Each byte becomes the char with the same
        /// code.
        /// </summary>
        public void Check_Codeplug_Version()
        {
            char[] codeplug_version = new char[6];
            codeplug_version[0] = Convert.ToChar(eeprom_data[0x001a]);
            codeplug_version[1] = Convert.ToChar(eeprom_data[0x001b]);
            codeplug_version[2] = Convert.ToChar(eeprom_data[0x001c]);
            codeplug_version[3] = Convert.ToChar(0x002e); /* Dot */
            codeplug_version[4] = Convert.ToChar(eeprom_data[0x001d]);
            codeplug_version[5] = Convert.ToChar(eeprom_data[0x001e]);
            string temp_codeplug_version = new string(codeplug_version);
            // When all five bytes are zero, no version is stored, and the result is saved as empty
            // rather than as null characters around a dot.
            if (temp_codeplug_version == "\0\0\0.\0\0")
            {
                temp_codeplug_version = "";
            }
            Global.g_codeplug_version = temp_codeplug_version;
        }

        /// <summary>
        /// Same layout and empty rule as the codeplug version, but read from offsets 0x00-0x04 of
        /// eeprom_data.
        /// </summary>
        public void Check_Firmware_Version()
        {
            char[] firmware_version = new char[6];
            firmware_version[0] = Convert.ToChar(eeprom_data[0x0000]);
            firmware_version[1] = Convert.ToChar(eeprom_data[0x0001]);
            firmware_version[2] = Convert.ToChar(eeprom_data[0x0002]);
            firmware_version[3] = Convert.ToChar(0x002e); /* Dot */
            firmware_version[4] = Convert.ToChar(eeprom_data[0x0003]);
            firmware_version[5] = Convert.ToChar(eeprom_data[0x0004]);
            string temp_firmware_version = new string(firmware_version);
            if (temp_firmware_version == "\0\0\0.\0\0")
            {
                temp_firmware_version = "";
            }
            Global.g_firmware_version = temp_firmware_version;
        }

        /// <summary>
        /// Decodes the model block held in eeprom_data into Global strings. Offsets 0x02-0x04
        /// overlap those read by Check_Firmware_Version, so the meaning depends on which block
        /// eeprom_data holds when each method runs.
        /// </summary>
        public void Check_Model_Definition()
        {
            int max_ch_value = 0;
            // The raw byte is stored as decimal text, so 0x10 gives "16".
            max_ch_value = eeprom_data[0x0002];
            Global.g_maximum_channel = max_ch_value.ToString();

            int frequency_range_value = 0;
            // The low nibble picks the band: 0-3, 4-7 and 8-10 give the three band names, while 11
            // and 12-15 give the two literal range strings. A byte of 0x29 has nibble 9, so the
            // band is UHF.
            frequency_range_value = eeprom_data[0x0003] & 0x0f;
            if (frequency_range_value <= 3)
            {
                Global.g_frequency_range = "VHF";
            }
            else if (frequency_range_value > 3 && frequency_range_value <= 7)
            {
                Global.g_frequency_range = "VHF2";
            }
            else if (frequency_range_value > 7 && frequency_range_value <= 10)
            {
                Global.g_frequency_range = "UHF";
            }
            else if (frequency_range_value == 11)
            {
                Global.g_frequency_range = "450.000000 ~ 470.000000";
            }
            else
            {
                Global.g_frequency_range = "446.006250 - 446.193750";
            }

            int region_value = 0;
            // The two-bit mask covers all four cases, so the regional code is set on every call.
            region_value = eeprom_data[0x0004] & 0x03;
            if (region_value == 0x00)
            {
                Global.g_regional_code = "APAC";
            }
            else if (region_value == 0x01)
            {
                Global.g_regional_code = "LACR";
            }
            else if (region_value == 0x02)
            {
                Global.g_regional_code = "03";
            }
            else if (region_value == 0x03)
            {
                Global.g_regional_code = "06";
            }

            int model_name_value = 0;
            // Only bit 0 of 0x06 chooses between the two model names; the other bits are ignored.
            model_name_value = eeprom_data[0x0006] & 0x01;
            if (model_name_value == 0)
            {
                Global.g_model_name = "CLR446";
            }
            else
            {
                Global.g_model_name = "CLR PLUS";
            }

            // The ten bytes at 0x10-0x19 become the serial number as they are; unlike the version
            // readers, zero bytes stay as null characters rather than mapping to empty.
            char[] serial_number = new char[10];
            serial_number[0] = Convert.ToChar(eeprom_data[0x0010]);
            serial_number[1] = Convert.ToChar(eeprom_data[0x0011]);
            serial_number[2] = Convert.ToChar(eeprom_data[0x0012]);
            serial_number[3] = Convert.ToChar(eeprom_data[0x0013]);
            serial_number[4] = Convert.ToChar(eeprom_data[0x0014]);
            serial_number[5] = Convert.ToChar(eeprom_data[0x0015]);
            serial_number[6] = Convert.ToChar(eeprom_data[0x0016]);
            serial_number[7] = Convert.ToChar(eeprom_data[0x0017]);
            serial_number[8] = Convert.ToChar(eeprom_data[0x0018]);
            serial_number[9] = Convert.ToChar(eeprom_data[0x0019]);
            string str_serial_number = new string(serial_number);
            Global.g_serial_number = str_serial_number;
        }

        /// <summary>
        /// Stores the first 32 bytes of data for Save_To_File, which copies them to offset 0x0130.
        /// A shorter array throws IndexOutOfRangeException, and bytes past 32 are not stored.
        /// </summary>
        public void Set_Model_Definition_For_Write(byte[] data)
        {
            for (int eeprom_address = 0; eeprom_address < 32; eeprom_address++)
            {
                Global.write_radio_model_definition[eeprom_address] = data[eeprom_address];
            }
        }

        /// <summary>
        /// Decodes the wide-setting block in eeprom_data, offsets 0x07 to 0x1D, into Global values.
        /// Bit fields are masked and then shifted down, and a value outside a setting's accepted
        /// range is replaced by that setting's fixed default.
        /// </summary>
        public void Check_Radio_Wide_Setting_Parameter_Part1()
        {
            int Value = 0;

            //check CodePlug Password
            char[] CodePlug_Password = new char[4];
            // The four bytes at 0x07-0x0A form the password. A zero first byte means none is set;
            // otherwise all four bytes are kept, even when later ones are zero.
            CodePlug_Password[0] = Convert.ToChar(eeprom_data[0x0007]);
            CodePlug_Password[1] = Convert.ToChar(eeprom_data[0x0008]);
            CodePlug_Password[2] = Convert.ToChar(eeprom_data[0x0009]);
            CodePlug_Password[3] = Convert.ToChar(eeprom_data[0x000A]);
            string temp_password = "";
            if (CodePlug_Password[0] == 0x00)
            {
                temp_password = "";
            }
            else
            {
                temp_password = new string(CodePlug_Password);
            }
            Global.g_codeplug_password = temp_password;

            //Check Confirm Password
            char[] Confirm_Password = new char[4];
            // The confirmation copy at 0x0B-0x0E is decoded by the same rule.
            Confirm_Password[0] = Convert.ToChar(eeprom_data[0x000b]);
            Confirm_Password[1] = Convert.ToChar(eeprom_data[0x000c]);
            Confirm_Password[2] = Convert.ToChar(eeprom_data[0x000d]);
            Confirm_Password[3] = Convert.ToChar(eeprom_data[0x000e]);
            if (Confirm_Password[0] == 0x00)
            {
                temp_password = "";
            }
            else
            {
                temp_password = new string(Confirm_Password);
            }
            Global.g_confirm_password = temp_password;

            //Battery Save
            if ((eeprom_data[0x0010] & 0x01) == 0x01)
            {
                // Byte 0x10 packs three settings: bit 0 battery save, bits 2-6 reset delay and bit
                // 7 restore-default enable. A value of 0x1D decodes as battery save on, delay 7
                // and restore off.
                Global.g_battery_save_value = "on";
            }
            else
            {
                Global.g_battery_save_value = "off";
            }

            //Reset delay timer
            Value = (eeprom_data[0x0010] & 0x7c) >> 2;
            // Five bits give 0-31; only 1-20 is accepted, and anything else, including 0, becomes
            // 3. For 0x1D, (0x1D & 0x7C) >> 2 = 0x1C >> 2 = 7.
            if (Value < 1 || Value > 20)
            {
                Global.g_codeplug_reset_delay = 3;
            }
            else
            {
                Global.g_codeplug_reset_delay = Value;
            }

            //Enable Restore Factory Default
            if (((eeprom_data[0x0010] & 0x80) >> 7) == 0x01)
            {
                Global.g_enable_restore_factory_default = "on";
            }
            else
            {
                Global.g_enable_restore_factory_default = "off";
            }

            //Talk Permit Tone
            if (((eeprom_data[0x0011] & 0x04) >> 2) == 0x01)
            {
                // Bits 2 to 5 of byte 0x11 are four separate on/off flags for the talk permit,
                // keypad, roger beep and accessory sidetone tones. Bits 0, 1, 6 and 7 are not
                // read.
                Global.g_talk_permit_tone_value = "on";
            }
            else
            {
                Global.g_talk_permit_tone_value = "off";
            }

            //Key Pad Tone
            if (((eeprom_data[0x0011] & 0x08) >> 3) == 0x01)
            {
                Global.g_keypad_tone_value = "on";
            }
            else
            {
                Global.g_keypad_tone_value = "off";
            }

            //Roger Beep Tone
            if (((eeprom_data[0x0011] & 0x10) >> 4) == 0x01)
            {
                Global.g_roger_beep_tone_value = "on";
            }
            else
            {
                Global.g_roger_beep_tone_value = "off";
            }

            //Accessory Sidetone
            if (((eeprom_data[0x0011] & 0x20) >> 5) == 0x01)
            {
                Global.g_accessory_sidetone_value = "on";
            }
            else
            {
                Global.g_accessory_sidetone_value = "off";
            }

            //Transmit Timeout Timer
            Value = eeprom_data[0x0012] & 0x03;
            if (Value > 0x03)
            {
                Global.g_transmit_timeout_timer_value = 1;
            }
            else
            {
                // Stored as the raw two-bit value, 0 to 3.
                Global.g_transmit_timeout_timer_value = Value;
            }

            //Menu Item 1
            Value = eeprom_data[0x0013] & 0x001f;
            // Each of the four menu slots at 0x13-0x16 uses the low five bits. Values 0-4 are
            // kept, and 5-31 reset the slot to 0.
            if (Value > 4)
            {
                Global.g_menu_item_1_value = 0;
            }
            else
            {
                Global.g_menu_item_1_value = Value;
            }

            //Menu Item 2
            Value = eeprom_data[0x0014] & 0x001f;
            if (Value > 4)
            {
                Global.g_menu_item_2_value = 0;
            }
            else
            {
                Global.g_menu_item_2_value = Value;
            }

            //Menu Item 3
            Value = eeprom_data[0x0015] & 0x001f;
            if (Value > 4)
            {
                Global.g_menu_item_3_value = 0;
            }
            else
            {
                Global.g_menu_item_3_value = Value;
            }

            //Menu Item 4
            Value = eeprom_data[0x0016] & 0x001f;
            if (Value > 4)
            {
                Global.g_menu_item_4_value = 0;
            }
            else
            {
                Global.g_menu_item_4_value = Value;
            }

            //Auto Power off
            Value = eeprom_data[0x0018] & 0x03;
            // Byte 0x17 is not read; auto power-off comes from the low two bits of 0x18.
            if (Value > 0x03)
            {
                Global.g_auto_power_off_value = 1;
            }
            else
            {
                Global.g_auto_power_off_value = Value;
            }

            //PL Reverse Burst Type
            Value = eeprom_data[0x0019] & 0x01;
            // Byte 0x19 packs four fields: bit 0 reverse-burst type, bits 2-3 LED pattern, bits
            // 4-5 accessory microphone gain and bits 6-7 internal microphone gain. Bit 1 is not
            // read.
            if (Value > 0x01)
            {
                Global.g_pl_reverse_burst_type_value = 0;
            }
            else
            {
                Global.g_pl_reverse_burst_type_value = Value;
            }

            //LED Pattern
            Value = (eeprom_data[0x0019] & 0x0c) >> 2;
            if (Value > 0x03)
            {
                Global.g_led_pattern_value = 1;
            }
            else
            {
                Global.g_led_pattern_value = Value;
            }

            //Accessory Microphone Gain
            Value = (eeprom_data[0x0019] & 0x30) >> 4;
            // Gain accepts 0-2; the two-bit value 3 falls back to 1.
            if (Value > 2)
            {
                Global.g_accessory_microphone_gain_value = 1;
            }
            else
            {
                Global.g_accessory_microphone_gain_value = Value;
            }

            //Internal Microphone Gain
            Value = (eeprom_data[0x0019] & 0xc0) >> 6;
            // The same rule applies to the internal microphone. For 0xD0, (0xD0 & 0xC0) >> 6 = 3,
            // so internal gain becomes 1, while (0xD0 & 0x30) >> 4 = 1 keeps accessory gain at 1.
            if (Value > 2)
            {
                Global.g_internal_microphone_gain_value = 1;
            }
            else
            {
                Global.g_internal_microphone_gain_value = Value;
            }

            //VOX Level
            Value = eeprom_data[0x001a] & 0x03;
            // Byte 0x1A holds the internal VOX level in bits 0-1 and the accessory VOX level in
            // bits 2-3.
            if (Value > 0x03)
            {
                Global.g_vox_level_value = 1;
            }
            else
            {
                Global.g_vox_level_value = Value;
            }

            //Accessory VOX Level
            Value = (eeprom_data[0x001a] & 0x0c) >> 2;
            if (Value > 3)
            {
                Global.g_accessory_vox_level_value = 1;
            }
            else
            {
                Global.g_accessory_vox_level_value = Value;
            }

            //Language selection
            Value = eeprom_data[0x001b] & 0x0f;
            // The low nibble of 0x1B selects the language, 0-10; values 11-15 reset it to 0.
            if (Value > 10)
            {
                Global.g_language_value = 0;
            }
            else
            {
                Global.g_language_value = Value;
            }

            //Key Call Tone
            Value = (eeprom_data[0x001b] & 0x70) >> 4;
            // Bits 4-6 of the same byte give the call tone; 0-6 are kept and 7 becomes 0.
            if (Value > 6)
            {
                Global.g_call_tone_value = 0;
            }
            else
            {
                Global.g_call_tone_value = Value;
            }

            //Channel Anouncement offset
            Value = eeprom_data[0x001c] & 0x0f;
            // Uses the low nibble of 0x1C; values 8-15 reset the offset to 0.
            if (Value > 7)
            {
                Global.g_channel_announcement_offset_value = 0;
            }
            else
            {
                Global.g_channel_announcement_offset_value = Value;
            }


            //Power Up Audio
            Value = eeprom_data[0X001d] & 0X03;
            // Byte 0x1D holds power-up audio in bits 0-1 and power-down audio in bits 4-5.
            if (Value > 0x03)
            {
                Global.g_power_up_audio_value = 0;
            }
            else
            {
                Global.g_power_up_audio_value = Value;
            }

            //Power Down Audio
            Value = (eeprom_data[0x001d] & 0x30) >> 4;
            // Power-down audio accepts 0-2. A value of 3 becomes 0, unlike the gain fields, which
            // fall back to 1.
            if (Value > 2)
            {
                Global.g_power_down_audio_value = 0;
            }
            else
            {
                Global.g_power_down_audio_value = Value;
            }
        }
    }
}
