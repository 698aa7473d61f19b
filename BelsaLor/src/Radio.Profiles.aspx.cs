/*
 * Static page methods that load, create, save and register radio code plug profiles (.cpg files),
 * plus two that delete rows from the read_radio_info table. Each method creates a scratch Radio
 * instance only to reach its instance helpers, while all lasting state lives in Global statics
 * shared by every request in the process. When a profile is opened or copied, the whole file image
 * goes into Global.g_radio_data, and then each section at its fixed offset is staged in
 * mdf.eeprom_data and passed to the matching Check_ method. The profile id, name, model and folder
 * arrays are rebuilt from my_profile_info_data after each insert; slot 0 stays unused and entries
 * start at index 1, matching the profile_list_N ids in the returned HTML. SendMakeNewProfile has
 * to run before SendSaveAs, because it sets g_open_profile_name and g_reserve_profile_data_index,
 * which SendSaveAs uses for the file name and the inserted row id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Speech.Synthesis;
using BelsaLor.Applications.basepage;
using System.Data.SQLite;
using System.Management;
using System.Web.Services;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


// 2022/10/26 Basic function added
namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        // 將字串中的單引號轉義, 以便放入 SQL 字串常值
        private static string EscapeSqlText(string text)
        {
            // A null text comes back as null, and concatenating null into the SQL strings below
            // adds nothing, so the literal becomes ''. Doubling quotes turns O'Hara into O''Hara,
            // which SQLite reads back as the original text.
            return text == null ? null : text.Replace("'", "''");
        }

        //比對所開的檔案檔名是否存在此程式右區Profile列表中
        [WebMethod]
        public static string CheckOpenFileExists()
        {
            // Checks whether the file named by g_open_file_path and g_open_file_name is already in
            // the profile list. If the file is on disk, its image is loaded and decoded into the
            // global state whether or not it is listed. An unlisted file also gets a new SQLite
            // row, and the method returns an HTML list entry for it; a listed file returns
            // "Exists". A missing file returns "NoFileName" or "NoExists" and loads nothing.
            int FileLength = 0;
            int count = 0;
            int address = 0;
            bool FileExist_Check = false;

            // g_open_profile_path is set to the open folder before any check, so it changes even
            // when the file turns out to be missing.
            Global.g_open_profile_path = Global.g_open_file_path;
            string CpgIsOpenPath = Global.g_open_file_path;
            // With a null file name the concatenation still gives the folder followed by a
            // backslash, which is not an existing file, so that case falls through to
            // "NoFileName".
            string open_file_path = Global.g_open_file_path + "\\" + Global.g_open_file_name;

            // The profile arrays are rebuilt with an unused slot 0, so this length is the row
            // count plus one, and comparing slot 0 (null) with the path never matches.
            int profile_list_length = Global.g_profile_data_address.Length;

            //確認目前開啟的檔案路徑在目前列表中是否存在，且若存在則檢查開啟的檔名是否於此路徑中(因為檔名部分可自訂)
            for (int Index = 0; Index < profile_list_length; Index++)
            {
                // First pass: the flag ends false as soon as any listed folder equals the open
                // folder, and true if none does. Throughout this method, true means the file is
                // not yet listed.
                if(CpgIsOpenPath == Global.g_profile_data_address[Index])
                {
                    //當路徑存在，再比對檔名於此路徑中是否存在
                    FileExist_Check = false;
                    break;
                }
                else
                {
                    //當路徑不存在
                    FileExist_Check = true;
                }
            }

            // The second pass runs only when the folder was found, and it tightens the match so
            // that folder and name must belong to the same entry.
            if (FileExist_Check == false)
            {
                for (int Index = 0; Index < profile_list_length; Index++)
                {
                    // Example: a listed entry with folder D:\cp and name Site matches an open file
                    // Site.cpg in D:\cp. Site2.cpg in the same folder leaves the flag true, so it
                    // is added as a new profile.
                    if (CpgIsOpenPath == Global.g_profile_data_address[Index] && Global.g_open_file_name == (Global.g_profile_data_name[Index] + ".cpg"))
                    {
                        FileExist_Check = false;
                        break;
                    }
                    else
                    {
                        FileExist_Check = true;
                    }
                }
            }

            
                // Existence is checked on disk, separately from the list, so a listed profile
                // whose file was deleted still returns "NoExists".
                FileInfo fileinfo = new FileInfo(open_file_path);

                // 如果此檔案存在
                if (fileinfo.Exists)
                {
                    Radio mdf = new Radio();
                    // Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue
                    // bytes.
                    FileLength = Convert.ToInt32(fileinfo.Length);

                    byte[] cpg_data = new byte[FileLength];

                    Stream stream = fileinfo.OpenRead();
                    stream.Read(cpg_data, 0, FileLength);
                    // Closed once read, before the sections are taken from cpg_data.
                    stream.Close();

                    // Global.g_radio_data must be at least as long as the file. Bytes past the
                    // file length keep whatever an earlier load left there.
                    for (int i = 0; i < FileLength; i++)
                        Global.g_radio_data[i] = cpg_data[i];

                    //--------------------------------------------------------
                    // Model_Define
                    mdf.eeprom_data = new byte[32];
                    // The Check_ methods take no buffer argument, so each section is copied into
                    // mdf.eeprom_data right before its call, and each copy must stay paired with
                    // its call in this order. The model definition is bytes 304 to 335, the code
                    // plug version 336 to 367 and the firmware version 368 to 399.
                    address = 304;
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Model_Definition();
                    // The same 32 model-definition bytes are also handed to
                    // Set_Model_Definition_For_Write right after they are checked.
                    mdf.Set_Model_Definition_For_Write(mdf.eeprom_data);

                    // Code_Plug_Ver
                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Codeplug_Version();

                    // FW_Plug_Ver
                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Firmware_Version();


                    // Radio_Wide_Set
                    address = 560;
                    // Radio-wide settings are four consecutive 32-byte blocks at 560, 592, 624 and
                    // 656, ending before 688.
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part1();

                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part2();

                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part3();

                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part4();

                    // RF_Set
                    address = 976;
                    // 25 blocks of 32 bytes run from 976 to 1775, and each block is decoded as
                    // four entries. count keeps the running entry number, so entries 0 to 99 are
                    // passed as count + i together with the position 0 to 3 inside the block.
                    // Example: the third block (j = 2, address 1040) gives entries 8, 9, 10 and
                    // 11.
                    for (int j = 0; j < 25; j++)
                    {
                        for (int i = 0; i < 32; i++)
                        {
                            mdf.eeprom_data[i] = cpg_data[address + i];
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            mdf.Check_Rf_Frequency_Parameter_Section((count + i), i);
                        }
                        count = count + 4;
                        address += 32;
                    }



                    //--------------------------------------------------------
                    // Channel_Para_Info
                    address = 1840;
                    // This section is only 16 bytes, so just the lower half of the 32-byte buffer
                    // is replaced, and bytes 16 to 31 still hold the last RF block.
                    for (int i = 0; i < 16; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Channel_Parameter_Information_Section();


                    // Channel_Para
                    address = 1856;
                    // Sixteen channel blocks of 32 bytes run from 1856 to 2367, and each is passed
                    // with its channel number j.
                    for (int j = 0; j < 16; j++)
                    {
                        for (int i = 0; i < 32; i++)
                        {
                            mdf.eeprom_data[i] = cpg_data[address + i];
                        }
                        mdf.Check_Channel_Parameter_Section(j);
                        address += 32;
                    }
                    // Runs once after all sixteen channel blocks are decoded, without staging new
                    // bytes.
                    mdf.Check_Escalate_Call_Channel_Name();


                    //--------------------------------------------------------
                    // User_Customized_nr
                    address = 2816;
                    // Sixteen records of 18 bytes run from 2816 to 3103. The buffer is still 32
                    // bytes, so bytes 18 to 31 keep what the last channel block left there.
                    for (int j = 0; j < 16; j++)
                    {
                        for (int i = 0; i < 18; i++)
                        {
                            mdf.eeprom_data[i] = cpg_data[address + i];
                        }
                        mdf.Check_User_Customized_Vp_Text_Section(j);
                        address += 18;
                    }


                    // A length of 8240 or less means the file ends before the voice area at 8240,
                    // so every part is staged as 255 instead of being read. Each of the 16 slots
                    // is a 256-byte text part followed by a 65280-byte data part, 65536 bytes in
                    // all, so the area spans 8240 to 1056815. New arrays replace the 32-byte
                    // buffer because these parts are larger.
                    if (FileLength < 8241)
                    {
                        address = 8240;
                        for(int j = 0; j < 16; j++)
                        {
                            mdf.eeprom_data = new byte[256];
                            for (int i = 0; i < 256; i++)
                            {
                                mdf.eeprom_data[i] = 255;
                            }
                            mdf.Check_Import_Voice_Data_Text_Section(j);
                            address = address + 256;

                            mdf.eeprom_data = new byte[65280];
                            for (int i = 0; i < 65280; i++)
                            {
                                mdf.eeprom_data[i] = 255;
                            }
                            mdf.Check_Import_Voice_Data_File_Section(j);
                            address = address + 65280;
                        }
                        
                    }
                    else
                    {
                        // Here the parts come from the file image, which must reach byte 1056815
                        // for all 16 slots to be read without an index error.
                        address = 8240;
                        for (int j = 0; j < 16; j++)
                        {
                            mdf.eeprom_data = new byte[256];
                            for (int i = 0; i < 256; i++)
                            {
                                mdf.eeprom_data[i] = cpg_data[address + i];
                            }
                            mdf.Check_Import_Voice_Data_Text_Section(j);
                            address = address + 256;

                            mdf.eeprom_data = new byte[65280];
                            for (int i = 0; i < 65280; i++)
                            {
                                mdf.eeprom_data[i] = cpg_data[address + i];
                            }
                            mdf.Check_Import_Voice_Data_File_Section(j);
                            address = address + 65280;
                        }
                    }
                    Global.g_click_read_radio = false;


                    // The profile name is the file name up to its last ".cpg", so Site.cpg gives
                    // Site. A name without ".cpg" leaves g_open_profile_name at its previous
                    // value.
                    int idx = Global.g_open_file_name.LastIndexOf(".cpg");
                    if (idx != -1)
                    {
                        Global.g_open_profile_name = Global.g_open_file_name.Substring(0, idx);
                    }


                    // Only an unlisted file gets a database row; a listed one returns "Exists"
                    // after its data has already been loaded above.
                    if (FileExist_Check == true)
                    {
                        //sql default no need to click profile
                        Global.g_profile_data_index++;
                        // The new row's Id is the incremented counter, stored with the current
                        // model name, the open folder and an empty Details column.
                        mdf.SqliteExecuteNonQuery("insert into my_profile_info_data values('" + Global.g_profile_data_index.ToString() + "','" + EscapeSqlText(Global.g_open_profile_name) + "','" + EscapeSqlText(Global.g_model_name) + "','" + EscapeSqlText(Global.g_open_file_path) + "','')");

                        DataSet dsMyProfileData = (DataSet)mdf.SqliteQuery("select Id,Name,Model,Address,Details from my_profile_info_data ");

                        if (dsMyProfileData != null && dsMyProfileData.Tables.Count > 0 && dsMyProfileData.Tables[0].Rows.Count > 0)
                        {
                            // The arrays are reallocated one longer than the row count and filled
                            // from index 1, and g_profile_data_index ends as the row count.
                            // Example: 4 rows give arrays of length 5 and an index of 4.
                            int length = dsMyProfileData.Tables[0].Rows.Count + 1;
                            Global.g_profile_data_id = new string[length];
                            Global.g_profile_data_name = new string[length];
                            Global.g_profile_data_model = new string[length];
                            Global.g_profile_data_address = new string[length];

                            for (int i = 0; i < dsMyProfileData.Tables[0].Rows.Count; i++)
                            {
                                String Id = dsMyProfileData.Tables[0].Rows[i][0].ToString();
                                String Name = dsMyProfileData.Tables[0].Rows[i][1].ToString();
                                String Model = dsMyProfileData.Tables[0].Rows[i][2].ToString();
                                String Address = dsMyProfileData.Tables[0].Rows[i][3].ToString();
                                Global.g_profile_data_id[i + 1] = Id;
                                Global.g_profile_data_name[i + 1] = Name;
                                Global.g_profile_data_model[i + 1] = Model;
                                Global.g_profile_data_address[i + 1] = Address;
                            }
                            Global.g_profile_data_index = dsMyProfileData.Tables[0].Rows.Count;
                        }
                        else
                        {
                            // With no rows, only the unused slot 0 remains and the count is zero.
                            Global.g_profile_data_id = new string[1];
                            Global.g_profile_data_name = new string[1];
                            Global.g_profile_data_model = new string[1];
                            Global.g_profile_data_address = new string[1];
                            Global.g_profile_data_index = 0;
                        }

                        // The second query rewrites only the Id column, in ascending id order,
                        // over the same positions from 1 upward.
                        dsMyProfileData = (DataSet)mdf.SqliteQuery("SELECT * FROM my_profile_info_data ORDER BY id ASC");
                        if (dsMyProfileData != null && dsMyProfileData.Tables.Count > 0 && dsMyProfileData.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsMyProfileData.Tables[0].Rows.Count; i++)
                            {
                                String Id = dsMyProfileData.Tables[0].Rows[i][0].ToString();
                                Global.g_profile_data_id[i + 1] = Id;
                            }
                        }
                        // The element id is profile_list_ plus the row count, and the profile name
                        // is HTML-encoded before it goes into the markup.
                        string MyProfileDiv = "<div class ='profile-value'><a href = \"javascript:void(0);\" id=\"profile_list_" + (Global.g_profile_data_index).ToString() + "\"  onclick = \"openProfileList(this)\" >" + HttpUtility.HtmlEncode(Global.g_open_profile_name) + "</a></div>";

                        return MyProfileDiv;
                    }
                    else
                    {
                        return "Exists";
                    }
                }
                // 如果此檔案不存在
                else
                {
                    // The file is not on disk. "NoFileName" is returned when no name was ever set,
                    // otherwise "NoExists".
                    if(Global.g_open_file_name == null)
                    {
                        return "NoFileName";
                    }
                    else
                    {
                        return "NoExists";
                    }
                    
                    

                }
            
            
            
        }

        // 從 js 接收到的前端新撈出單筆 List 刪除訊息, 並重新 query db 選出新的 profile index
        [WebMethod]
        public static int SendDeleteReadRadioDb(object Products)
        {
            // Products arrives already deserialized, so it is serialized back to JSON and parsed
            // as a JArray, and only the first element's serial_name is used. Every read_radio_info
            // row with that name is deleted. The stored passwords are cleared, and the 1-based
            // name list is rebuilt from the rows that remain.
            JavaScriptSerializer json_serializer = new JavaScriptSerializer();
            string SendDeleteReadRadioDb = json_serializer.Serialize(Products);
            JArray ja = JArray.Parse(SendDeleteReadRadioDb);
            Radio mdf = new Radio();

            string delete_serial_name = (string)ja[0]["serial_name"];

            mdf.SqliteExecuteNonQuery("delete from read_radio_info WHERE read_radio_name = '" + EscapeSqlText(delete_serial_name) + "'");
            // The list is dropped first, so it stays null when no rows remain after the delete.
            if(Global.g_read_radio_profile_name  != null)
            {
                Global.g_read_radio_profile_name = null;
            }

            // Both passwords are reset to empty on every call, whichever record was removed.
            Global.g_codeplug_password = "";
            Global.g_confirm_password = "";

            // 目前只用於抓取有沒有亞舊資料, 因為 Index 不會是透過 js 記錄下來的數字, 而是持續爬增的值
            DataSet dsReadRadio = mdf.SqliteQuery("select read_radio_name from read_radio_info ");
            if (dsReadRadio != null && dsReadRadio.Tables.Count > 0 && dsReadRadio.Tables[0].Rows.Count > 0)
            {
                // The name list uses the same layout as the profile arrays: slot 0 is unused and
                // names start at index 1. g_check_read_password is not reallocated, so it must
                // already hold at least row count + 1 entries, and each remaining position is
                // reset to false.
                int length = dsReadRadio.Tables[0].Rows.Count + 1;
                Global.g_read_radio_profile_name = new string[length];
                for (int i = 0; i < dsReadRadio.Tables[0].Rows.Count; i++)
                {
                    string Index = (i + 1).ToString();
                    string name = dsReadRadio.Tables[0].Rows[i][0].ToString();
                    Global.g_read_radio_profile_name[i + 1] = name;

                    Global.g_check_read_password[i + 1] = false;
                }
                // The value returned is the number of tables in the result set, which is 1
                // whenever any row remains, not the number of rows. It is 0 when the table is
                // empty.
                return dsReadRadio.Tables.Count;
            }
            else return 0;
        }

        // 刪除一個 db 的所有檔案資料
        [WebMethod]
        public static string SendDeleteAllReadRadioDb()
        {
            // Drops the in-memory name list and deletes every read_radio_info row. It returns
            // "success" without checking the outcome of the command.
            Radio mdf = new Radio();

            Global.g_read_radio_profile_name = null;

            mdf.SqliteExecuteNonQuery("delete from read_radio_info");

            return "success";
        }

        /// <summary>
        /// Sets up the global state for a new, unsaved profile. When model_type is "Model", the
        /// sections are decoded from the built-in reference image for the chosen model; any other
        /// type copies an existing listed profile selected through model_id. Both paths end by
        /// choosing an unused ProfileN name and reserving N as the id for the later SendSaveAs
        /// insert. The method returns "Success", or "NoFile" when the source file is gone.
        /// </summary>
        [WebMethod]
        public static string SendMakeNewProfile(object Products)
        {
            JavaScriptSerializer json_serializer = new JavaScriptSerializer();
            string MakeNewProfileData = json_serializer.Serialize(Products);
            JArray ja = JArray.Parse(MakeNewProfileData);
            Radio mdf = new Radio();

            int address;
            int count = 0;

            string model_name = (string)ja[0]["model_name"];
            string model_type = (string)ja[0]["model_type"];
            string model_div_id = (string)ja[0]["model_id"];

            // Any model name other than exactly "CLR446" selects the CLR PLUS reference image.
            if (model_type == "Model")
            {
                    if (model_name == "CLR446")
                    {
                        Global.g_model_name = "CLR446";
                    }
                    else
                    {
                        Global.g_model_name = "CLR PLUS";
                    }

                    // The offsets and call order are the same as when opening a file, but the
                    // bytes come from Global.g_clr_ref or Global.g_clr_plus_ref. This branch does
                    // not copy the reference image into Global.g_radio_data.
                    mdf.eeprom_data = new byte[32];
                    address = 304;
                    for (int i = 0; i < 32; i++)
                    {
                        if (model_name == "CLR446" )
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                        
                    }
                    mdf.Check_Model_Definition();
                    mdf.Set_Model_Definition_For_Write(mdf.eeprom_data);

                    // Code_Plug_Ver
                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        if (model_name == "CLR446")
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                    }
                    mdf.Check_Codeplug_Version();

                    // FW_Plug_Ver
                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        if (model_name == "CLR446")
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                    }
                    mdf.Check_Firmware_Version();
                    // This value is assigned after Check_Firmware_Version, so it is the firmware
                    // version in place after this branch, whatever the reference bytes hold.
                    Global.g_firmware_version = "R01.00";


                    // Radio_Wide_Set
                    address = 560;
                    for (int i = 0; i < 32; i++)
                    {
                        if (model_name == "CLR446")
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part1();

                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        if (model_name == "CLR446")
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part2();

                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        if (model_name == "CLR446")
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part3();

                    address = address + 32;
                    for (int i = 0; i < 32; i++)
                    {
                        if (model_name == "CLR446")
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                    }
                    mdf.Check_Radio_Wide_Setting_Parameter_Part4();

                    // RF_Set
                    address = 976;
                    // The same 25 blocks of four RF entries, with count starting at 0.
                    for (int j = 0; j < 25; j++)
                    {
                        for (int i = 0; i < 32; i++)
                        {
                            if (model_name == "CLR446")
                            {
                                mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                            }
                            else
                            {
                                mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                            }
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            mdf.Check_Rf_Frequency_Parameter_Section((count + i), i);
                        }
                        count = count + 4;
                        address += 32;
                    }



                    // Channel_Para_Info
                    address = 1840;
                    // Only the lower 16 bytes of the buffer are replaced here, just as when
                    // opening a file.
                    for (int i = 0; i < 16; i++)
                    {
                        if (model_name == "CLR446")
                        {
                            mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                        }
                    }
                    mdf.Check_Channel_Parameter_Information_Section();


                    // Channel_Para
                    address = 1856;
                    for (int j = 0; j < 16; j++)
                    {
                        for (int i = 0; i < 32; i++)
                        {
                            if (model_name == "CLR446")
                            {
                                mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                            }
                            else
                            {
                                mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                            }
                        }
                        mdf.Check_Channel_Parameter_Section(j);
                        address += 32;
                    }
                    mdf.Check_Escalate_Call_Channel_Name();

                    // User_Customized_nr
                    address = 2816;
                    for (int j = 0; j < 16; j++)
                    {
                        for (int i = 0; i < 18; i++)
                        {
                            if (model_name == "CLR446")
                            {
                                mdf.eeprom_data[i] = Global.g_clr_ref[address + i];
                            }
                            else
                            {
                                mdf.eeprom_data[i] = Global.g_clr_plus_ref[address + i];
                            }
                        }
                        mdf.Check_User_Customized_Vp_Text_Section(j);
                        address += 18;
                    }

                    // A new profile has no voice data, so all 16 text parts and data parts are
                    // staged as 255.
                    address = 8240;
                    for (int j = 0; j < 16; j++)
                    {
                        mdf.eeprom_data = new byte[256];
                        for (int i = 0; i < 256; i++)
                        {
                            mdf.eeprom_data[i] = 255;
                        }
                        mdf.Check_Import_Voice_Data_Text_Section(j);
                        address = address + 256;

                        mdf.eeprom_data = new byte[65280];
                        for (int i = 0; i < 65280; i++)
                        {
                            mdf.eeprom_data[i] = 255;
                        }
                        mdf.Check_Import_Voice_Data_File_Section(j);
                        address = address + 65280;
                    }

                //-----------------------------------------Model_Type End---------------------------------------------------
                //====================================================================================================
            }
            else
            {
                // The characters after the first 12 of model_id must parse as an integer index
                // into the 1-based profile arrays. int.Parse throws on anything else, and an index
                // past the array end also throws.
                string model_id_select = model_div_id;
                model_id_select = model_id_select.Substring(12);
                int model_select_Index = int.Parse(model_id_select);
                // The source path is rebuilt from the listed folder and name, so a renamed or
                // moved file counts as missing.
                string previous_cpg_path = Global.g_profile_data_address[model_select_Index] + "\\" + Global.g_profile_data_name[model_select_Index] + ".cpg";

                //拿前一個路徑的CPG讀起來，放到現有Profile中當內容
                FileInfo fileinfo = new FileInfo(previous_cpg_path);

                if (fileinfo.Exists)
                {
                }
                else
                {
                    // When the listed file is missing, every row with that name is deleted,
                    // whatever its folder. The in-memory arrays are not rebuilt, and "NoFile"
                    // returns before any profile data changes.
                    mdf.SqliteExecuteNonQuery("delete from my_profile_info_data WHERE name = '" + EscapeSqlText(Global.g_profile_data_name[model_select_Index]) + "'");
                    mdf.SqliteExecuteNonQuery("select* from my_profile_info_data order by id asc");
                    return "NoFile";
                }
                int FileLength;
                byte[] cpg_data;
                // Read is called again until it returns 0, because one call may return fewer bytes
                // than asked. index ends at the number of bytes actually read.
                using (FileStream stream = new FileStream(previous_cpg_path, FileMode.Open, FileAccess.Read))
                {
                    int index = 0;
                    int stream_length = (int)stream.Length;
                    FileLength = stream_length;
                    cpg_data = new byte[stream_length];
                    int bytesRead;
                    while ((bytesRead = stream.Read(cpg_data, index, stream_length - index)) > 0)
                        index += bytesRead;
                }

                // Global.g_radio_data must be at least as long as the source file.
                for (int cpg_index = 0; cpg_index < FileLength; cpg_index++)
                {
                    Global.g_radio_data[cpg_index] = cpg_data[cpg_index];
                }

                //--------------------------------------------------------
                // Model_Define
                mdf.eeprom_data = new byte[32];
                // The same section layout and offsets as when opening a file.
                address = 304;
                for (int i = 0; i < 32; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Model_Definition();
                mdf.Set_Model_Definition_For_Write(mdf.eeprom_data);

                // Code_Plug_Ver
                address = address + 32;
                for (int i = 0; i < 32; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Codeplug_Version();

                // FW_Plug_Ver
                address = address + 32;
                for (int i = 0; i < 32; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Firmware_Version();


                // Radio_Wide_Set
                address = 560;
                for (int i = 0; i < 32; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Radio_Wide_Setting_Parameter_Part1();

                address = address + 32;
                for (int i = 0; i < 32; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Radio_Wide_Setting_Parameter_Part2();

                address = address + 32;
                for (int i = 0; i < 32; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Radio_Wide_Setting_Parameter_Part3();

                address = address + 32;
                for (int i = 0; i < 32; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Radio_Wide_Setting_Parameter_Part4();

                // RF_Set
                address = 976;
                for (int j = 0; j < 25; j++)
                {
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        mdf.Check_Rf_Frequency_Parameter_Section((count + i), i);
                    }
                    count = count + 4;
                    address += 32;
                }



                // Channel_Para_Info
                address = 1840;
                for (int i = 0; i < 16; i++)
                {
                    mdf.eeprom_data[i] = cpg_data[address + i];
                }
                mdf.Check_Channel_Parameter_Information_Section();


                // Channel_Para
                address = 1856;
                for (int j = 0; j < 16; j++)
                {
                    for (int i = 0; i < 32; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_Channel_Parameter_Section(j);
                    address += 32;
                }
                mdf.Check_Escalate_Call_Channel_Name();

                // User_Customized_nr
                address = 2816;
                for (int j = 0; j < 16; j++)
                {
                    for (int i = 0; i < 18; i++)
                    {
                        mdf.eeprom_data[i] = cpg_data[address + i];
                    }
                    mdf.Check_User_Customized_Vp_Text_Section(j);
                    address += 18;
                }

                // The same 16 voice slots, 65536 bytes each, starting at 8240. Here the length
                // test is made for each byte instead of once for the whole area.
                address = 8240;
                for (int j = 0; j < 16; j++)
                {
                    mdf.eeprom_data = new byte[256];
                    for (int i = 0; i < 256; i++)
                    {
                        // Each slot's text part is also written to row j of
                        // Global.write_import_voice_data_name_and_length, so that table holds
                        // exactly the bytes staged for Check_Import_Voice_Data_Text_Section,
                        // either file bytes or 255s.
                        if (FileLength >= 8241)
                        {
                            mdf.eeprom_data[i] = cpg_data[address + i];
                            Global.write_import_voice_data_name_and_length[j, i] = cpg_data[address + i];
                        }
                        else
                        {
                            mdf.eeprom_data[i] = 255;
                            Global.write_import_voice_data_name_and_length[j, i] = 255;
                        }
                    }
                    mdf.Check_Import_Voice_Data_Text_Section(j);
                    address = address + 256;

                    mdf.eeprom_data = new byte[65280];
                    for (int i = 0; i < 65280; i++)
                    {
                        if (FileLength >= 8241)
                        {
                            mdf.eeprom_data[i] = cpg_data[address + i];
                        }               
                        else
                        {
                            mdf.eeprom_data[i] = 255;
                        }
                    }
                    mdf.Check_Import_Voice_Data_File_Section(j);
                    address = address + 65280;
                }
            }

            
            

            // The candidate number starts at the array length, which is the row count plus one
            // because of slot 0, and counts up until the name is unused. Example: three profiles
            // named Profile1 to Profile3 give length 4 and Profile4; if a profile is already named
            // Profile4, the result is Profile5.
            int temp_index = 1;
            string temp_name = "Profile";
            bool exit_for_loop = true;

            temp_index = Global.g_profile_data_name.Length;
            temp_name += temp_index.ToString();
            while (exit_for_loop)
            {
                // The comparison uses string equality, which is ordinal and case-sensitive, so
                // "profile4" does not block "Profile4".
                bool Check_Same_Name = Array.Exists(Global.g_profile_data_name, element => element == temp_name);

                if (Check_Same_Name == true)
                {
                    temp_index++;
                    temp_name = "Profile" + temp_index.ToString();
                }
                else
                {
                    break;
                }
            }


            // 目前沒有選取任何 profile
            Global.g_click_profile_list = false;
            Global.g_click_read_radio = false;
            
            // The reserved number becomes the Id that SendSaveAs inserts. This method writes
            // nothing to disk and adds no database row.
            Global.g_reserve_profile_data_index = temp_index;
            Global.g_open_profile_name = temp_name;

            return "Success";
            
        }

        /// <summary>
        /// Writes the whole of Global.g_radio_data to g_save_file_path as g_open_profile_name plus
        /// ".cpg", creating the folder first when it does not exist. Save_To_File runs before the
        /// bytes are written. This method issues no database command itself. It returns a
        /// one-element array holding the status, the full path and the name.
        /// </summary>
        [WebMethod]
        public static object SendSaveToProfile()
        {
            Radio mdf = new Radio();

            string file_name = @Global.g_open_profile_name;
            string file_path = @Global.g_save_file_path;

            List<save_to_profile_data> save_to_profile = new List<save_to_profile_data>();

            DirectoryInfo di = new DirectoryInfo(file_path);
            // Exists 查詢此 Directory 是否存在
            if (!di.Exists)
            {

                // 建立以上資料夾目錄
                Directory.CreateDirectory(file_path);
            }

            mdf.Save_To_File();

            


            string profile_file_path = file_path + "\\" + file_name + ".cpg";
            // FileMode.Create truncates an existing file of the same name, so every byte of
            // g_radio_data replaces its contents.
            using (FileStream profile_file = new FileStream(profile_file_path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                for (int i = 0; i < Global.g_radio_data.Length; i++)
                {
                    profile_file.WriteByte(Global.g_radio_data[i]);
                }
                profile_file.Close();
            }

            // "Success" is reported once the write loop finishes; I/O exceptions propagate to the
            // caller instead of producing a status.
            save_to_profile.Add(new save_to_profile_data
            {
                save_to_profile_status = "Success",
                save_to_profile_path = profile_file_path,
                save_to_profile_name = file_name

            });

            return save_to_profile.ToArray();



        }

        /// <summary>
        /// Saves the current image under a folder and name chosen on the page and registers it as a
        /// profile. It returns "Exists" when a listed profile has the same name and folder, and
        /// "ExistsButNoDb" when the file is on disk but not listed. Both of those return before the
        /// .cpg file is written, although Save_To_File has already run. Otherwise it writes the
        /// file, inserts a row, rebuilds the arrays and returns "NoExists" with an HTML list entry.
        /// </summary>
        [WebMethod]
        public static object SendSaveAs(object Products)
        {
            JavaScriptSerializer json_serializer = new JavaScriptSerializer();
            string save_as_json = json_serializer.Serialize(Products);
            JArray ja = JArray.Parse(save_as_json);
            Radio mdf = new Radio();
            List<save_as_data> save_as = new List<save_as_data>();

            Global.g_click_profile_list = true;

            Global.g_save_file_name = (string)ja[0]["save_file_name"];
            Global.g_save_file_path = (string)ja[0]["save_file_path"];
            // Example: Site.cpg gives profile name Site and file name Site.cpg, while Site gives
            // Site.cpg. The name is cut at the last ".cpg", wherever it appears.
            bool open_name_check = Global.g_save_file_name.Contains(".cpg");

            int index = Global.g_save_file_name.LastIndexOf(".cpg");
            // g_open_profile_path is set to the target folder, so the disk check below looks where
            // the write would go.
            Global.g_open_profile_path = (string)ja[0]["save_file_path"];

            var save_file_name = "";
            if (open_name_check == true)
            {
                save_file_name = Global.g_save_file_name;
                Global.g_open_profile_name = Global.g_save_file_name.Substring(0, index);
            }
            else
            {
                save_file_name = Global.g_save_file_name + ".cpg";
                Global.g_open_profile_name = Global.g_save_file_name;
            }

            mdf.Save_To_File();


            // The scan covers positions 1 through g_profile_data_index, so the arrays must hold at
            // least that many entries after slot 0.
            for (int i = 1; i <= Global.g_profile_data_index; i++)
            {
                if (Global.g_profile_data_name[i] == Global.g_open_profile_name)
                {
                    if (Global.g_profile_data_address[i] == Global.g_save_file_path)
                    {
                        save_as.Add(new save_as_data
                        {
                            save_as_status = "Exists",
                            save_as_file_path = Global.g_save_file_path,
                            save_as_file_name = save_file_name,
                            profile_name_title = Global.g_open_profile_name
                        });
                        return save_as.ToArray();
                    }
                }
            }


            //確認檔案是否已存在但不在 db 中
            string previous_cpg_path = Global.g_open_profile_path + "\\" + Global.g_open_profile_name + ".cpg";
            // The check uses the profile name plus ".cpg", which is the same path the write below
            // creates.
            FileInfo fileinfo = new FileInfo(previous_cpg_path);
            if (fileinfo.Exists)
            {
                save_as.Add(new save_as_data
                {
                    save_as_status = "ExistsButNoDb",
                    save_as_file_path = Global.g_save_file_path,
                    save_as_file_name = save_file_name,
                    profile_name_title = Global.g_open_profile_name
                });
                return save_as.ToArray();
            }




            //New DIY path save location
            string newPath = Global.g_save_file_path + "\\" + Global.g_open_profile_name + ".cpg";
            // FileMode.Create would overwrite an existing file, but an existing file has already
            // returned "ExistsButNoDb" above.
            using (FileStream profile_file = new FileStream(newPath, FileMode.Create))
            {
                for (int i = 0; i < Global.g_radio_data.Length; i++)
                {
                    profile_file.WriteByte(Global.g_radio_data[i]);
                }
                profile_file.Close();
            }
            

            //Update SQL
            if (Global.g_need_orderable == false)
            {
                // g_profile_data_index is set again from the row count once the query below runs;
                // g_need_orderable is cleared whenever it was set.
                Global.g_profile_data_index++;
            }
            else
            {
                Global.g_need_orderable = false;
            }
                
            // The Id comes from g_reserve_profile_data_index, set by SendMakeNewProfile, not from
            // the counter, and the folder stored is the save path.
            mdf.SqliteExecuteNonQuery("insert into my_profile_info_data values('" + Global.g_reserve_profile_data_index.ToString() + "','" + EscapeSqlText(Global.g_open_profile_name) + "','" + EscapeSqlText(Global.g_model_name) + "','" + EscapeSqlText(Global.g_save_file_path) + "','')");

            DataSet dsMyProfileData = (DataSet)mdf.SqliteQuery("select Id,Name,Model,Address,Details from my_profile_info_data ");

            if (dsMyProfileData != null && dsMyProfileData.Tables.Count > 0 && dsMyProfileData.Tables[0].Rows.Count > 0)
            {
                // The arrays are rebuilt in the same 1-based layout as in CheckOpenFileExists,
                // with slot 0 left null and the count set to the row count.
                int length = dsMyProfileData.Tables[0].Rows.Count + 1;
                Global.g_profile_data_id = new string[length];
                Global.g_profile_data_name = new string[length];
                Global.g_profile_data_model = new string[length];
                Global.g_profile_data_address = new string[length];

                for (int i = 0; i < dsMyProfileData.Tables[0].Rows.Count; i++)
                {
                    String Id = dsMyProfileData.Tables[0].Rows[i][0].ToString();
                    String Name = dsMyProfileData.Tables[0].Rows[i][1].ToString();
                    String Model = dsMyProfileData.Tables[0].Rows[i][2].ToString();
                    String Address = dsMyProfileData.Tables[0].Rows[i][3].ToString();
                    Global.g_profile_data_id[i + 1] = Id;
                    Global.g_profile_data_name[i + 1] = Name;
                    Global.g_profile_data_model[i + 1] = Model;
                    Global.g_profile_data_address[i + 1] = Address;
                }
                Global.g_profile_data_index = dsMyProfileData.Tables[0].Rows.Count;
            }
            else
            {
                Global.g_profile_data_id = new string[1];
                Global.g_profile_data_name = new string[1];
                Global.g_profile_data_model = new string[1];
                Global.g_profile_data_address = new string[1];
                Global.g_profile_data_index = 0;
            }

            dsMyProfileData = (DataSet)mdf.SqliteQuery("SELECT * FROM my_profile_info_data ORDER BY id ASC");
            if (dsMyProfileData != null && dsMyProfileData.Tables.Count > 0 && dsMyProfileData.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsMyProfileData.Tables[0].Rows.Count; i++)
                {
                    String Id = dsMyProfileData.Tables[0].Rows[i][0].ToString();
                    Global.g_profile_data_id[i + 1] = Id;
                }
            }
            // The selected id matches the id of the returned list entry, profile_list_ plus the
            // row count.
            Global.g_profile_selected_data_id = "profile_list_" + (Global.g_profile_data_index).ToString();

            save_as.Add(new save_as_data()
            {
                save_as_status = "NoExists",
                save_as_file_path = Global.g_save_file_path,
                save_as_file_name = save_file_name,
                save_as_div = "<div class ='profile-value'><a href = \"javascript:void(0);\" id = \"profile_list_" + Global.g_profile_data_index.ToString() + "\"  onclick = \"openProfileList(this)\" >" + HttpUtility.HtmlEncode(Global.g_open_profile_name) + "</a></div>",
                profile_name_title = Global.g_open_profile_name
            });


            // The update has no WHERE clause, so every row of my_profile_data_address gets the new
            // save folder.
            mdf.SqliteExecuteNonQuery("update my_profile_data_address set address = '" + EscapeSqlText(Global.g_save_file_path) + "'");

            return save_as.ToArray();
        }
    }
}
