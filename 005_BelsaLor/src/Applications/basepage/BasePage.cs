/*
 * Reads the saved language from the first row of user_info and applies it as the request's UI and
 * formatting culture, falling back to en-us when that name is not a valid culture. The constructor
 * runs before InitializeCulture, so the database path it sets is ready for that first query. Both
 * helpers open a new connection to the database file on each call; the query absorbs its errors,
 * and a failed command is passed on to its caller.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Data.SQLite;

namespace BelsaLor.Applications.basepage
{
    public class BasePage : System.Web.UI.Page
    {
        public string sqliteFilePath;
        public string ApplicationPath;
        protected override void InitializeCulture()
        {

            string oldLang = "en-us";

            // Column 0 is Id and column 1 is Language, so Rows[0][1] reads the language; only the
            // first row counts.
            DataSet dataDataSet = SqliteQuery("select Id,Language from user_info");
            if (dataDataSet != null && dataDataSet.Tables.Count > 0 && dataDataSet.Tables[0].Rows.Count > 0)
            {
                oldLang = dataDataSet.Tables[0].Rows[0][1].ToString();
            }

            // A DBNull language turns into an empty string and is skipped, leaving the thread's
            // existing cultures.
            if (!String.IsNullOrEmpty(oldLang))
            {
                // The page's port list, register link and voice selection read the language from Global.
                Global.g_base_language = oldLang;
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(oldLang);
                    // CreateSpecificCulture turns a neutral name such as "fr" into a specific
                    // culture, which formatting needs.
                    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(oldLang);
                }
                catch (Exception)
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-us");
                    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-us");

                }
            }
        }

        public BasePage()
        {
            this.ApplicationPath = HttpContext.Current.Request.ApplicationPath;
            // A root application path "/" becomes "", so callers can prefix it to "/..." paths
            // without a double slash; "/tool" is kept.
            if (ApplicationPath.EndsWith("/"))
                ApplicationPath = "";
            this.sqliteFilePath = this.Server.MapPath("~/Database/mywebcps.db");
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }
        #region Database

        public void SqliteExecuteNonQuery(string sql)
        {
            try
            {
                // Null or empty SQL does nothing.
                if (sql == "" || sql == null)
                {
                    return;
                }
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + this.sqliteFilePath))
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        connection.Open();
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException e2)
            {
                // A failed command reaches the caller, which then does not go on as if it was saved.
                int num = e2.ErrorCode;
                throw;
            }
        }



        public DataSet SqliteQuery(string sql)
        {
            DataSet dataDataSet = new DataSet();
            try
            {
                if (sql == "" || sql == null)
                {
                    return dataDataSet;
                }
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + this.sqliteFilePath))
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        connection.Open();
                        command.Parameters.Clear();
                        command.CommandText = sql;
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                        {
                            adapter.Fill(dataDataSet);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // After empty SQL or any exception this DataSet may have no tables, which
            // InitializeCulture treats as no saved language.
            return dataDataSet;
        }


        #endregion

    }
}
