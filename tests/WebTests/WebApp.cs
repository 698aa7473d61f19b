// Starts the web app under the host stand-in on a fresh database and calls its pages and page methods over HTTP.
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace WebTests
{
    public sealed class WebApp : IDisposable
    {
        public static readonly string Src = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../BelsaLor/src"));
        /// <summary>The profile folder as the page's path box shows it.</summary>
        public static readonly string Profiles = Src + @"\data\user\LOCAL";
        const string Url = "http://127.0.0.1:8091/";
        Process host;

        public WebApp() { Start(); }

        /// <summary>Starts the host on a fresh database and profile folder and waits for its page.</summary>
        public void Start()
        {
            File.Delete(Path.Combine(Src, "Database/mywebcps.db"));
            if (Directory.Exists(Path.Combine(Src, "data"))) Directory.Delete(Path.Combine(Src, "data"), true);
            host = Process.Start(Mono(Src + "/bin/WebHost.exe", Src, "8091"));
            for (int i = 0; ; i++)
            {
                try { Get("Radio.aspx"); return; }
                catch (WebException) when (i < 60) { Thread.Sleep(500); }
            }
        }

        /// <summary>Runs a program of the web app under Mono with the stand-in radio's native mappings, as the README starts it.</summary>
        public static ProcessStartInfo Mono(params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + string.Join("\" \"", args) + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_CONFIG"] = Path.GetFullPath(Path.Combine(Src, "../../stubs/Radio/mono.config"));
            return start;
        }

        public string Get(string page)
        {
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 }) return client.DownloadString(Url + page);
        }

        /// <summary>Calls Radio.aspx's page method as the page's PageMethods proxy does and returns its "d" value.</summary>
        public JToken Call(string method, object products = null)
        {
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                string body = products == null ? "{}" : new JObject { ["Products"] = JToken.FromObject(products) }.ToString();
                return JObject.Parse(client.UploadString(Url + "Radio.aspx/" + method, body))["d"];
            }
        }

        /// <summary>An 8 kHz mono 16-bit WAV file, base64.</summary>
        public static string Wav(int samples, Func<int, double> sample)
        {
            var wav = new MemoryStream();
            using (var w = new BinaryWriter(wav))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + 2 * samples); w.Write("WAVEfmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(2 * samples);
                for (int i = 0; i < samples; i++) w.Write((short)sample(i));
            }
            return System.Convert.ToBase64String(wav.ToArray());
        }

        public static object VoiceFile(int channel, string name, string wav, string fileName = "voice.wav") =>
            new { channelNumber = channel.ToString(), contentType = "audio/wav", contentAsBase64String = wav, fileName, channelName = name };

        /// <summary>Saves the open profile under a new name and returns the file's voice data, one array a channel.</summary>
        public byte[][] SavedVoices(string profile)
        {
            Call("SendSaveAs", new[] { new { save_file_name = profile, save_file_path = Profiles } });
            byte[] file = File.ReadAllBytes(Path.Combine(Profiles, profile + ".cpg"));
            return Enumerable.Range(0, 16).Select(channel => file.Skip(8240 + channel * 65536 + 256).Take(65280).ToArray()).ToArray();
        }

        static SQLiteConnection Database()
        {
            var db = new SQLiteConnection("Data Source=" + Path.Combine(Src, "Database/mywebcps.db"));
            db.Open();
            return db;
        }

        /// <summary>Saves the page's language in user_info, as a start with that language saved has it.</summary>
        public static void SaveLanguage(string language)
        {
            using (var db = Database())
            using (var command = new SQLiteCommand("update user_info set Language = @language", db))
            {
                command.Parameters.AddWithValue("@language", language);
                command.ExecuteNonQuery();
            }
        }

        public static void Sql(string sql)
        {
            using (var db = Database()) new SQLiteCommand(sql, db).ExecuteNonQuery();
        }

        public static string UserInfo(string column)
        {
            using (var db = Database()) return (string)new SQLiteCommand("select " + column + " from user_info", db).ExecuteScalar();
        }

        public void Dispose() { host.Kill(); host.WaitForExit(); }
    }
}
