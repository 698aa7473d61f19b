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

            string savedLanguage = "en-us";

            // Column 0 is Id and column 1 is Language, so Rows[0][1] reads the language; only the
            // first row counts.
            DataSet dataSet = SqliteQuery("select Id,Language from user_info");
            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                savedLanguage = dataSet.Tables[0].Rows[0][1].ToString();
            }

            // A DBNull language turns into an empty string and is skipped, leaving the thread's
            // existing cultures.
            if (!String.IsNullOrEmpty(savedLanguage))
            {
                // The page's port list, register link and voice selection read the language from Global.
                Global.g_base_language = savedLanguage;
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(savedLanguage);
                    // CreateSpecificCulture turns a neutral name such as "fr" into a specific
                    // culture, which formatting needs.
                    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(savedLanguage);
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
            catch (SQLiteException)
            {
                // A failed command reaches the caller, which then does not go on as if it was saved.
                throw;
            }
        }



        public DataSet SqliteQuery(string sql)
        {
            DataSet dataSet = new DataSet();
            try
            {
                if (sql == "" || sql == null)
                {
                    return dataSet;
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
                            adapter.Fill(dataSet);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // After empty SQL or any exception this DataSet may have no tables, which
            // InitializeCulture treats as no saved language.
            return dataSet;
        }


        #endregion

    }
}
