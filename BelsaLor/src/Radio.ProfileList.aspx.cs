/*
 * Implements web methods on the Radio page that save the in-memory radio data as a .cpg profile
 * file, delete profile files, and query a radio over a serial port before a read. The methods
 * share state through static fields of Global: the save path and name, the 1-based profile arrays
 * mirrored from the my_profile_info_data SQLite table, and the password values. Each static method
 * builds its own Radio instance to reach the SQLite helpers and the serial module. After a row is
 * inserted or deleted, the arrays are rebuilt from the table, and client ids of the form
 * "profile_list_N" point at slot N of those arrays.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Web.Services;
using System.Linq.Expressions;
using BelsaLor;
using BelsaLor.Applications.serialProcess;
using BelsaLor.Applications.basepage;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
        //시리얼통신모듈
        // serial: declared in Radio.WriteProfile.aspx.cs

        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, for
            // example O'Neil becomes O''Neil; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region [[Save as Modal]]
        [WebMethod]
        public static object SendSaveAsNoFileCheck(object Products)
        {
            int e_Pos;
            bool contains;
            // The client payload is serialized back to JSON and parsed as an array, so a non-array
            // payload makes JArray.Parse throw; only element 0 is read below.
            string ProductDTO = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);

            Newtonsoft.Json.Linq.JArray jArray = Newtonsoft.Json.Linq.JArray.Parse(ProductDTO);
            Radio radio = new Radio();

            List<save_as_data> p = new List<save_as_data>();

            Global.g_click_profile_list = true;
            Global.g_save_file_name = (string)jArray[0]["save_file_name"];
            Global.g_save_file_path = (string)jArray[0]["save_file_path"];

            // A name such as "radio1.cpg" is cut at the last ".cpg" to give "radio1"; a name
            // without ".cpg" is used unchanged as the profile name.
            contains = Global.g_save_file_name.Contains(".cpg");
            e_Pos = Global.g_save_file_name.LastIndexOf(".cpg");
            Global.g_open_profile_path = (string)jArray[0]["save_file_path"];
            if (contains)
            {
                Global.g_open_profile_name = Global.g_save_file_name.Substring(0, e_Pos);
            }
            else
            {
                Global.g_open_profile_name = Global.g_save_file_name;
            }

            // Save_To_File runs before the duplicate check, so it runs even when this method
            // returns "Exists".
            radio.Save_To_File();

            // Scans slots 1 to g_profile_data_index, because slot 0 is never filled; a hit needs
            // both the name and the folder to match, and it returns "Exists" with no file written
            // and no row inserted.
            for (int i = 1; i <= Global.g_profile_data_index; i++)
            {
                if (Global.g_profile_data_name[i] == Global.g_open_profile_name)
                {
                    if (Global.g_profile_data_address[i] == Global.g_save_file_path)
                    {
                        p.Add(new save_as_data
                        {
                            save_as_status = "Exists",
                            save_as_file_path = Global.g_save_file_path,
                            save_as_file_name = Global.g_save_file_name,
                            profile_name_title = Global.g_open_profile_name
                        });
                        return p.ToArray();
                    }
                }
            }

            // The folder and name are joined with a backslash and ".cpg" is appended, so the path
            // uses Windows separators.
            string file_path = Global.g_save_file_path + "\\" + Global.g_open_profile_name + ".cpg";

            // FileMode.Create truncates any existing file at that path before g_radio_data is
            // written one byte at a time.
            using (FileStream fs = new FileStream(file_path, FileMode.Create))
            {
                for (int i = 0; i < Global.g_radio_data.Length; i++)
                {
                    fs.WriteByte(Global.g_radio_data[i]);
                }
                fs.Close();
            }

            // The index is only bumped when g_need_orderable is false; otherwise the flag is
            // cleared instead, and the index is recomputed from the row count below whenever the
            // table has rows.
            if (!Global.g_need_orderable)
            {
                Global.g_profile_data_index++;
            }
            else
            {
                Global.g_need_orderable = false;
            }
            // The new row's id comes from g_reserve_profile_data_index, not from
            // g_profile_data_index, and its details column is left empty.
            radio.SqliteExecuteNonQuery("insert into my_profile_info_data values('" + Global.g_reserve_profile_data_index + "','" + SqlText(Global.g_open_profile_name) + "','" + SqlText(Global.g_model_name) + "','" + SqlText(Global.g_save_file_path) + "','')");

            DataSet dsMyProfileData = radio.SqliteQuery("select Id,Name,Model,Address,Details from my_profile_info_data ");
            if (dsMyProfileData != null && dsMyProfileData.Tables.Count > 0 && dsMyProfileData.Tables[0].Rows.Count > 0)
            {
                // The arrays get one extra slot so that row i lands in slot i+1; for example,
                // three rows give arrays of length 4 and an index of 3.
                int count = dsMyProfileData.Tables[0].Rows.Count + 1;
                Global.g_profile_data_id = new string[count];
                Global.g_profile_data_name = new string[count];
                Global.g_profile_data_model = new string[count];
                Global.g_profile_data_address = new string[count];

                for (int i = 0; i < dsMyProfileData.Tables[0].Rows.Count; i++)
                {
                    string str_id = dsMyProfileData.Tables[0].Rows[i][0].ToString();
                    string str_name = dsMyProfileData.Tables[0].Rows[i][1].ToString();
                    string str_model = dsMyProfileData.Tables[0].Rows[i][2].ToString();
                    string str_address = dsMyProfileData.Tables[0].Rows[i][3].ToString();

                    Global.g_profile_data_id[i + 1] = str_id;
                    Global.g_profile_data_name[i + 1] = str_name;
                    Global.g_profile_data_model[i + 1] = str_model;
                    Global.g_profile_data_address[i + 1] = str_address;
                }
                Global.g_profile_data_index = dsMyProfileData.Tables[0].Rows.Count;
            }
            else
            {
                // With no rows, each array keeps only the unused slot 0 and the index is 0.
                Global.g_profile_data_id = new string[1];
                Global.g_profile_data_name = new string[1];
                Global.g_profile_data_model = new string[1];
                Global.g_profile_data_address = new string[1];
                Global.g_profile_data_index = 0;
            }

            // A second query ordered by id overwrites only the id slots; the name, model and
            // address slots keep the order returned by the first query.
            DataSet dsOrderedProfileData = radio.SqliteQuery("SELECT * FROM my_profile_info_data ORDER BY id ASC");
            if (dsOrderedProfileData != null && dsOrderedProfileData.Tables.Count > 0 && dsOrderedProfileData.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsOrderedProfileData.Tables[0].Rows.Count; i++)
                {
                    string str_id = dsOrderedProfileData.Tables[0].Rows[i][0].ToString();

                    Global.g_profile_data_id[i + 1] = str_id;
                }
            }

            // The profile just saved is marked as selected using the last slot number, which is
            // the row count.
            Global.g_profile_selected_data_id = "profile_list_" + Global.g_profile_data_index;
            // The returned element carries a ready-made list entry; its id matches the
            // "profile_list_N" scheme, and the profile name is HTML-encoded before being placed in
            // the markup.
            p.Add(new save_as_data
            {
                save_as_status = "NoExists",
                save_as_file_path = Global.g_save_file_path,
                save_as_file_name = Global.g_save_file_name,
                save_as_div = "<div class ='profile-value'><a href = \"javascript:void(0);\" id = \"profile_list_" + Global.g_profile_data_index + "\"  onclick = \"openProfileList(this)\" >" + HttpUtility.HtmlEncode(Global.g_open_profile_name) + "</a></div>",
                profile_name_title = Global.g_open_profile_name
            });

            // The update has no WHERE clause, so every row of my_profile_data_address receives the
            // folder just saved to.
            radio.SqliteExecuteNonQuery("update my_profile_data_address set address = '" + SqlText(Global.g_save_file_path) + "'");

            return p.ToArray();
        }

        /// <summary>
        /// Rebuilds the profile arrays from the table in the same way as the save path, so it must
        /// be called on an instance tied to a Page, because the empty case registers a script on
        /// Page.
        /// </summary>
        public void refreshMyprofileList()
        {
            DataSet dsMyProfileData = SqliteQuery("select Id,Name,Model,Address,Details from my_profile_info_data ");
            if (dsMyProfileData != null && dsMyProfileData.Tables.Count > 0 && dsMyProfileData.Tables[0].Rows.Count > 0)
            {
                int count = dsMyProfileData.Tables[0].Rows.Count + 1;
                Global.g_profile_data_id = new string[count];
                Global.g_profile_data_name = new string[count];
                Global.g_profile_data_model = new string[count];
                Global.g_profile_data_address = new string[count];

                for (int i = 0; i < dsMyProfileData.Tables[0].Rows.Count; i++)
                {
                    string str_count = (i + 1).ToString();
                    string str_id = dsMyProfileData.Tables[0].Rows[i][0].ToString();
                    string str_name = dsMyProfileData.Tables[0].Rows[i][1].ToString();
                    string str_model = dsMyProfileData.Tables[0].Rows[i][2].ToString();
                    string str_address = dsMyProfileData.Tables[0].Rows[i][3].ToString();

                    Global.g_profile_data_id[i + 1] = str_id;
                    Global.g_profile_data_name[i + 1] = str_name;
                    Global.g_profile_data_model[i + 1] = str_model;
                    Global.g_profile_data_address[i + 1] = str_address;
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
                // When no profiles remain, a startup script calls profileListDisplayOff on the
                // client.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "profileListDisplayOff();", true);
            }

            DataSet dsOrderedProfileData = SqliteQuery("SELECT * FROM my_profile_info_data ORDER BY id ASC");
            if (dsOrderedProfileData != null && dsOrderedProfileData.Tables.Count > 0 && dsOrderedProfileData.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsOrderedProfileData.Tables[0].Rows.Count; i++)
                {
                    string str_id = dsOrderedProfileData.Tables[0].Rows[i][0].ToString();

                    Global.g_profile_data_id[i + 1] = str_id;
                }
            }
        }

        /// <summary>
        /// Removes the single profile whose list entry id is sent, then deletes the file, the
        /// matching database rows and refreshes the arrays.
        /// </summary>
        [WebMethod]
        public static object SendDeleteAllProfilesModal(object Products)
        {
            string result = "";
            string t_file_name;
            string ProductDTO = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);

            Newtonsoft.Json.Linq.JArray jArray = Newtonsoft.Json.Linq.JArray.Parse(ProductDTO);

            Radio radio = new Radio();

            string profile_list_id = (string)jArray[0]["id"];

            // The first 15 characters of the id are skipped and the rest is parsed as the array
            // slot; Int32.Parse throws when the rest is not a whole number.
            profile_list_id = profile_list_id.Substring(15);

            int i = Int32.Parse(profile_list_id);

            // The slot must lie within the current arrays, otherwise indexing throws; the path is
            // rebuilt from that slot's folder and name.
            string file_name = Global.g_profile_data_address[i] + "\\" + Global.g_profile_data_name[i] + ".cpg";

            t_file_name = Global.g_profile_data_name[i];

            // When the file is missing, the database and arrays are left untouched and "Fail" is
            // returned together with the name.
            if (File.Exists(file_name))
            {
                // Both stored passwords are cleared whenever a profile file is deleted.
                Global.g_codeplug_password = "";
                Global.g_confirm_password = "";
                File.Delete(file_name);

                // Rows are matched by name and folder together, so every duplicate row with that
                // pair is removed.
                radio.SqliteExecuteNonQuery("delete from my_profile_info_data WHERE name = '" + SqlText(Global.g_profile_data_name[i]) + "' and address = '" + SqlText(Global.g_profile_data_address[i]) + "'");
                radio.SqliteExecuteNonQuery("select* from my_profile_info_data order by id asc");
                // After the rebuild, the remaining profiles move to new slot numbers, so
                // "profile_list_N" ids held by the client before the delete may point elsewhere.
                radio.refreshMyprofileList();

                result = "Success";
            }
            else
            {
                result = "Fail";
            }


            List<delete_all_profiles_data> p = new List<delete_all_profiles_data>();

            p.Add(new delete_all_profiles_data
            {
                delete_status = result,
                delete_file_name = t_file_name
            });

            return p.ToArray();
        }

        [WebMethod]
        public static string SendDeleteProfile()
        {
            // Unlike the list delete, this works on the currently open profile path and name and
            // does not rebuild the arrays.
            Radio radio = new Radio();

            string file_name = Global.g_open_profile_path + "\\" + Global.g_open_profile_name + ".cpg";

            if (File.Exists(file_name))
            {
                Global.g_codeplug_password = "";
                Global.g_confirm_password = "";
                File.Delete(file_name);

                radio.SqliteExecuteNonQuery("delete from my_profile_info_data WHERE name = '" + SqlText(Global.g_open_profile_name) + "' and address = '" + SqlText(Global.g_open_profile_path) + "'");
                radio.SqliteExecuteNonQuery("select* from my_profile_info_data order by id asc");

                return "Success";
            }
            else
                return "Fail";
        }

        #endregion [[Save as Modal]]

        #region [[Read Modal]]

        /*
         * Read Modal  시리얼 번호, 체크다이얼로그 패스워드
        */
        [WebMethod]
        public static string CheckRadioBeforeRead(object Products)
        {
            int readFailCount = 0;
            int c_i = 0;
            string checkvalue = "";
            string ProductDTO = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);
            Newtonsoft.Json.Linq.JArray jArray = Newtonsoft.Json.Linq.JArray.Parse(ProductDTO);

            Radio radio = new Radio();

            // A missing comport_name field makes the cast yield null, which is reported as
            // "fail_serial".
            string str_comport = (string)jArray[0]["comport_name"];

            if (str_comport == null)  // 널(디폴트) , 포트 정보 취득
            {
                return "fail_serial";
            }

            // If CheckSerialPort returns false, no serial command is sent.
            if (!radio.CheckSerialPort(str_comport))
            {
                return "fail_serial";
            }

            // The retry check runs after each send, so up to five requests go out; if the first
            // four replies are null, the port is closed after the fifth and "fail_serial" is
            // returned.
            do // 시리얼번호 조회
            {
                checkvalue = radio.serial.Send_SerialNumber_String();
                if (readFailCount > 3)
                {
                    readFailCount = 0;
                    radio.serial.closeSerialPort();
                    return "fail_serial";
                }
                readFailCount++;
            }
            while (checkvalue == null);

            if (checkvalue != null)
            {
                // c_i ends as the last index whose stored name equals the serial number; it stays
                // 0 when nothing matches or when the only match is at index 0.
                Global.g_serial_number = checkvalue;

                if (Global.g_read_radio_profile_name != null)
                {
                    int rcount = Global.g_read_radio_profile_name.Length;

                    for (int i = 0; i < rcount; i++)
                    {
                        if (Global.g_read_radio_profile_name[i] == Global.g_serial_number)
                        {
                            c_i = i;
                        }
                    }
                }
            }

            readFailCount = 0;
            // The password request uses the same retry limit, with the counter reset to 0 first.
            do // 비밀번호 조회
            {
                checkvalue = radio.serial.Send_CheckPassword_String();
                if (readFailCount > 3)
                {
                    readFailCount = 0;
                    radio.serial.closeSerialPort();
                    return "fail_serial";
                }
                readFailCount++;
            }
            while (checkvalue == null);

            // The port is closed before any password decision, so every return after this point
            // leaves it closed.
            radio.serial.closeSerialPort();

            // An empty reply means the radio reports no password.
            if (checkvalue == "") // 비번 없음
            {
                return "no_password";
            }
            else if (checkvalue != Global.g_codeplug_password)       // 입력 필요
            {
                // With no matched entry (c_i 0), the radio's password string itself is returned to
                // the client.
                if (c_i == 0)
                {
                    return checkvalue;
                }
                else
                {
                    // When the per-profile flags were never set, the password is returned as well.
                    if (Global.g_check_read_password == null)
                        return checkvalue;

                    // g_check_read_password[c_i] decides per matched profile: true returns the
                    // password, false reports "no_password".
                    if (Global.g_check_read_password[c_i])
                    {
                        return checkvalue;
                    }
                    else
                    {
                        return "no_password";
                    }
                }
            }
            else
            {
                // This branch runs when the reply equals g_codeplug_password; it applies the same
                // c_i and flag rule, but without the null check on the flag array.
                if (c_i == 0)
                {
                    return checkvalue;
                }
                else
                {
                    if (Global.g_check_read_password[c_i])
                    {
                        return checkvalue;
                    }
                    else
                    {
                        return "no_password";
                    }
                }
            }
        }

        #endregion [[Read Modal]]
    }
}
